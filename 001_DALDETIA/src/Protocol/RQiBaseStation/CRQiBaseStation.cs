/*
 * Exposes a Qi base-station interface on a coupler by forwarding each property and method to a
 * CComQiBaseStation built from that coupler's communicator. Most configuration properties are
 * get/set pairs over one numeric parameter id. The getter reads the id through GetParameters and
 * narrows the result to the property's type. The setter writes through ChangeParameter with the
 * id, a size argument and the value widened to ulong. Control, calibration and scenario methods
 * forward straight to the communication object, and nothing is cached here, so every read goes
 * back to ComBaseStation.
 */
using System;
using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess.Qi;

namespace DALDETIA.Protocol.RQiBaseStation
{
  public sealed class CRQiBaseStation : RQiCommon.RQi, IRQiBaseStation
  {
    #region [ Enum ]

    /// <summary>
    /// Members have no explicit values, so each one's number is its position: TPT is 0, TP is 1 and
    /// IdentWpid is 68. Properties send that number as the parameter id, so inserting or reordering
    /// members changes every id sent after that point.
    /// </summary>
    public enum ParameterType : uint
    {
      TPT,
      TP,
      IDemod,
      OperatingFrequency,
      DutyCycle,
      FullBridge,
      PhaseRatio,
      Timing,
      MediumPower,
      TransmittedPowerMax,
      OverTransmittedPowerMax,
      OverTransmittedPowerMaxPercent,
      ReceivedPowerCalibLightPMax,
      ReceivedPowerPLossMax,
      ReceivedPowerPLossMaxLight,
      ReceivedPowerPLossMaxLoad,
      OvercontractReceivedPowerMaxPercent,
      ForceReceivedPowerWindow,
      FrequencyModTarget,
      DetectThreshold,
      DemodFilter,
      FodCalibMethod,
      FodCalibTmo,
      FodCalibCeMax,
      FodCalibNakRpPckNb,
      FodQThresholdFact,
      FodQThresholdErr,
      PidFrequencyMax,
      PidFrequencyMin,
      PidDutycycleMax,
      PidDutycycleMin,
      PidVoltageMax,
      PidVoltageMin,
      PidPhaseRatioMax,
      PidPhaseRatioMin,
      PidPhaseRatioFreq,
      IdentCfgAcceptVersionMax,
      IdentCfgAcceptVersionMin,
      IdentCfgAcceptConfigPowerMax,
      IdentCfgAcceptControlHoldoffMax,
      IdentCfgAcceptControlHoldoffMin,
      IdentMajorVersion,
      IdentMinorVersion,
      IdentManufacturerCode,
      IdentGuaranteedPower,
      IdentPotentialPower,
      IdentConstantFrequency,
      NegoGuaranteedPowerMax,
      NegoGuaranteedPowerMin,
      NegoMaximumPowerMax,
      NegoMaximumPowerMin,
      NegoFskMax,
      NegoFskMin,
      NegoReceivedPowerHeaderMax,
      NegoReceivedPowerHeaderMin,
      NegoForceExpectedCountField,
      Scenario,
      ScenarioEndFailFlags,
      ExitAfterPhase,
      ExitSuccessStr,
      ExitFailStr,
      CustomResponseType1,
      CustomResponseType2,
      VrSpyStep,
      IrSpyStep,
      Rfu,
      CyclesPerFskHalfBit,
      VCoilSpyStep,
      IdentWpid
    }

    #endregion

    /// <summary>
    /// The cast is re-evaluated on every access. It holds because the constructor hands the base
    /// class the CComQiBaseStation made by GetComQi.
    /// </summary>
    private CComQiBaseStation ComBaseStation => (CComQiBaseStation) CommunicationQi;

    /// <summary>
    /// The communication object is built in a static helper because it has to exist before the base
    /// constructor runs.
    /// </summary>
    internal CRQiBaseStation(ICoupler attachedCoupler) : 
      base(GetComQi(attachedCoupler))
    {
    }

    /// <summary>
    /// Casts the public coupler to ICouplerInternal to reach its Communicator. A coupler that does
    /// not implement that interface makes this cast throw InvalidCastException.
    /// </summary>
    private static CComQiBaseStation GetComQi(ICoupler coupler)
    {
      var c = (ICouplerInternal)coupler;
      CComQiBaseStation communicationQi =
        new CComQiBaseStation(c.Communicator,
                        coupler.CouplerNumber);
      return communicationQi;
    }

