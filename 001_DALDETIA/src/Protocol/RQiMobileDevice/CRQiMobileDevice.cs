using System;
using MPModel.Enums;
using MPModel.Exceptions;
using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess.Qi;
using DALDETIA.Protocol.RQiCommon;
using DALDETIA.SmartCard;

namespace DALDETIA.Protocol.RQiMobileDevice
{
    /// <summary>
    /// Allows to configure the Qi module in "Mobile Device" mode, to start Qi sessions, and to select parameters of these sessions.
    /// </summary>
    /// <remarks>
    /// 	<para>An instance of CRQi is linked to the associated Qi module.
    /// You can select and configure the protocol by setting the various properties of the CRQi class.</para>
    /// 	<para>The Open method resets the modulator.  The Close method deactivates the modulator and releases the protocol handle.</para>
    /// 	<para>When a charging session is started, the Qi module uses the values of these properties to indicate the connection to the
    /// charger and exchange information with it. The Qi module returns this information in a CQiMdConnection instance.</para>
    /// </remarks>
    /// <example><code>
    /// public void QiMdConnection(CRQiMobileDevice rQiMobileDevice)
    /// {
    /// 	//Configure timings
    /// 	//set Layer 2 timeout
    /// 	rQiMobileDevice.SetTiming(EQiTimings.Layer2TimeoutParent, 500);
    /// 	//set Ping interval
    /// 	rQiMobileDevice.SetTiming(EQiTimings.PingIntervalParent, 27333);
    ///
    /// 	//Set Qi signature
    /// 	rQiMobileDevice.IdentMajorVersion = 0x1;
    /// 	rQiMobileDevice.IdentMinorVersion = 0x0;
    /// 	rQiMobileDevice.IdentManufacturer = 0x4DAE;
    /// 	rQiMobileDevice.IdentBasicDevice = 0x557B5502;
    /// 	rQiMobileDevice.IdentExtendedField = true;
    /// 	rQiMobileDevice.IdentExtendedDevice = 0x100400000000;
    ///
    /// 	//Activate the configuration
    /// 	rQiMobileDevice.Open();
    ///
    /// 	//Get signal strength
    /// 	byte AnalogPingSignalStrength = rQiMobileDevice.GetSignalStrength(30);
    ///
    /// 	rQiMobileDevice.Start();
    /// }
    /// </code></example>
    /// <seealso cref="CRQi" />
    /// <seealso cref="IRQi" />
    /// <seealso cref="IRQiMobileDevice" />
    public sealed class CRQiMobileDevice : RQi, IRQiMobileDevice
    {
        /// <summary>
        /// The numeric values are the parameter identifiers sent to the Qi module through
        /// ChangeParameter and GetParameters, so existing members must keep their numbers; append
        /// new ones instead of renumbering.
        /// </summary>
        internal enum ParameterType : uint
        {
            TP = 0,
            Modulator = 1,
            Load = 2,
            TPR = 3,
            RetromodSwitch = 4,
            VrTarget = 5,
            FieldDetectionThreshold = 6,
            VrTargetAccuracy = 7,
            EnableCurrentGenerator = 8,
            SetCurrentGeneratorValue = 9,
            MediumPowerMode = 10,
            ExternalLoad = 11,
            PreambleBitsNumber = 12,
            Timings = 13,
            ReceivedPowerOffset = 14,
            CtrlErrorMulFactor = 15,
            ConfigPower = 16,
            IdentMajorVersion = 17,
            IdentMinorVersion = 18,
            IdentManufacturer = 19,
            IdentBasicDevice = 20,
            IdentExtDevice = 21,
            IdentExtField = 22,
            ConfigCountField = 23,
            ConfigNegField = 24,
            ConfigReservedField = 25,
            ConfigPropField = 26,
            ConfigFsk = 27,
            ConfigReceivedPowerWindow = 28,
            NegoForceCountField = 29,
            NegoDesiredMaxPower = 30,
            NegoDesiredGuaranteedPower = 31,
            NegoDesiredFsk = 32,
            NegoDesiredReceivedPowerHeader = 33,
            PowerTransferSkip = 34,
            PowerTransferEndPck = 35,
            End = 36,
            Scenario = 37,
            AddPck = 38,
            FskSensitivity = 39,
            VrSpyStep = 40,
            IrSpyStep = 41,
            QReport = 42,
            QReportOffset = 43,
            QReportOffsetPercent = 44,
            QReportMethod = 45,
            PReceivedDeltaMax = 46,
            PReceivedMeasDelay = 47,
            PReceivedErrThreshold = 48,
            PReceivedErrAction = 49,
            QReportReal = 50,
            CtrlErrorOffset = 51,
            IrTarget = 52,
            MaxAnalogPingDuration = 53,
            VCoilSpyStep = 54,
            NegoWpid = 55,
            LightLoad = 56,
            VrMax = 57,
            CsSwitch = 58,
            CdSwitch = 59,
        }

        /// <summary>
        /// The cast holds because the only constructor passes a CComQiMobileDevice to the base
        /// class; any other communication object would make this throw InvalidCastException.
        /// </summary>
        private CComQiMobileDevice ComMobileDevice { get { return (CComQiMobileDevice)CommunicationQi; } }

