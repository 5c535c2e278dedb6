/*
 * Holds the settings for one signal: name, description, card type, receive data rate, iteration
 * count, RF field value, a list of points and a wave-shape return configuration. ToClone produces
 * a copy of these settings.
 */
using System;
using System.Collections.Generic;
using MPModel.Tools.MpatFormat;
using DALDETIA.CyriRia.Enumeration.ContactLess;

namespace DALDETIA.SignalGeneration
{
    /// <summary>
    /// The constructor of a signal
    /// </summary>
    [Serializable]
    public class Setup
    {
        #region Constructor

        /// <summary>
        /// Both collections start non-null, so callers can add points or read the configuration
        /// straight after construction.
        /// </summary>
        public Setup()
        {
            Points = new List<Point>();
            WaveshapeReturnConfiguration = new WaveShapeReturnConfiguration();
        }
        #endregion Constructor

        #region Properties

        public string Name { get; set; }

        public string Description { get; set; }

        public EClCardType CardType { get; set; }

        public EClDataRateRx DataRate{ get; set; }

        public int Iteration { get; set; }

        public double RfField { get; set; }

        public List<Point> Points { get; set; }

        public WaveShapeReturnConfiguration WaveshapeReturnConfiguration { get; set; }
        #endregion Properties

        #region Public Method

        /// <summary>
        /// The clone gets its own Points list, so adding or removing points on one leaves the
        /// other's list as it was. The configuration is copied through its own ToClone.
        /// </summary>
        public Setup ToClone()
        {
            return new Setup
                    {
                        Name = Name,
                        Description = Description,
                        CardType = CardType,
                        DataRate = DataRate,
                        RfField = RfField,
                        Points = new List<Point>(Points),
                        WaveshapeReturnConfiguration = WaveshapeReturnConfiguration.ToClone()
                    };
        }
        #endregion Public Method
    }
}