    #region [ Configuration ]

    /// <summary>
    /// Typed view of the same parameter as TPTIdx. The enum cast does not validate, so an index
    /// with no EQiTPT member comes back as an unnamed enum value.
    /// </summary>
    public EQiTPT TPT
    {
      get { return (EQiTPT)TPTIdx; }
      set { TPTIdx = (uint)value; }
    }

    /// <summary>
    /// Written with size 1, as the enum-typed setters below are, although the property is a uint.
    /// </summary>
    public uint TPTIdx
    {
      get { return ComBaseStation.GetParameters((uint)ParameterType.TPT); }
      set { ComBaseStation.ChangeParameter((uint)ParameterType.TPT, 1, (ulong)value); }
    }
    /// <summary>
    /// Uses a plain (ushort) cast, which truncates rather than throws: a stored 0x10001 reads as 1.
    /// The Convert-based getters further down throw instead.
    /// </summary>
    public ushort TestPoints
    {
      get { return (ushort)ComBaseStation.GetParameters((uint)ParameterType.TP); }
      set { ComBaseStation.ChangeParameter((uint)ParameterType.TP, 2, (ulong)value); }
    }

    /// <summary>
    /// The setter narrows the enum to byte before widening it, so only its low 8 bits are sent.
    /// </summary>
    public EQiIdemodulatorType IdemodulatorType
    {
      get { return (EQiIdemodulatorType)ComBaseStation.GetParameters((uint)ParameterType.IDemod); }
      set { ComBaseStation.ChangeParameter((uint)ParameterType.IDemod, 1, (ulong)(byte)value); }
    }

    public uint OperatingFrequency
    {
      get { return ComBaseStation.GetParameters((uint)ParameterType.OperatingFrequency); }
      set { ComBaseStation.ChangeParameter((uint)ParameterType.OperatingFrequency, 4, value); }
    }

    public uint DutyCycle
    {
      get { return ComBaseStation.GetParameters((uint)ParameterType.DutyCycle); }
      set { ComBaseStation.ChangeParameter((uint)ParameterType.DutyCycle, 4, value); }
    }

    /// <summary>
    /// Any nonzero stored value reads as true. The setter only ever writes 1 or 0.
    /// </summary>
    public bool FullBridge
    {
      get { return ComBaseStation.GetParameters((uint)ParameterType.FullBridge) != 0; }
      set { ComBaseStation.ChangeParameter((uint)ParameterType.FullBridge, 1, (ulong)(value ? 1 : 0)); }
    }

    public uint PhaseRatio
    {
      get { return ComBaseStation.GetParameters((uint)ParameterType.PhaseRatio); }
      set { ComBaseStation.ChangeParameter((uint)ParameterType.PhaseRatio, 4, value); }
    }

    public bool MediumPower
    {
      get { return ComBaseStation.GetParameters((uint)ParameterType.MediumPower) != 0; }
      set { ComBaseStation.ChangeParameter((uint)ParameterType.MediumPower, 1, (ulong)(value ? 1 : 0)); }
    }

    /// <summary>
    /// The getter keeps only the low 8 bits before casting, so a stored 0x102 reads as the member
    /// with value 2.
    /// </summary>
    public EQiModFrequencyTarget FrequencyModulationTarget
    {
      get { return (EQiModFrequencyTarget)(byte)ComBaseStation.GetParameters((uint)ParameterType.FrequencyModTarget); }
      set { ComBaseStation.ChangeParameter((uint)ParameterType.FrequencyModTarget, 1, (ulong)(byte)value); }
    }

    public uint DetectionThreshold
    {
      get { return ComBaseStation.GetParameters((uint)ParameterType.DetectThreshold); }
      set { ComBaseStation.ChangeParameter((uint)ParameterType.DetectThreshold, 4, (ulong)value); }
    }

    /// <summary>
    /// Equivalent to Open(false).
    /// </summary>
    public void Open()
    {
      ComBaseStation.Open(false);
    }

    public void Open(bool forceUpdate)
    {
      ComBaseStation.Open(forceUpdate);
    }

    public void Close()
    {
      ComBaseStation.Close();
    }

    public void OffsetCompensation()
    {
      ComBaseStation.OffsetCompensation();
    }

    public void Start()
    {
      ComBaseStation.Start();
    }

