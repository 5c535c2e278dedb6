namespace DALDETIA.Scope
{
    using DALDETIA.Tools;

    // Configuration parameters of contactless burst measure
    public class CBurstClConfig
    {
        private CMeasureClConfig _config;

        private bool _enabled = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="CBurstClConfig"/> class.
        /// </summary>
        public CBurstClConfig()
        {
            // The inner config is never null after construction, but the GlobalConfig setter can
            // later make it null.
            this._config = new CMeasureClConfig();
            this._config.PropertyChanged += new System.EventHandler<CStringEventArgs>(_config_PropertyChanged);
        }

        /// <summary>
        /// Enables the specified config.
        /// </summary>
        public bool Enabled
        {
            get { return this._enabled; }
            set
            {
                // Re-subscribes the inner handler on every toggle. The minus-then-plus keeps it at
                // exactly one subscription.
                if (this._enabled != value)
                {
                    // If _config is null this check passes, but the += below then throws after
                    // _enabled has already changed.
                    if (this._config != null)
                    {
                        this._config.PropertyChanged -= _config_PropertyChanged;
                    }

                    this._enabled = value;
                    this._config.PropertyChanged += _config_PropertyChanged;
                    OnPropertyChanged(new CStringEventArgs("Enabled"));
                }
            }
        }

        /// <summary>
        /// Global config of the measure
        /// </summary>
        public CMeasureClConfig GlobalConfig
        {
            get
            {
                return this._config;
            }
            set
            {
                // Reference comparison: reassigning the same instance raises nothing.
                if (this._config != value)
                {
                    if (this._config != null)
                    {
                        this._config.PropertyChanged -= _config_PropertyChanged;
                    }

                    this._config = value;
                    // Assigning null throws here, after the field has been set and the old
                    // instance unhooked.
                    this._config.PropertyChanged += _config_PropertyChanged;
                    OnPropertyChanged(new CStringEventArgs("GlobalConfig"));
                }
            }
        }

        public event System.EventHandler<CStringEventArgs> PropertyChanged;
        protected void OnPropertyChanged(CStringEventArgs e)
        {
            // Snapshot the delegate so a concurrent unsubscribe cannot null it before the call.
            System.EventHandler<CStringEventArgs> handler = PropertyChanged;
            if (handler != null)
            {
                    handler(this, e);
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event of the _config control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CStringEventArgs"/> instance containing the event data.</param>
        private void _config_PropertyChanged(object sender, CStringEventArgs e)
        {
            // Inner property names are prefixed, for example "RfTrigger" becomes
            // "GlobalConfig.RfTrigger".
            this.OnPropertyChanged(new CStringEventArgs("GlobalConfig." + e.PropertyName));
        }
    }
}
