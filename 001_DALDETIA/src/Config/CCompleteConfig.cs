using System;
using DALDETIA.Scope;

namespace DALDETIA.Config
{
    /// <summary>
    /// This class is used to represent a configuration of the uC4. I.e. CConfig and standard.
    /// </summary>
    public class CCompleteConfig
    {
        #region Member variables
        /// <summary>
        /// All members start as null, since the constructor sets nothing, and each is assigned
        /// independently through its property.
        /// </summary>
        private CConfig		m_config;
        private string		m_standard;
        /// <summary>
        /// This stays null unless it is set; the property remarks say it is only needed for spy
        /// sampling.
        /// </summary>
        private CSpyConfig _spyConfig;
        private CBurstConfig _burstConfig;
        private CBurstClConfig _burstClConfig;
        #endregion

        #region Constructors and destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="T:CCompleteConfig"/> class with default parameters.
        /// </summary>
        public CCompleteConfig()
        {
        }
        #endregion

        #region Public methods and properties

        /// <summary>
        /// Gets or sets a <see cref="T:CConfig"/> object representing this configuration.
        /// </summary>
        /// <value>The a <see cref="CConfig"/> object.</value>
        public CConfig Config
        {
            get { return m_config; }
            set { m_config = value; }
        }

        /// <summary>
        /// Gets or sets a <see cref="T:String"/> object representing the standard represented by this configuration.
        /// </summary>
        /// <value>A <see cref="T:String"/> object.</value>
        public string Standard
        {
            get { return m_standard; }
            set { m_standard = value; }
        }

        /// <summary>
        /// Gets or sets the CSpyConfig object representing the config data of the spy trace.
        /// </summary>
        /// <remarks>Only needed, if the sampling type is set to Spy.</remarks>
        /// <value>A <see cref="DALDETIA.Scope.CSpyConfig"/> object.</value>
        public CSpyConfig SpyConfig
        {
            get { return _spyConfig; }
            set { _spyConfig = value; }
        }

        /// <summary>
        /// Gets or sets the burst config.
        /// </summary>
        /// <value>The burst config.</value>
        public CBurstConfig BurstConfig
        {
            get { return _burstConfig; }
            set { _burstConfig = value; }
        }
        /// <summary>
        /// Gets or sets the burst cl config.
        /// </summary>
        /// <value>The burst cl config.</value>
        public CBurstClConfig BurstClConfig
        {
            get { return _burstClConfig; }
            set { _burstClConfig = value; }
        }
        #endregion

    }
}