    public void Stop()
    {
      ComBaseStation.Stop();
    }

    /// <summary>
    /// Timings go through a dedicated SetTiming call with the enum cast to uint, not through
    /// ChangeParameter.
    /// </summary>
    public void SetTiming(EQiTimings timing, uint value)
    {
      ComBaseStation.SetTiming((uint)timing, value);
    }

    public void SelectQFactorSwitch(bool onOff)
    {
      ComBaseStation.SelectQFactorSwitch(onOff);
    }

    public uint MaxTransmittedPower
    {
      get
      {
        return ComBaseStation.GetParameters((uint)ParameterType.TransmittedPowerMax);
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.TransmittedPowerMax, 4, (ulong)value);
      }
    }

    public uint OverMaxTransmittedPower
    {
      get
      {
        return ComBaseStation.GetParameters((uint)ParameterType.OverTransmittedPowerMax);
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.OverTransmittedPowerMax, 4, (ulong)value);
      }
    }

    public uint OverMaxTransmittedPowerPercent
    {
      get
      {
        return ComBaseStation.GetParameters((uint)ParameterType.OverTransmittedPowerMaxPercent);
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.OverTransmittedPowerMaxPercent, 4, (ulong)value);
      }
    }

    /// <summary>
    /// The next three properties map to the ReceivedPowerCalibLightPMax, ReceivedPowerPLossMaxLight
    /// and ReceivedPowerPLossMaxLoad ids respectively. Check the id rather than the property name
    /// when changing one of them.
    /// </summary>
    public uint FodLightCalibrationMaxPowerReported
    {
      get
      {
        return ComBaseStation.GetParameters((uint)ParameterType.ReceivedPowerCalibLightPMax);
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.ReceivedPowerCalibLightPMax, 4, (ulong)value);
      }
    }

    public uint MaxPowerLoss
    {
      get
      {
        return ComBaseStation.GetParameters((uint)ParameterType.ReceivedPowerPLossMax);
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.ReceivedPowerPLossMax, 4, (ulong)value);
      }
    }

    public uint FodLightCalibrationMaxPowerLoss
    {
      get
      {
        return ComBaseStation.GetParameters((uint)ParameterType.ReceivedPowerPLossMaxLight);
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.ReceivedPowerPLossMaxLight, 4, (ulong)value);
      }
    }

    public uint FodLoadCalibrationMaxPowerReported
    {
      get
      {
        return ComBaseStation.GetParameters((uint)ParameterType.ReceivedPowerPLossMaxLoad);
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.ReceivedPowerPLossMaxLoad, 4, (ulong)value);
      }
    }

    /// <summary>
    /// Reads and writes the OvercontractReceivedPowerMaxPercent id.
    /// </summary>
    public uint MaxOverContractPower
    {
      get
      {
        return ComBaseStation.GetParameters((uint)ParameterType.OvercontractReceivedPowerMaxPercent);
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.OvercontractReceivedPowerMaxPercent, 4, value);
      }
    }

    /// <summary>
    /// Convert.ToUInt16 throws OverflowException if the stored value is above 65535, instead of
    /// truncating it.
    /// </summary>
    public ushort ForceReceivedPowerWindow
    {
      get
      {
        return Convert.ToUInt16(ComBaseStation.GetParameters((uint)ParameterType.ForceReceivedPowerWindow));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.ForceReceivedPowerWindow, 2, value);
      }
    }

    /// <summary>
    /// This and the other byte-typed getters use Convert.ToByte, which throws OverflowException for
    /// any stored value above 255.
    /// </summary>
    public byte MaximumAcceptedVersion
    {
      get
      {
        return Convert.ToByte(ComBaseStation.GetParameters((uint)ParameterType.IdentCfgAcceptVersionMax));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.IdentCfgAcceptVersionMax, 1, value);
      }
    }

    public byte MinimumAcceptedVersion
    {
      get
      {
        return Convert.ToByte(ComBaseStation.GetParameters((uint)ParameterType.IdentCfgAcceptVersionMin));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.IdentCfgAcceptVersionMin, 1, value);
      }
    }

    public ushort MaximumConfigPower
    {
      get
      {
        return Convert.ToUInt16(ComBaseStation.GetParameters((uint)ParameterType.IdentCfgAcceptConfigPowerMax));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.IdentCfgAcceptConfigPowerMax, 2, value);
      }
    }

    public byte MaximumControlHoldOff
    {
      get
      {
        return Convert.ToByte(ComBaseStation.GetParameters((uint)ParameterType.IdentCfgAcceptControlHoldoffMax));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.IdentCfgAcceptControlHoldoffMax, 1, value);
      }
    }

    public byte MinimumControlHoldOff
    {
      get
      {
        return Convert.ToByte(ComBaseStation.GetParameters((uint)ParameterType.IdentCfgAcceptControlHoldoffMin));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.IdentCfgAcceptControlHoldoffMin, 1, value);
      }
    }

    public byte IdentMinorVersion
    {
      get
      {
        return Convert.ToByte(ComBaseStation.GetParameters((uint)ParameterType.IdentMinorVersion));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.IdentMinorVersion, 1, value);
      }
    }

    public byte IdentMajorVersion
    {
      get
      {
        return Convert.ToByte(ComBaseStation.GetParameters((uint)ParameterType.IdentMajorVersion));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.IdentMajorVersion, 1, value);
      }
    }

    public ushort IdentManufacturer
    {
      get
      {
        return Convert.ToUInt16(ComBaseStation.GetParameters((uint)ParameterType.IdentManufacturerCode));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.IdentManufacturerCode, 2, value);
      }
    }

    public ushort GuaranteedPower
    {
      get
      {
        return Convert.ToUInt16(ComBaseStation.GetParameters((uint)ParameterType.IdentGuaranteedPower));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.IdentGuaranteedPower, 2, value);
      }
    }

    public ushort PotentialPower
    {
      get
      {
        return Convert.ToUInt16(ComBaseStation.GetParameters((uint)ParameterType.IdentPotentialPower));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.IdentPotentialPower, 2, value);
      }
    }

    public byte ConstantFrequency
    {
      get
      {
        return Convert.ToByte(ComBaseStation.GetParameters((uint)ParameterType.IdentConstantFrequency));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.IdentConstantFrequency, 1, value);
      }
    }

    /// <summary>
    /// Convert.ToUInt32 on a value that is already a uint returns it unchanged.
    /// </summary>
    public uint NegoGuaranteedPowerMax
    {
      get
      {
        return Convert.ToUInt32(ComBaseStation.GetParameters((uint)ParameterType.NegoGuaranteedPowerMax));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.NegoGuaranteedPowerMax, 4, (ulong)value);
      }
    }

    public uint NegoGuaranteedPowerMin
    {
      get
      {
        return Convert.ToUInt32(ComBaseStation.GetParameters((uint)ParameterType.NegoGuaranteedPowerMin));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.NegoGuaranteedPowerMin, 4, (ulong)value);
      }
    }

    public uint NegoMaximumPowerMax
    {
      get
      {
        return Convert.ToUInt32(ComBaseStation.GetParameters((uint)ParameterType.NegoMaximumPowerMax));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.NegoMaximumPowerMax, 4, (ulong)value);
      }
    }

    public uint NegoMaximumPowerMin
    {
      get
      {
        return Convert.ToUInt32(ComBaseStation.GetParameters((uint)ParameterType.NegoMaximumPowerMin));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.NegoMaximumPowerMin, 4, (ulong)value);
      }
    }

    public ushort NegoFskMax
    {
      get
      {
        return Convert.ToUInt16(ComBaseStation.GetParameters((uint)ParameterType.NegoFskMax));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.NegoFskMax, 2, (ulong)value);
      }
    }

    public ushort NegoFskMin
    {
      get
      {
        return Convert.ToUInt16(ComBaseStation.GetParameters((uint)ParameterType.NegoFskMin));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.NegoFskMin, 2, (ulong)value);
      }
    }

    public byte NegoRpHeaderMax
    {
      get
      {
        return Convert.ToByte(ComBaseStation.GetParameters((uint)ParameterType.NegoReceivedPowerHeaderMax));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.NegoReceivedPowerHeaderMax, 1, value);
      }
    }

    public byte NegoRpHeaderMin
    {
      get
      {
        return Convert.ToByte(ComBaseStation.GetParameters((uint)ParameterType.NegoReceivedPowerHeaderMin));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.NegoReceivedPowerHeaderMin, 1, value);
      }
    }

    public byte NegoForceExpectedCountField
    {
      get
      {
        return Convert.ToByte(ComBaseStation.GetParameters((uint)ParameterType.NegoForceExpectedCountField));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.NegoForceExpectedCountField, 1, value);
      }
    }

    /// <summary>
    /// The getter keeps only the low byte. The setter sends the enum's byte value with size 1.
    /// </summary>
    public EQiFodCalibrationMethod FodCalibrationMethod
    {
      get { return (EQiFodCalibrationMethod)(byte)ComBaseStation.GetParameters((uint)ParameterType.FodCalibMethod); }
      set { ComBaseStation.ChangeParameter((uint)ParameterType.FodCalibMethod, 1, (uint)(byte)value); }
    }

    public uint FodCalibrationTimeout
    {
      get
      {
        return Convert.ToUInt32(ComBaseStation.GetParameters((uint)ParameterType.FodCalibTmo));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.FodCalibTmo, 4, (ulong)value);
      }
    }

    public byte FodCalibrationControlErrorMax
    {
      get
      {
        return Convert.ToByte(ComBaseStation.GetParameters((uint)ParameterType.FodCalibCeMax));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.FodCalibCeMax, 1, value);
      }
    }

    public byte FodCalibrationNakRp
    {
      get
      {
        return Convert.ToByte(ComBaseStation.GetParameters((uint)ParameterType.FodCalibNakRpPckNb));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.FodCalibNakRpPckNb, 1, value);
      }
    }

    public uint FodQThresholdFact
    {
      get
      {
        return Convert.ToUInt32(ComBaseStation.GetParameters((uint)ParameterType.FodQThresholdFact));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.FodQThresholdFact, 4, (ulong)value);
      }
    }

    public byte FodQThresholdErr
    {
      get
      {
        return Convert.ToByte(ComBaseStation.GetParameters((uint)ParameterType.FodQThresholdErr));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.FodQThresholdErr, 1, value);
      }
    }

    public uint PidFrequencyMax
    {
      get
      {
        return Convert.ToUInt32(ComBaseStation.GetParameters((uint)ParameterType.PidFrequencyMax));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.PidFrequencyMax, 4, (ulong)value);
      }
    }

    public uint PidFrequencyMin
    {
      get
      {
        return Convert.ToUInt32(ComBaseStation.GetParameters((uint)ParameterType.PidFrequencyMin));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.PidFrequencyMin, 4, (ulong)value);
      }
    }

    public uint PidDutycycleMax
    {
      get
      {
        return Convert.ToUInt32(ComBaseStation.GetParameters((uint)ParameterType.PidDutycycleMax));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.PidDutycycleMax, 4, (ulong)value);
      }
    }

    public uint PidDutycycleMin
    {
      get
      {
        return Convert.ToUInt32(ComBaseStation.GetParameters((uint)ParameterType.PidDutycycleMin));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.PidDutycycleMin, 4, (ulong)value);
      }
    }

    public uint PidVoltageMax
    {
      get
      {
        return Convert.ToUInt32(ComBaseStation.GetParameters((uint)ParameterType.PidVoltageMax));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.PidVoltageMax, 4, (ulong)value);
      }
    }

    public uint PidVoltageMin
    {
      get
      {
        return Convert.ToUInt32(ComBaseStation.GetParameters((uint)ParameterType.PidVoltageMin));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.PidVoltageMin, 4, (ulong)value);
      }
    }

    public uint PidPhaseRatioMax
    {
      get
      {
        return Convert.ToUInt32(ComBaseStation.GetParameters((uint)ParameterType.PidPhaseRatioMax));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.PidPhaseRatioMax, 4, (ulong)value);
      }
    }

    public uint PidPhaseRatioMin
    {
      get
      {
        return Convert.ToUInt32(ComBaseStation.GetParameters((uint)ParameterType.PidPhaseRatioMin));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.PidPhaseRatioMin, 4, (ulong)value);
      }
    }

    public uint PidPhaseRatioFreq
    {
      get
      {
        return Convert.ToUInt32(ComBaseStation.GetParameters((uint)ParameterType.PidPhaseRatioFreq));
      }
      set
      {
        ComBaseStation.ChangeParameter((uint)ParameterType.PidPhaseRatioFreq, 4, (ulong)value);
      }
    }

    #endregion
    #region [ Scenarios ]
    /// <summary>
    /// The whole ulong is passed as scenario slot 0. SuccessChargingTime uses slot 3 of the same
    /// call.
    /// </summary>
    public void SetScenarioGeneralParameters(ulong parameters)
    {
      ComBaseStation.SetScenarioParameters(0, parameters);
    }
    /// <summary>
    /// Unlike the other scenario settings, this one is a regular parameter: it is read and written
    /// through the ScenarioEndFailFlags id.
    /// </summary>
    public uint EndScenario
    {
      get { return
            Convert.ToUInt32(ComBaseStation.GetParameters((uint)ParameterType.ScenarioEndFailFlags));}
      set {
            ComBaseStation.ChangeParameter((uint)ParameterType.ScenarioEndFailFlags, 4, (ulong)value);}
    }
    /// <summary>
    /// Write-only. The value is widened to ulong and sent as scenario slot 3.
    /// </summary>
    public uint SuccessChargingTime
    {
      set { ComBaseStation.SetScenarioParameters(3, (ulong)value); }
    }
    /// <summary>
    /// Only the delay and the phase's byte value are sent; the other three arguments are always 0.
    /// </summary>
    public void ExitAfterPhase(uint delay, EQiPowerTransferPhase exitPhase)
    {
      ComBaseStation.ExitAfterPhase(delay, 0, 0, (byte) exitPhase, 0);
    }
    /// <summary>
    /// Sends all zeros, which are the same arguments as ExitAfterPhase(0, phase) for a phase whose
    /// byte value is 0.
    /// </summary>
    public void DisableExitPhase()
    {
      ComBaseStation.ExitAfterPhase(0, 0, 0, 0, 0);
    }

    /// <summary>
    /// Packs three bytes into one uint: ack in bits 0–7, nack in bits 8–15, nd in bits 16–23, top
    /// byte 0. For example, ack 0x01, nack 0x02, nd 0x03 gives 0x030201. Addition behaves like OR
    /// here because the fields never overlap.
    /// </summary>
    public void SetCustomReplyType1(byte ack, byte nack, byte nd)
    {
      uint val = ((uint)nd << 16) + ((uint)nack<<8) + ack;
      ComBaseStation.ChangeParameter((uint)ParameterType.CustomResponseType1, 4, val);
    }

    /// <summary>
    /// Both strings are passed to the communication object unchanged.
    /// </summary>
    public void SetCustomReplyType2(string request, string answer)
    {
      ComBaseStation.SetCustomReplyType2(request, answer);
    }

    /// <summary>
    /// The replacement reply is sent as its uint enum value.
    /// </summary>
    public void ReplaceReplyType2(string request, EQiType2ReplacementReply replacementReply)
    {
      ComBaseStation.ReplaceReplyType2(request, (uint)replacementReply);
    }

    #endregion

    public byte GetDeviceSignalStrength()
    {
      return ComBaseStation.GetDeviceSignalStrength();
    }

    /// <summary>
    /// Sends the TPT as an int index. StoreTptInductance takes an EQiCalAntenna instead.
    /// </summary>
    [Obsolete("Use StoreTptInductance")]
    public void SetTptInductance(EQiTPT tpt, uint lp)
    {
      ComBaseStation.SetTptInductance((int)tpt, lp);
    }

    public void StoreTptInductance(EQiCalAntenna ant, uint lp)
    {
      ComBaseStation.StoreTptInductance(ant, lp);
    }

    /// <summary>
    /// Reads back the inductance for a TPT passed as an int index.
    /// </summary>
    public void GetTptInductance(EQiTPT tpt, out uint lp)
    {
      ComBaseStation.GetTptInductance((int)tpt, out lp);
    }

    /// <summary>
    /// Read-only, fetched on every access.
    /// </summary>
    public int Ppt
    {
      get { return ComBaseStation.GetPpt(); }
    }

    /// <summary>
    /// Write-only; the value cannot be read back through this class.
    /// </summary>
    public ushort InverterVoltage
    {
      set { ComBaseStation.SetInverterVoltage(value); }
    }

    /// <summary>
    /// All five values come back through out parameters in a single call to the communication
    /// object.
    /// </summary>
    public void GetOperatingPoint(out byte bridge, out double inverterVoltage, out double frequency, out double dutyCycle, out double phaseRatio)
    {
      ComBaseStation.GetOperatingPoint(out bridge, out inverterVoltage, out frequency, out dutyCycle, out phaseRatio);
    }
  }
}
