namespace MPModel.Tools.MpatFormat
{
    /// <summary>
    /// A sample of a signal: time (X, in seconds) and value (Y).
    /// </summary>
    public class Point
    {
        /// <summary>
        /// Creates the sample.
        /// </summary>
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>Time, in seconds.</summary>
        public double X { get; private set; }

        /// <summary>Value.</summary>
        public double Y { get; private set; }
    }
}
