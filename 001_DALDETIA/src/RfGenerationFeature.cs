/*
 * Carries flags and limits describing which RF field generation features a coupler supports. It
 * only stores the values and checks none of them.
 */
namespace DALDETIA
{
public class RfGenerationFeature
{
    /// <summary>
    /// Initializes a new instance of the RfGenerationFeature class.
    /// </summary>
    public RfGenerationFeature()
    {
        // Every flag starts false, so a feature counts as unsupported until it is set. The percent
        // maximum starts at 100 and the millivolt maximum at 0.
        RfFieldPowerPerThousandSupported = false;
        MaximumRfFieldValuePercentSupported = 100;
        RfFieldPowerMvSupported = false;
        MaximumRfFieldValueMvSupported = 0;
        ConfigRfFieldPowerPerThousandSupported = false;
        CollisionAvoidancePerThousandSupported = false;
        CommonConfigModulationSupported = false;
        RxExternSupported = false;
        CarrierSlopeMaintainLevelSupported = false;
        AccurateResetSupported = false;
        RejectionOfInvertedLmaSupported = false;
    }

    public bool CollisionAvoidancePerThousandSupported
    {
        get;
        set;
    }

    public bool ConfigRfFieldPowerPerThousandSupported
    {
        get;
        set;
    }

    public bool RfFieldPowerPerThousandSupported
    {
        get;
        set;
    }

    /// <summary>
    /// The public setter accepts any integer, including negative values or values above 100.
    /// </summary>
    public int MaximumRfFieldValuePercentSupported
    {
        get;
        set;
    }

    public bool RfFieldPowerMvSupported
    {
        get;
        set;
    }

    /// <summary>
    /// Starts at 0 and is not tied to RfFieldPowerMvSupported; setting one leaves the other
    /// unchanged.
    /// </summary>
    public int MaximumRfFieldValueMvSupported
    {
        get;
        set;
    }

    public bool CommonConfigModulationSupported
    {
        get;
        set;
    }

    public bool RxExternSupported
    {
        get;
        set;
    }

    public bool CarrierSlopeMaintainLevelSupported
    {
        get;
        set;
    }

    public bool AccurateResetSupported
    {
        get;
        set;
    }

    public bool RejectionOfInvertedLmaSupported { get; set; }
}
}
