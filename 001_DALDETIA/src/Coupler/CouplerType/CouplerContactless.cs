/*
 * Declares an abstract contactless coupler that reports what the coupler can do: data rates,
 * card-emulation card types and triggers, impedance test modes and a set of availability flags.
 * Most of these are virtual and return fixed defaults that derived couplers override. Each
 * constructor runs one shared initializer, which turns the spy flag off and creates fresh feature
 * objects that group further capabilities per instance. The obsolete carrier-frequency flag and
 * the card-emulation trigger list read from those feature objects and from other flags, so derived
 * overrides also change their results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MPModel.Interfaces;
using MPModel.Tools.Enums;
using DALDETIA.Annotations;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol.R14443_Common;
using DALDETIA.Protocol.R15693;
using DALDETIA.Protocol.RFeliCa;
using DALDETIA.Protocol.RQiMobileDevice;

namespace DALDETIA.Coupler.CouplerType
{
  public abstract class CouplerContactless : CCoupler, ICouplerContactless
  {
    /// <summary>
    /// Both constructors pass their arguments straight to the matching base overload, then run the
    /// same initializer, so the feature properties are set whichever overload is used.
    /// </summary>
    protected CouplerContactless(byte couplerNumber,
      int resourceId, ISynchCommunicator   communicator) : base(couplerNumber, resourceId, communicator)
    {
      InitializeCouplerContactless();
    }

    protected CouplerContactless(byte couplerNumber, int resourceId, int simulatorResourceId, ISynchCommunicator communicator) : 
                                    base(couplerNumber, resourceId, simulatorResourceId, communicator)
    {
      InitializeCouplerContactless();
    }

    /// <summary>
    /// Each coupler instance gets its own feature objects here; because their setters are private,
    /// this is the only place in this class that assigns them.
    /// </summary>
    private void InitializeCouplerContactless()
    {
      AdvancedSpyFeature = false;

      Protocol14443FeatureSupported             = new Protocol14443Feature();
      ProtocolVicinityFeatureSupported          = new ProtocolVicinityFeature();
      MeasurementFeatureSupported               = new ContactlessMeasurementFeature();
      RfGenerationFeatureSupported              = new RfGenerationFeature();
      ContactlessTriggersFeatureSupported       = new ContactlessTriggersFeature();
      ContactlessCardEmulationFeatureSupported  = new ContactlessCardEmulationFeature();
      ProtocolFeliCaFeatureSupported            = new ProtocolFeliCaFeature();
      QiFeatureSupported                        = new QiFeature();
    }

    #region Public properties

    public bool AdvancedSpyFeature { get; set; }

    [UsedImplicitly]
    public virtual List<EClDataRateTx> GetAllowedDataRateTx()
    {
      // A new list is built on every call, so a caller can add or remove entries without affecting
      // later calls. The default covers four transmit rates, 106 to 848.
      return new List<EClDataRateTx>
      {
        EClDataRateTx.DATA_RATE_TX_106,
        EClDataRateTx.DATA_RATE_TX_212,
        EClDataRateTx.DATA_RATE_TX_424,
        EClDataRateTx.DATA_RATE_TX_848
      };
    }

    [UsedImplicitly]
    public virtual List<EClDataRateRx> GetAllowedDataRateRx()
    {
      return new List<EClDataRateRx>
      {
        EClDataRateRx.DATA_RATE_RX_106,
        EClDataRateRx.DATA_RATE_RX_212,
        EClDataRateRx.DATA_RATE_RX_424,
        EClDataRateRx.DATA_RATE_RX_848
      };
    }

    /// <summary>
    /// The base default offers only the Type A and Type B sequencer card types taken from the
    /// factory.
    /// </summary>
    public virtual List<CClCardType> GetCardEmulationCardType()
    {
      return new List<CClCardType>
      {
        CContactLessEFactory.TYPE_A_SEQUENCER,
        CContactLessEFactory.TYPE_B_SEQUENCER
      };
    }

    public virtual bool RfPerturbationsAvailable
    {
      get { return false; }
    }

    public virtual bool CardEmulationSequencerWaitTrigInAvailable
    {
      get { return true; }
    }

    public virtual List<EClUnit> GetAvailableUnitsPiccResponseTime()
    {
      return new List<EClUnit>
      {
        EClUnit.UNIT_128_CARRIERS
      };
    }

    public virtual bool IsAdvancedTriggersAvailable
    {
      get { return false; }
    }

    public virtual bool ActiveModeAvailable
    {
      get { return false; }
    }

    public virtual bool ImpedanceMeasurementAvailable
    {
      get { return true; }
    }

    public virtual bool CardEmulationAvailable
    {
      get { return false; }
    }

    public virtual bool VhbrAvailable
    {
      get { return false; }
    }

    public virtual bool NfcAntennaAvailable
    {
      get { return false; }
    }

    public virtual Dictionary<EClImpedanceMeasurementMode, string> AvailableImpedanceTestModes
    {
      get
      {
        // Lists every value of the enum on each read and maps it to its display name. If two enum
        // names shared one numeric value, ToDictionary would throw on the duplicate key.
        var testModesList = Enum.GetValues(typeof(EClImpedanceMeasurementMode)).Cast<EClImpedanceMeasurementMode>().ToList();
        return testModesList.ToDictionary(testMode => testMode, testMode => testMode.GetDisplayName());
      }
    }

    [Obsolete("Use MeasurementFeatureSupported.RfCarrierFrequencyMeasurementAvailable instead")]
    public virtual bool RfCarrierFrequencyMeasurementAvailable
    {
      // Forwards to the measurement feature object, so it only gives a value once the initializer
      // has set that object.
      get { return MeasurementFeatureSupported.RfCarrierFrequencyMeasurementAvailable; }
    }

    public virtual bool AnalogInImpedanceSelectable
    {
      get { return false; }
    }

    [UsedImplicitly]
    public virtual List<ERfMeasureTrigger> GetAvailableCardEmulationTriggers()
    {
      var lstTrigger = new List<ERfMeasureTrigger>();
      // The base CardEmulationAvailable returns false, so this method returns an empty list unless
      // a derived class overrides that flag to true. In that case it returns the three fixed
      // triggers.
      if (!CardEmulationAvailable)
        return lstTrigger;

      lstTrigger.Add(ERfMeasureTrigger.ARB_CE_RX_E_END_OF_RESPONSE);
      lstTrigger.Add(ERfMeasureTrigger.ARB_CE_TX_E_END_OF_FIELD_IDENTIFICATION);
      lstTrigger.Add(ERfMeasureTrigger.ARB_CE_TX_E_START_OF_FIELD_IDENTIFICATION);
      return lstTrigger;
    }

    [UsedImplicitly]
    public virtual List<CClDataRateTx> GetAllowedDataRateCardEmulationTx()
    {
      // ToList copies the shared static list, so changes a caller makes to the result cannot alter
      // the list other couplers read.
      return CClDataRateTxList.ListClDataRateTxCardEmulation.ToList();
    }

    [UsedImplicitly]
    public virtual List<CClDataRateRx> GetAllowedDataRateCardEmulationRx()
    {
      return CClDataRateRxList.ListClDataRateRxCardEmulation.ToList();
    }

    /// <summary>
    /// A method rather than a property, but like the flags it defaults to false for derived
    /// couplers to override.
    /// </summary>
    public virtual bool Iso15693_2016Supported()
    {
      return false;
    }

    public virtual bool Tcl2Based
    {
      get { return false; }
    }

    public virtual bool ObsoleteDualAntennaAvailable
    {
      get { return false; }
    }

    /// <summary>
    /// The setters are private, so code outside this class cannot replace these objects. It can
    /// only change their contents if the feature types allow it.
    /// </summary>
    public Protocol14443Feature              Protocol14443FeatureSupported { get; private set; }
    public ProtocolVicinityFeature           ProtocolVicinityFeatureSupported { get; private set; }
    public ContactlessMeasurementFeature     MeasurementFeatureSupported { get; private set; }
    public RfGenerationFeature               RfGenerationFeatureSupported { get; private set; }
    public ContactlessTriggersFeature        ContactlessTriggersFeatureSupported { get; private set; }
    public ContactlessCardEmulationFeature   ContactlessCardEmulationFeatureSupported { get; private set; }
    public ProtocolFeliCaFeature             ProtocolFeliCaFeatureSupported { get; private set; }
    public QiFeature QiFeatureSupported { get; private set; }

    #endregion
  }
}