        internal CRQiMobileDevice(ICoupler attachedCoupler) : base(GetComQi(attachedCoupler))
        {
        }

        /// <summary>
        /// Static because it runs inside the base constructor call, before the instance exists.
        /// </summary>
        private static CComQiMobileDevice GetComQi(ICoupler coupler)
        {
            // The "as" cast yields null for a coupler that does not implement ICouplerInternal,
            // and the next line then throws NullReferenceException instead of a clearer error.
            ICouplerInternal coupl = coupler as ICouplerInternal;
            return new CComQiMobileDevice(coupl.Communicator, coupler.CouplerNumber);
        }

        /// <summary>
        /// Sets or gets the medium power mode setting.
        /// </summary>
        /// <example><code>
        /// public void ExampleMediumPower()
        /// {
        /// 	//Set medium power mode
        /// 	rQiMobileDevice.MediumPower = true;
        /// 	//Check medium power mode
        /// 	bool MediumPower = rQiMobileDevice.MediumPower;
        /// }
        /// </code></example>
        public bool MediumPower
        {
            // Any nonzero value read back counts as enabled, not just 1.
            get { return (ComMobileDevice.GetParameters((uint)ParameterType.MediumPowerMode) > 0); }

            // One byte is written: 1 for true, 0 for false.
            set { ComMobileDevice.ChangeParameter((uint)ParameterType.MediumPowerMode, 1, (value == true ? 1UL : 0UL)); }
        }

        /// <summary>
        /// Sets or gets the size of the preamble to send before any packet.
        /// </summary>
        public byte PreambleSize
        {
            // The parameter is written as one byte, so only the low byte of the value read back is
            // kept.
            get { return (byte)ComMobileDevice.GetParameters((uint)ParameterType.PreambleBitsNumber); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.PreambleBitsNumber, 1, value); }
        }

        /// <summary>
        /// Sets or gets the offset added to the received power indicated by the base station.
        /// </summary>
        public int ReceivedPowerOffset
        {
            // The unsigned value read back is reinterpreted bit for bit as an int, so a negative
            // value stored as its 32-bit pattern reads back as negative.
            get { return unchecked((int)ComMobileDevice.GetParameters((uint)ParameterType.ReceivedPowerOffset)); }

            // Written as 4 bytes; a negative int goes through the overload taking an int, whose
            // encoding is not shown here.
            set { ComMobileDevice.ChangeParameter((uint)ParameterType.ReceivedPowerOffset, 4, value); }
        }

