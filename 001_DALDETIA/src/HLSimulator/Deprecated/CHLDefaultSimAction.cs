namespace DALDETIA.HLSimulator.Deprecated
{
    /// <summary>
    /// Simulator lib defines default action to emulate
    ///  1) the behavior of lib for action that are not manage by user like timeout for ATR,
    /// default answer to PPS, because these action are time critical 
    /// 2) behavior of the error manager that could be seen as an action and  *can avoid to 
    /// send an exception* because action can take time to manage
    /// </summary>
    public class CHLDefaultSimAction
    {
        /// <summary>
        /// Default simulator action handler
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public delegate int DefaultSimActionHandler(object obj);
    }
}