        /// <summary>
        /// Sets or gets the multiplication factor applied to the control error reported by the base station.
        /// </summary>
        public int ErrorMulFactor
        {
            get { return Convert.ToInt32(ComMobileDevice.GetParameters((uint)ParameterType.CtrlErrorMulFactor)); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.CtrlErrorMulFactor, 4, value); }
        }

        /// <summary>
        /// Sets or gets the offset added to the control error reported by the base station.
        /// </summary>
        public int ErrorOffset
        {
            get { return Convert.ToInt32(ComMobileDevice.GetParameters((uint)ParameterType.CtrlErrorOffset)); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.CtrlErrorOffset, 4, value); }
        }        

        /// <summary>
        /// Read Actual Current value.
        /// </summary>
        /// <exception cref="CMPException">
        /// 	<para><see cref="EErrorCode.COMMAND_REMOVED_BY_FW" /> Command removed by firmware</para>
        /// 	<para><see cref="EErrorCode.DEVICE_FAILURE" /> Something went wrong in the protocol DLL or in the device</para>
        /// </exception>
        public int Ir
        {
            get { return ComMobileDevice.GetIr(); }
        }

        /// <summary>
        /// Obtain voltage measured at the extremity of receiver resonant tank.
        /// </summary>
        /// <exception cref="CMPException">
        /// 	<para><see cref="EErrorCode.COMMAND_REMOVED_BY_FW" /> Command removed by firmware</para>
        /// 	<para><see cref="EErrorCode.DEVICE_FAILURE" /> Something went wrong in the protocol DLL or in the device</para>
        /// </exception>
        public int Vr
        {
            get { return ComMobileDevice.GetVr(); }
        }

        /// <summary>
        /// Read Rx estimated power.
        /// </summary>
        /// <exception cref="CMPException">
        /// 	<para><see cref="EErrorCode.COMMAND_REMOVED_BY_FW" /> Command removed by firmware</para>
        /// 	<para><see cref="EErrorCode.DEVICE_FAILURE" /> Something went wrong in the protocol DLL or in the device</para>
        /// </exception>
        public int Ppr
        {
            get { return ComMobileDevice.GetPpr(); }
        }

        /// <summary>
        /// Request sensor temparature.
        /// </summary>
        /// <remarks>
        /// Mobile Device receiver only: read ambient temperature value inside the
        /// Mobile Device (internal sensor) or any external sensor (i.e. SPI, I2C connector or GPIO Y3 used as
        /// analog input, depending of Mobile Device).
        /// When sensor is ready for read, the command requires up to 3ms for internal sensor and
        /// 27ms for an external temperature sensor.
        /// </remarks>
        /// <exception cref="CMPException">
        /// 	<para><see cref="EErrorCode.COMMAND_REMOVED_BY_FW" /> Command removed by firmware</para>
        /// 	<para><see cref="EErrorCode.DEVICE_FAILURE" /> Something went wrong in the protocol DLL or in the device</para>
        /// </exception>
        public double AmbientTemperature
        {
            get { return ComMobileDevice.GetAmbientTemperature(); }
        }

        /// <summary>
        /// Sets or gets the field threshold
        /// </summary>
        public int FieldThreshold
        {
            get { return Convert.ToInt32(ComMobileDevice.GetParameters((uint)ParameterType.FieldDetectionThreshold)); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.FieldDetectionThreshold, 4, value); }
        }

        /// <summary>
        /// Sets or gets the VRect target
        /// </summary>
        public int VrTarget
        {
            get { return Convert.ToInt32(ComMobileDevice.GetParameters((uint)ParameterType.VrTarget)); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.VrTarget, 4, value); }
        }

        /// <summary>
        /// Sets or gets the IRect target
        /// </summary>
        public int IrTarget
        {
            get { return Convert.ToInt32(ComMobileDevice.GetParameters((uint)ParameterType.IrTarget)); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.IrTarget, 4, value); }
        }

        /// <summary>
        /// Set or gets the Light load
        /// </summary>
        public float LightLoad
        {
            // The module stores thousandths, for example 1500 read back gives 1.5.
            get { return (Convert.ToSingle(ComMobileDevice.GetParameters((uint)ParameterType.LightLoad)) / 1000); }
            // Scaled by 1000 and rounded by Convert.ToInt32, for example 0.25 is sent as 250. A
            // negative value becomes a very large ulong after the cast, and values above about
            // 2147483 overflow the int conversion.
            set { ComMobileDevice.ChangeParameter((uint)ParameterType.LightLoad, 4, (ulong)(Convert.ToInt32(value * 1000))); }
        }

        /// <summary>
        /// Sets or gets Cs
        /// If CS != 0 ==> Qi27 mechanism, if CS == 0 ==> Qi37 mechanism
        /// </summary>
        public float Cs
        {
            // Cs and Cd are stored in units of 1/10000, for example 12345 read back gives 1.2345.
            // Per the summary, zero selects a different mechanism than nonzero.
            get { return Convert.ToInt32(ComMobileDevice.GetParameters((uint)ParameterType.CsSwitch)) / 10000f; }

            // Rounded by Convert.ToInt32 after scaling, so 0.00005 becomes 0 or 1 depending on
            // banker's rounding, and zero switches the mechanism.
            set { ComMobileDevice.ChangeParameter((uint)ParameterType.CsSwitch, 4, (ulong)(Convert.ToInt32(value * 10000))); }
        }

        /// <summary>
        /// Sets or gets Cd
        /// </summary>
        public float Cd
        {
            get
            {
                return Convert.ToInt32(ComMobileDevice.GetParameters((uint)ParameterType.CdSwitch)) / 10000f;
            }

            set
            {
                ComMobileDevice.ChangeParameter((uint)ParameterType.CdSwitch, 4, (ulong)(Convert.ToInt32(value * 10000)));
            }
        }



        /// <summary>
        /// Sets or gets the VRect maximum
        /// </summary>
        public int VrMax
        {
            get { return Convert.ToInt32(ComMobileDevice.GetParameters((uint)ParameterType.VrMax)); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.VrMax, 4, value); }
        }

        /// <summary>
        /// Sets or gets the test points to comply with.
        /// </summary>
        public ushort TestPoints
        {
            // Written as 2 bytes, so the ushort cast on read loses nothing.
            get { return (ushort)(ComMobileDevice.GetParameters((uint)ParameterType.TP)); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.TP, 2, (ulong)value); }
        }

        /// <summary>
        /// Sets or gets the modulation type (capacitive or resistive).
        /// </summary>
        public EModulatorType Modulation
        {
            get { return ((EModulatorType)(ComMobileDevice.GetParameters((uint)ParameterType.Modulator))); }

            // Written as one byte; enum values above 255 would not fit.
            set { ComMobileDevice.ChangeParameter((uint)ParameterType.Modulator, 1, (uint)value); }
        }

        /// <summary>
        /// Sets or gets the TPR to be used in Terminal and Power change phases.
        /// </summary>
        public EQiTPR TPR
        {
            // TPR and TPRIdx share the same module parameter; TPRIdx can hold values with no
            // EQiTPR name, so this cast may produce an unnamed enum value.
            get { return (EQiTPR)TPRIdx; }

            set { TPRIdx = (uint)value; }
        }

        /// <summary>
        /// Sets or gets the TPR to be used in Terminal and Power change phases.
        /// It is an extended version of the TPR property that allows accessing more TPRs.
        /// </summary>
        /// <remarks>You must select your TPR into the supported TPRs found in FIRMWARE_FEATURE_INFO.SupportTPR</remarks>
        public uint TPRIdx {
            get { return (ComMobileDevice.GetParameters((uint)ParameterType.TPR)); }

            // One byte, so TPR indices are limited to 0 to 255.
            set { ComMobileDevice.ChangeParameter((uint)ParameterType.TPR, 1, value); }
        }

        /// <summary>
        /// Writes the same parameter as TPRIdx, so it overrides any TPR selected before and is
        /// itself replaced by a later TPR or TPRIdx set.
        /// </summary>
        public void SelectCustomTpr(bool supportFod)
        {
            // Index 17 is used when FOD support is requested, otherwise 16.
            ComMobileDevice.ChangeParameter((uint)ParameterType.TPR, 1,
                supportFod ? 17 : 16);
        }

        /// <summary>
        /// Sets or gets the modulation capacitance when the modulation type is capacitive.
        /// </summary>
        public uint CapacitiveRetroModulation
        {
            get
            {
                // A zero modulator type is rejected for both get and set. This reads Modulation
                // from the module first, so every access costs an extra exchange.
                if (Modulation == 0)
                {
                    throw new CMPException(EErrorCode.INVALID_PARAMETER, "CRQiMobileDevice", nameof(CapacitiveRetroModulation), null);
                }

                return ComMobileDevice.GetParameters((uint)ParameterType.RetromodSwitch);
            }

            set
            {
                if (Modulation == 0)
                {
                    throw new CMPException(EErrorCode.INVALID_PARAMETER, "CRQiMobileDevice", nameof(CapacitiveRetroModulation), null);
                }

                // RetromodSwitch is shared with ResistiveRetroModulation and ModulationCircuit;
                // writing any one of them changes what the others read back.
                ComMobileDevice.ChangeParameter((uint)ParameterType.RetromodSwitch, 1, value);
            }
        }

        /// <summary>
        /// Sets or gets the Q_report value.
        /// </summary>
        public byte QReport
        {
            // Convert.ToByte throws OverflowException if the module returns a value above 255.
            get { return (Convert.ToByte(ComMobileDevice.GetParameters((uint)ParameterType.QReport))); }

            // The same value is written to QReportReal and then to QReport; the getter reads only
            // QReport.
            set
            {
                ComMobileDevice.ChangeParameter((uint)ParameterType.QReportReal, 1, value);
                ComMobileDevice.ChangeParameter((uint)ParameterType.QReport, 1, value);
            }
        }

        /// <summary>
        /// Sets or gets the offset added to the Q_report when the Q_report_method parameter is set to "constant", which is the default
        /// value.
        /// </summary>
        /// <remarks>
        /// As defined for most of the received power header fields, the offset is a signed
        /// integer on a scale where 256 is the largest negative value.
        /// </remarks>
        public int QReportOffsetPercent
        {
            get { return Convert.ToInt32(ComMobileDevice.GetParameters((uint)ParameterType.QReportOffsetPercent)); }

            // Per the remarks, negative offsets follow the received power header scale where 256
            // is the largest negative value, so the caller supplies the encoded value.
            set { ComMobileDevice.ChangeParameter((uint)ParameterType.QReportOffsetPercent, 4, value); }
        }

        /// <summary>
        /// Sets or gets the maximum allowed change of Received Power between periodic reports.
        /// </summary>
        public uint ReceivedPowerMaxDelta
        {
            get { return (ComMobileDevice.GetParameters((uint)ParameterType.PReceivedDeltaMax)); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.PReceivedDeltaMax, 4, value); }
        }

        /// <summary>
        /// Sets or gets the maximum number of errors to accumulate before handling error action defined in <see cref="ReceivedPowerErrorAction" />.
        /// </summary>
        public byte ReceivedPowerMaxErrors
        {
            get { return Convert.ToByte(ComMobileDevice.GetParameters((uint)ParameterType.PReceivedErrThreshold)); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.PReceivedErrThreshold, 1, value); }
        }

        /// <summary>
        /// Sets or gets the delay between detection of changes in Vrect and reply with a received power packet.
        /// </summary>
        public uint ReceivedPowerMeasurementDelay
        {
            get { return (ComMobileDevice.GetParameters((uint)ParameterType.PReceivedMeasDelay)); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.PReceivedMeasDelay, 4, value); }
        }

        /// <summary>
        /// Set or get the action to perform if the power measured and the power reported do not match.
        /// </summary>
        public EQiErrorAction ReceivedPowerErrorAction
        {
            get { return (EQiErrorAction)ComMobileDevice.GetParameters((uint)ParameterType.PReceivedErrAction); }

            // Narrowed to a byte before sending, so enum values above 255 lose their upper bits.
            set { ComMobileDevice.ChangeParameter((uint)ParameterType.PReceivedErrAction, 1, (byte)value); }
        }

        /// <summary>
        /// Set or get the minimum FSK modulation index to be detected.
        /// </summary>
        public uint FskSensitivity
        {
            get { return ComMobileDevice.GetParameters((uint)ParameterType.FskSensitivity); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.FskSensitivity, 4, value); }
        }

        /// <summary>
        /// Sets or gets the maximum duration of analog ping - default value is 5 seconds as per WPC v1.1.2 specification. Parameter defines duration in millisecond, rounded up to nearest 50 ms
        /// </summary>
        public ushort MaxAnalogPingDuration
        {
            get { return (ushort)ComMobileDevice.GetParameters((uint)ParameterType.MaxAnalogPingDuration); }

            // In milliseconds; the summary says the module rounds up to the nearest 50 ms, so a
            // read may return more than was written.
            set { ComMobileDevice.ChangeParameter((uint)ParameterType.MaxAnalogPingDuration, 2, value); }
        }

        /// <summary>
        /// Allows connection of special circuits (Cs,Cd,Cin,Cr) to the modulator.
        /// </summary>
        public EQiModulationCircuits ModulationCircuit
        {
            // Same RetromodSwitch parameter as the retromodulation properties, but written as 4
            // bytes here rather than 1, so a combined switch value wider than a byte survives only
            // through this property.
            get { return ((EQiModulationCircuits)(ComMobileDevice.GetParameters((uint)ParameterType.RetromodSwitch))); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.RetromodSwitch, 4, (uint)value); }
        }

        /// <summary>
        /// Sets or gets the modulation resistance when the modulation type is resistive.
        /// </summary>
        public uint ResistiveRetroModulation
        {
            get
            {
                // Any type other than Capacitive is accepted here, including zero, which
                // CapacitiveRetroModulation rejects.
                if (Modulation != EModulatorType.Capacitive)
                {
                    return ComMobileDevice.GetParameters((uint)ParameterType.RetromodSwitch);
                }

                throw new CMPException(EErrorCode.INVALID_PARAMETER, "CRQiMobileDevice", nameof(ResistiveRetroModulation), null);
            }

            set
            {
                if (Modulation != EModulatorType.Capacitive)
                {
                    ComMobileDevice.ChangeParameter((uint)ParameterType.RetromodSwitch, 1, value);
                }
                else
                {
                    throw new CMPException(EErrorCode.INVALID_PARAMETER, "CRQiMobileDevice", nameof(ResistiveRetroModulation), null);
                }
            }
        }

        /// <summary>
        /// Sets or gets the value of the load that will be used during the measurement of the received power.
        /// </summary>
        public float Load
        {
            // Stored in tenths, for example 47 read back gives 4.7.
            get { return (Convert.ToSingle(ComMobileDevice.GetParameters((uint)ParameterType.Load))) / 10; }

            // Scaled by 10 and rounded, so precision finer than 0.1 is lost; negative values wrap
            // after the ulong cast.
            set { ComMobileDevice.ChangeParameter((uint)ParameterType.Load, 4, (ulong)Convert.ToInt32(value * 10)); }
        }

        /// <summary>
        /// Opens the Qi protocol and configures the peripheral in Qi 1.1 mode.
        /// </summary>
        /// <remarks>
        /// This method reserves the Qi protocol for the coupler until the <see cref="Close" />
        /// method is called.
        /// </remarks>
        public void Open()
        {
            ComMobileDevice.Open(false);
        }

        /// <summary>
        /// Opens the Qi protocol and configures the peripheral in Qi 1.1 mode.
        /// </summary>
        /// <remarks>
        /// This methods reserves the Qi protocol for the coupler until the <see cref="Close" />
        /// method is called.
        /// </remarks>
        /// <param name="forceUpdate">Force the update of the physical connection of the protocol.</param>
        public void Open(bool forceUpdate)
        {
            ComMobileDevice.Open(forceUpdate);
        }

        /// <summary>
        /// Releases the ressource previously reserved by the <see cref="Open" /> method.
        /// </summary>
        public void Close()
        {
            ComMobileDevice.Close();
        }

        /// <summary>
        /// Calibration phase
        /// </summary>
        public void OffsetCompensation()
        {
            ComMobileDevice.OffsetCompensation();
        }

        /// <summary>
        /// Starts a charging session.
        /// </summary>
        public void Start()
        {
            ComMobileDevice.Start();
        }

        /// <summary>
        /// Stops a charging session.
        /// </summary>
        public void Stop()
        {
            ComMobileDevice.Stop();
        }

        /// <summary>
        /// Changes the timing configuration.
        /// </summary>
        /// <param name="timing">Indicates which timing to change.</param>
        /// <param name="value">New value.</param>
        public void SetTiming(EQiTimings timing, uint value)
        {
            ComMobileDevice.SetTiming((uint)timing, value);
        }

        /// <summary>
        /// Sets or gets the minor version number of the power transmitter identification packet that the Qi module will send.
        /// </summary>
        public byte IdentMinorVersion
        {
            get { return (Convert.ToByte(ComMobileDevice.GetParameters((uint)ParameterType.IdentMinorVersion))); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.IdentMinorVersion, 1, value); }
        }

        /// <summary>
        /// Sets or gets the major version number of the power transmitter identification packet that the Qi module will send.
        /// </summary>
        public byte IdentMajorVersion
        {
            get { return (Convert.ToByte(ComMobileDevice.GetParameters((uint)ParameterType.IdentMajorVersion))); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.IdentMajorVersion, 1, value); }
        }

        /// <summary>
        /// Sets or gets the manufacturer code of the device containing the Qi module.
        /// </summary>
        public ushort IdentManufacturer
        {
            get { return (Convert.ToUInt16(ComMobileDevice.GetParameters((uint)ParameterType.IdentManufacturer))); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.IdentManufacturer, 2, value); }
        }

        /// <summary>
        /// Sets or gets the negociated wpid used in Power Receiver Identification packet.
        /// </summary>
        public ulong Wpid
        {
            get { return (Convert.ToUInt64(ComMobileDevice.GetParameters((uint)ParameterType.NegoWpid))); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.NegoWpid, 8, value); }
        }

        /// <summary>
        /// Sets or gets the basic device information of the device containing the Qi module.
        /// </summary>
        public uint IdentBasicDevice
        {
            get { return (Convert.ToUInt32(ComMobileDevice.GetParameters((uint)ParameterType.IdentBasicDevice))); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.IdentBasicDevice, 4, value); }
        }

        /// <summary>
        /// Sets or gets the additional information of the device containing the Qi module in the power transmitter identification packet.
        /// </summary>
        public ulong IdentExtendedDevice
        {
            get { return (Convert.ToUInt64(ComMobileDevice.GetParameters((uint)ParameterType.IdentExtDevice))); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.IdentExtDevice, 8, value); }
        }

        /// <summary>
        /// Sets or gets '1' to request the device containing the Qi module to send the extended information in the power transmitter
        /// identification packet.
        /// </summary>
        public bool IdentExtendedField
        {
            get { return ComMobileDevice.GetParameters((uint)ParameterType.IdentExtField) > 0; }

            // Only 1 or 0 is written, and any nonzero value reads back as true.
            set { ComMobileDevice.ChangeParameter((uint)ParameterType.IdentExtField, 1, (value ? 1UL : 0)); }
        }

        /// <summary>
        /// Sets or gets the number of configuration packets minus two that the Qi module will send in a negociation session.
        /// </summary>
        public byte ConfigCountField
        {
            get { return (Convert.ToByte(ComMobileDevice.GetParameters((uint)ParameterType.ConfigCountField))); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.ConfigCountField, 1, value); }
        }

        /// <summary>
        /// Sets or gets if the negociation field of a standard configuration packet is set.
        /// </summary>
        public byte ConfigNegField
        {
            get { return (byte)(Convert.ToByte(ComMobileDevice.GetParameters((uint)ParameterType.ConfigNegField))); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.ConfigNegField, 1, value); }
        }

        /// <summary>
        /// Sets or gets the value of the reserved field of a standard configuration packet.
        /// </summary>
        public ushort ConfigReservedField
        {
            get { return (Convert.ToUInt16(ComMobileDevice.GetParameters((uint)ParameterType.ConfigReservedField))); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.ConfigReservedField, 2, value); }
        }

        /// <summary>
        /// Sets or gets the value of the power class and proprietary extension field of a standard configuration packet.
        /// </summary>
        public byte ConfigPropField
        {
            get { return (Convert.ToByte(ComMobileDevice.GetParameters((uint)ParameterType.ConfigPropField))); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.ConfigPropField, 1, value); }
        }

        /// <summary>
        /// Sets or gets the value of the FSK modulation field of a standard configuration packet.
        /// </summary>
        public ushort ConfigFsk
        {
            get { return (Convert.ToUInt16(ComMobileDevice.GetParameters((uint)ParameterType.ConfigFsk))); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.ConfigFsk, 2, value); }
        }

        /// <summary>
        /// Set or gets the value of the power to reach.
        /// </summary>
        public ushort ConfigPower
        {
            get { return (Convert.ToUInt16(ComMobileDevice.GetParameters((uint)ParameterType.ConfigPower))); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.ConfigPower, 2, value); }
        }

        /// <summary>
        /// Sets or gets the value of the received power window field of a standard configuration packet.
        /// </summary>
        public ushort ConfigReceivedPowerWindow
        {
            get { return (Convert.ToUInt16(ComMobileDevice.GetParameters((uint)ParameterType.ConfigReceivedPowerWindow))); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.ConfigReceivedPowerWindow, 2, value); }
        }

        /// <summary>
        /// Sets or gets the number of packets that must be sent in a negociation session minus two.
        /// </summary>
        public int NegoCountField
        {
            // Read through Convert.ToByte, so the int result is 0 to 255 and a larger stored value
            // throws.
            get { return (Convert.ToByte(ComMobileDevice.GetParameters((uint)ParameterType.NegoForceCountField))); }

            // One byte is written, so values outside 0 to 255 do not survive a round trip.
            set { ComMobileDevice.ChangeParameter((uint)ParameterType.NegoForceCountField, 1, value); }
        }

        /// <summary>
        /// Sets or gets the value of the power class extension field of an extended configuration packet.
        /// </summary>
        public ushort NegoDesiredMaxPower
        {
            get { return (Convert.ToUInt16(ComMobileDevice.GetParameters((uint)ParameterType.NegoDesiredMaxPower))); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.NegoDesiredMaxPower, 2, value); }
        }

        /// <summary>
        /// Sets or gets the value of the guaranteed power extension field of an extended configuration packet.
        /// </summary>
        public ushort NegoDesiredGuaranteedPower
        {
            get { return (Convert.ToUInt16(ComMobileDevice.GetParameters((uint)ParameterType.NegoDesiredGuaranteedPower))); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.NegoDesiredGuaranteedPower, 2, value); }
        }

        /// <summary>
        /// Sets or gets the value of the modulation characteristics extension field of an extended configuration packet.
        /// </summary>
        public ushort NegoDesiredFsk
        {
            get { return (Convert.ToUInt16(ComMobileDevice.GetParameters((uint)ParameterType.NegoDesiredFsk))); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.NegoDesiredFsk, 2, value); }
        }

        /// <summary>
        /// Sets or gets the power transmitter extended physical capabilities received power header field value.
        /// </summary>
        public byte NegoDesiredRpHeader
        {
            get { return (Convert.ToByte(ComMobileDevice.GetParameters((uint)ParameterType.NegoDesiredReceivedPowerHeader))); }

            set { ComMobileDevice.ChangeParameter((uint)ParameterType.NegoDesiredReceivedPowerHeader, 1, value); }
        }

        /// <summary>
        /// Sets the mode used to exit a power transfer phase.
        /// </summary>
        /// <param name="skipPhase">Set if the target phace is to be skipped or not.</param>
        /// <param name="delay">Exit delay.</param>
        /// <param name="newStatus">New status to be given if requested.</param>
        /// <param name="changeStatus">If a status has to be updated (3) or not.</param>
        public void SkipPowerTransfer(bool skipPhase, uint delay, ushort newStatus, byte changeStatus)
        {
            ComMobileDevice.SkipPowerTransfer(skipPhase, delay, newStatus, changeStatus);
        }

        /// <summary>
        /// Selects the exit delay, the client control error (if required) to issue for exiting
        /// a power transfer phase and the exit of a power transfer phase when a power packet with end packet header is received.
        /// </summary>
        /// <param name="delayExit">Exit delay after packet is sent to go in the desired state (0 to 4 seconds).</param>
        /// <param name="newStatus">New status to be given if requested.</param>
        /// <param name="changeStatus">If a status has to be updated (3) or not.</param>
        /// <param name="delay">Delay between packet reception and answer. Must be between 0 and 250.</param>
        /// <param name="error">Control error to be sent to the power transmitter at the end of the power transfer phase (0 by default).</param>
        /// <param name="jump">State to jump to before PTx transition.</param>
        /// <param name="leave">Leave on receipt of an end packet.</param>
        public void EndPowerTransferPacket(uint delayExit, ushort newStatus, byte changeStatus, uint delay, byte error, bool jump, bool leave)
        {
            // Set exit transfer phase condition
            // Status UpdateType: Change but do not acknowledge
            ComMobileDevice.SkipPowerTransfer(false, delayExit, newStatus, changeStatus);

            // Set exit transfer phase on receipt of any packet
            ComMobileDevice.EndPowerTransferPacket(delay, error, jump, leave);
        }

        /// <summary>
        /// Select the charging time and the end conditions for a digital ping, a power transfer phase or a power change.
        /// </summary>
        /// <param name="chargingTime">
        /// 	<para>Indicates how long the base station should stay in power transfer state, in ms (max. 536870).</para>
        /// 	<para>If zero disables time.</para>
        /// </param>
        /// <param name="powerPhaseEntry">A '1' end the charging session if the mobile device has entered the power transfer state at least once.</param>
        /// <param name="controlError">A '1' ends the charging session when the power transmitter has acknowledged a control error.</param>
        /// <param name="phaseEntry">Indicates the phase in which he mobile device was when it entered the current state.</param>
        /// <param name="rxPowerTransfer">A '1' ends the charging session if mobile device has issued a power transfer packet.</param>
        /// <param name="selectionPhaseEntry">A '1' end the charging session when the mobile device has entered the selection phase at least once.</param>
        public void SelectEndConditions(uint chargingTime, byte powerPhaseEntry, byte controlError, EQiPowerTransferPhase phaseEntry, byte rxPowerTransfer, byte selectionPhaseEntry)
        {
            // The enum is narrowed to a byte for the module.
            ComMobileDevice.SelectEndConditions(chargingTime, powerPhaseEntry, controlError, (byte)phaseEntry, rxPowerTransfer, selectionPhaseEntry);
        }

        /// <summary>
        /// Defines when to stop a charging session. Charging sessions can stop if a internal number of packets have been received, a timer expires,
        /// a power packet is received outside of power transfer phase or if the charging session is stopped by the user.
        /// </summary>
        /// <param name="phase">The phase from which a power packet must not be received.</param>
        /// <param name="data">The minimum number of packets to receive when in <paramref name="phase" /> before stopping.</param>
        public void SelectScenario(EQiPowerTransferPhase phase, ulong data)
        {
            ComMobileDevice.SelectScenario((uint)phase, data);
        }

        /// <summary>
        /// Queues an extra packet to send in the given phase; the whole frame length is taken from
        /// packet.NBBytes.
        /// </summary>
        public void AdditionalPacket(EQiPowerTransferPhase phase, CFrame packet, uint delay, int maxSend, EQiReplyTypes expectedAnswer)
        {
            // Phase zero is rejected. A null packet is not checked and throws
            // NullReferenceException on the next line.
            if (phase == 0) throw new CMPException(EErrorCode.INVALID_PARAMETER, "CRQiMobileDevice", "AdditionalPacket", null);
            ComMobileDevice.AdditionalPacket((byte)phase, packet.NBBytes, packet, delay, maxSend, (byte)expectedAnswer);
        }

        /// <summary>
        /// Request additional information about one of the other devices when established.
        /// </summary>
        /// <param name="timeout">Length of time to wait for response (default value 30s).</param>
        /// <remarks>
        /// <para>This parameter must be a value between 0 and 255.</para>
        /// <para>
        /// Amplitude values from 81 to 255 (milliamp) are for analogue ping (3 analogue ping steps in compliance with Qi standard).<br />
        /// Amplitude value 80 (milliamp) is for digital ping in compliance with Qi standard.<br />
        /// If value from 0 to 80 (milliamp) is seen as counter mode. In counter mode packets will attempt to send from 0 to value - 80 (milliamp)
        /// to Gar. 0 milliamp is just a single step at 80 milliamp.
        /// </para>
        /// </remarks>
        public byte GetSignalStrength(int timeout)
        {
            return ComMobileDevice.GetSignalStrength(timeout);
        }

        /// <summary>
        /// Request additional information about one of the other devices when established.
        /// </summary>
        /// <param name="timeout">Length of time to wait for response (default value 30s).</param>
        public int GetSignalStrengthMv(int timeout)
        {
            return ComMobileDevice.GetSignalStrengthMv(timeout);
        }

        /// <summary>
        /// Enables a complementary load and selects its value.
        /// </summary>
        /// <param name="current_mA">Current value in mA, between 20 and 200 mA.</param>
        /// <example><code>
        /// public void ExampleOldWayCurrentGenerator()
        /// {
        ///		//Set current generator to 50mA
        /// 	rQiMobileDevice.ComQiMobileDevice.ChangeParameter((uint)CRQiMobileDevice.ParameterType.SetCurrentGeneratorValue, 1, 50U);
        ///
        /// 	//Enable current generator
        /// 	rQiMobileDevice.ComQiMobileDevice.ChangeParameter((uint)CRQiMobileDevice.ParameterType.EnableCurrentGenerator, 1, 1U);
        /// }
        ///
        /// ///// NEW WAY: This example is equivalent ///////
        ///
        /// public void ExampleNewWayCurrentGenerator()
        /// {
        ///		//Set and enable current generator to 50mA
        /// 	rQiMobileDevice.ActivateCurrentGenerator(50);
        /// }
        /// </code></example>
        public void ActivateCurrentGenerator(int current_mA)
        {
            // The value is set before the generator is enabled, so it starts at the requested
            // current rather than at the previous value.
            ComMobileDevice.ChangeParameter((uint)ParameterType.SetCurrentGeneratorValue, 4, current_mA);
            ComMobileDevice.ChangeParameter((uint)ParameterType.EnableCurrentGenerator, 1, 1);
        }

        /// <summary>
        /// Disables the current generator.
        /// </summary>
        /// /// <example><code>
        /// public void ExampleOldWayCurrentGenerator()
        /// {
        /// 	//Disable current generator
        /// 	rQiMobileDevice.ComQiMobileDevice.ChangeParameter((uint)CRQiMobileDevice.ParameterType.EnableCurrentGenerator, 1, 0U);
        /// }
        ///
        /// ///// NEW WAY: This example is equivalent ///////
        ///
        /// public void ExampleCurrentGenerator()
        /// {
        /// 	//Deactivate current generator
        /// 	rQiMobileDevice.DeactivateCurrentGenerator();
        /// }
        /// </code></example>
        public void DeactivateCurrentGenerator()
        {
            // Only disables the generator; the stored current value is kept for the next enable.
            ComMobileDevice.ChangeParameter((uint)ParameterType.EnableCurrentGenerator, 1, 0);
        }

        /// <summary>
        /// Set the TPR inductance value.
        /// </summary>
        /// <param name="tpr">Test power receiver to be set.</param>
        /// <param name="ls">Inductance value of the test power reciever.</param>
        /// <param name="lsPrime">Parallel inductance value of the test power reciever.</param>
        [System.Obsolete("Use StoreTprInductance")]
        public void SetTprInductance(EQiTPR tpr, uint ls, uint lsPrime)
        {
            // Per its documentation, StoreTprInductance writes persistently to NVM and takes an
            // antenna rather than a TPR.
            ComMobileDevice.SetTprInductance((int)tpr, ls, lsPrime);
        }

        /// <summary>
        /// Store the new inductance value in NVM.
        /// </summary>
        /// <param name="ant">Antenna to update.</param>
        /// <param name="ls">Inductance value of the test power reciever.</param>
        /// <param name="lsp">Parallel inductance value of the test power reciever.</param>
        /// <remarks>
        /// This function persistently update Inductance value of the specified antenna until it is conccurently updated with another call to StoreTprInductance()
        /// </remarks>
        public void StoreTprInductance(EQiCalAntenna ant, uint ls, uint lsp)
        {
            ComMobileDevice.StoreTprInductance(ant, ls, lsp);
        }

        /// <summary>
        /// Get the TPR Inductance value.
        /// </summary>
        /// <param name="tpr">Test power receiver to get.</param>
        /// <param name="ls">Inductance value of the test power reciever.</param>
        /// <param name="lsPrime">Parallel inductance value of the test power reciever.</param>
        public void GetTprInductance(EQiTPR tpr, out uint ls, out uint lsPrime)
        {
            ComMobileDevice.GetTprInductance((int)tpr, out ls, out lsPrime);
        }
    }
}
