/*
 * Holds a coupler's physical configuration: interfaces (pins), each with electrical parameters,
 * plus the list of protocols to run. Apply closes the coupler's open channels, opens the active
 * ones, then writes each parameter to the matching device element when that element serves an
 * active protocol, ordering paired limits and finally cross-checking Vih/Voh and Vil/Vol in
 * millivolts. The Vcc value held on PinC1, or 5000 when absent, feeds every unit conversion.
 * CreateConfigFromXml and SaveModel read and write the XML form, with a versioned PhysicalConfig
 * wrapper. LoadXmlConfig copies values from another XML into the parameters already present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using System.Xml.Serialization;
using Alphaleonis.Win32.Filesystem;
using MPModel.Enums;
using MPModel.Exceptions;
using Microsoft.Win32.SafeHandles;
using System.Xml;
using System.IO;
using DALDETIA.Scope;
using DALDETIA.Protocol;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA;

#pragma warning disable 1591

namespace DALDETIA.Config
{
#pragma warning disable 1591

	/// <summary>
	/// Serialized with XmlSerializer, which relies on the public parameterless constructor and the
	/// two public read-write properties; both collections start empty.
	/// </summary>
	public class CConfig
	{
		private CConfigInterfaceCollection m_configInterfaceCollection;
		/// <summary>
		/// Besides choosing which channels Apply opens, this list decides which device elements
		/// receive values: an element is written only if one of its protocols is in it.
		/// </summary>
		private List<EProtocols> m_activeProtocols;
		/// <summary>
		/// PIN_VCC and PARAM_VCC locate the configured Vcc that GetVccValue returns; DEFAULT_VCC is
		/// used when the configuration holds none.
		/// </summary>
		private const EConfigInterface PIN_VCC = EConfigInterface.PinC1;
		private const EPhysicalParameter PARAM_VCC = EPhysicalParameter.Vcc;
		private const int DEFAULT_VCC = 5000;
		/// <summary>
		/// Element name, attribute and version strings shared by SaveModel and CreateConfigFromXml;
		/// any version other than VERSION_V1 is read through the CCompleteConfig wrapper.
		/// </summary>
		public const string PHYSICAL_CONFIG_NODE = "PhysicalConfig";
		public const string VERSION_ATTRIBUTE = "Version";
		public const string CURRENT_VERSION = "3.0";
		public const string VERSION_V2 = "2.0";
		public const string VERSION_V1 = "1.0";
		public CConfig()
		{
			m_configInterfaceCollection = new CConfigInterfaceCollection();
			m_activeProtocols = new List<EProtocols>();
		}

		public CConfigInterfaceCollection ConfigInterfaceCollection
		{
			get{ return m_configInterfaceCollection; }
			set{ m_configInterfaceCollection = value; }
		}

		public List<EProtocols> ActiveProtocols
		{
			get{ return m_activeProtocols; }
			set{ m_activeProtocols = value; } 
		}

		#region Methods

		/// <summary>
		/// Throws on a null coupler; CMPExceptions from opening channels or writing parameters
		/// propagate and stop the remaining steps.
		/// </summary>
		public void Apply(ICoupler coupler)
		{
			// Set by OpenChannel when Usb is active; a PinC6 SwpOutputVoltage parameter is then
			// skipped.
			bool usbActivated = false;
			if (coupler == null)
			{
				throw new CMPException(EErrorCode.Argument, "CConfig", "Apply", null, "coupler is null");
			}
			// close all opened channels
			foreach (EProtocols usedProtocol in coupler.Protocols)
			{
				// Closing walks coupler.Protocols rather than m_activeProtocols, so channels left
				// open by an earlier configuration are closed even when no longer active.
				CloseChannel(usedProtocol, coupler);
			}

			// open all necessary channels
			foreach (EProtocols protocol in m_activeProtocols)
			{
				OpenChannel(protocol, coupler, ref usbActivated);
			}

			ISpy spy =coupler.GetScopeInterface(EScopeInterface.Spy) as ISpy;
			if( spy!= null)
			{
			}
		
			// -1 marks a level not seen among applied interfaces; the checks after the loop need
			// both values of a pair.
			int vih = -1;
			int voh = -1;
			string vihName = string.Empty;
			string vohName = string.Empty;
			bool measModePullUp = false;
			// True when Swp is not active, which makes a PinC6 PullUpResistor parameter be skipped
			// below.
			bool swpModePullUp = !m_activeProtocols.Contains(EProtocols.Swp);
			int vil = -1;
			int vol = -1;
			int vil_rx = -1;
			string vilName = string.Empty;
			string volName = string.Empty;
			
			if (ConfigInterfaceCollection != null)
			{
				// Records device elements already written so a later parameter, or the second half
				// of a pair, does not write the same element again.
				List< IPhysicalParameter> AppliedElements = new List<IPhysicalParameter>();

                foreach (CConfigInterface hardwareParam in ConfigInterfaceCollection)
				{
					if (hardwareParam.ElecParamCollection != null)
					{
						// Sorting fixes the order in which parameters are written, which matters
						// for the MeasurementMode/PullUpResistor rule below.
						hardwareParam.ElecParamCollection.Sort();

						foreach (CPhysicalProperty configParam in hardwareParam.ElecParamCollection)
						{
							if (configParam != null)
							{
								IPhysicalParameter deviceElement = GetPhysicalElement(configParam.ParentType, configParam.EnumType, coupler);
								bool interfaceSupportsProtocol = false;
								// Stays false when the coupler has no such element, so that
								// parameter is neither recorded nor applied.
								if (deviceElement != null)
								{
									foreach (EProtocols deviceProtocol in deviceElement.GetProtocols)
									{
										if (m_activeProtocols.Contains(deviceProtocol))
										{
											interfaceSupportsProtocol = true;
										}
									}
								}
								// Vih, Voh, Vil and Vol that this coupler takes are kept in mV, with their interface,
								// for the checks below.
								if (interfaceSupportsProtocol)
								{
									// Levels are recorded before any skip or write; when several
									// interfaces carry the same level, the last one visited wins.
									switch (configParam.EnumType)
									{
										case EPhysicalParameter.Vih: vih = ToMilliVolt(configParam); vihName = CNameTools.GetConfigInterfaceName(configParam.ParentType); break;
										case EPhysicalParameter.Voh: voh = ToMilliVolt(configParam); vohName = CNameTools.GetConfigInterfaceName(configParam.ParentType); break;
										case EPhysicalParameter.Vil: vil = ToMilliVolt(configParam); vilName = CNameTools.GetConfigInterfaceName(configParam.ParentType); break;
										case EPhysicalParameter.Vol: vol = ToMilliVolt(configParam); volName = CNameTools.GetConfigInterfaceName(configParam.ParentType); break;
									}
								}
								
								
								
								if( deviceElement != null )
								{
									if(!AppliedElements.Contains(deviceElement) )
									{
										if( interfaceSupportsProtocol)
										{
											CPhysicalProperty dualParam = null;
											// A paired parameter is written together with its
											// partner, whose own device element must exist or
											// neither is written.
											if(hardwareParam.IsDoubleParameter(configParam,out dualParam))
											{
												IPhysicalParameter secondDeviceElement = GetPhysicalElement(dualParam.ParentType, dualParam.EnumType, coupler);
                                                if( secondDeviceElement != null)
												{
													ApplyDualParameters(configParam,deviceElement,dualParam,secondDeviceElement,AppliedElements);
												}
											}
											else
											{
                                                // A PinC7 MeasurementMode of 0 sets measModePullUp,
                                                // so a PinC7 PullUpResistor visited afterwards is
                                                // skipped; the value is set directly here and then
                                                // written again by ApplyParameter below.
                                                if (configParam.ParentType == EConfigInterface.PinC7 && deviceElement.PhysicalType == EPhysicalParameter.MeasurementMode)
                                                {
                                                    if (configParam.Value == 0)
                                                    {
                                                        measModePullUp = true;
                                                    }
                                                    deviceElement.ActualValue = configParam.Value;
                                                }
                                                else if (configParam.ParentType == EConfigInterface.PinC7 && deviceElement.PhysicalType == EPhysicalParameter.PullUpResistor && measModePullUp == true ||
                                                    configParam.ParentType == EConfigInterface.PinC6 && deviceElement.PhysicalType == EPhysicalParameter.PullUpResistor && swpModePullUp == true ||
                                                     configParam.ParentType == EConfigInterface.PinC6 && deviceElement.PhysicalType == EPhysicalParameter.SwpOutputVoltage && usbActivated == true ||
                                                     configParam.EnumType == EPhysicalParameter.ModulationAmplitude || configParam.EnumType == EPhysicalParameter.ModulationAngle)
                                                {
                                                    // Skipped parameters are not added to
                                                    // AppliedElements; ModulationAmplitude and
                                                    // ModulationAngle are never written by this loop.
                                                    continue;
                                                }
                                                bool isApplied = ApplyParameter(configParam, deviceElement);

                                                if (configParam.EnumType == EPhysicalParameter.VilRx)
                                                {
                                                    // The raw value is kept only as a marker that VilRx
                                                    // was applied; the level checks below run only when
                                                    // it is set.
                                                    vil_rx = configParam.Value;
                                                }

                                                if (isApplied)
												{
                                                    // An element refused because of an unsupported unit
                                                    // is left out, so a later parameter for the same
                                                    // element may still be written.
                                                    AppliedElements.Add(deviceElement);
												}
											}
										}								
									}	
								}
							}
						}
					}
				}
				string error = string.Empty;
				// Example: Vih 2000 mV and Voh 1800 mV give the first message; both messages are
				// gathered and raised in one exception after all parameters have been written.
				if (vil_rx != -1 && vih != -1 && voh != -1 && vih > voh)
				{
					error += "Vih value " + vih + " mV (" + vihName + ") is higher than Voh value " + voh + " mV (" + vohName + ").\n";
				}
				if (vil_rx != -1 && vil != -1 && vol != -1 && vil < vol)
				{
					error += "Vil value " + vil + " mV (" + vilName + ") is lower than Vol value " + vol + " mV (" + volName + ").\n";
				}
				if (error != string.Empty)
				{
					throw new CMPException(EErrorCode.InvalidConfiguration, "CConfig", "Apply", null, error);
				}
			}			
		}

		/// <summary>
		/// Each protocol's close failure is swallowed so the remaining channels still close; a
		/// protocol the coupler exposes no interface for, or one not listed, is a no-op.
		/// </summary>
		public void CloseChannel(EProtocols protocol, ICoupler coupler)
		{
			switch (protocol)
			{
				case EProtocols.Iso7816:
					IR7816 R7816 = coupler.GetProtocolInterface(EProtocolInterface.R7816) as IR7816;
					if (R7816 != null){
						try{
							R7816.Close();
						}catch (CMPException){							
						}
					}
					break;

				case EProtocols.Swp:
					IRSwp Rswp = coupler.GetProtocolInterface(EProtocolInterface.RSwp) as IRSwp;
					if (Rswp != null){
						try{
							Rswp.Close();
						}
						catch (CMPException){}
					}
					break;

				case EProtocols.I2c:
					IRI2c rI2c = coupler.GetProtocolInterface(EProtocolInterface.RI2c) as IRI2c;
					if (rI2c != null){
						try{
							rI2c.Close();
						}catch (CMPException){
							
						}
					}
					break;

				case EProtocols.Spi:
					IRSpi rSpi = coupler.GetProtocolInterface(EProtocolInterface.RSpi) as IRSpi;
					if (rSpi != null){
						try{
							rSpi.Close();
						}catch (CMPException){
							
						}
					}
					break;

				case EProtocols.Usb:
					IRUsb rUsb = coupler.GetProtocolInterface(EProtocolInterface.RUsb) as IRUsb;
					if (rUsb != null){
						try{
							rUsb.Close();
						}catch (CMPException){
							
						}
					}
					break;
				case EProtocols.InterchipUSB:
					IRUsbIC rUsbIc = coupler.GetProtocolInterface(EProtocolInterface.RUsbIc) as IRUsbIC;
					if (rUsbIc != null){
						try{
							rUsbIc.Close();
						}catch (CMPException){
							
						}
					}
					break;
				case EProtocols.Mmc:
					IRMmcTarget rMmcTgt = coupler.GetProtocolInterface(EProtocolInterface.RMmcTarget) as IRMmcTarget;
					if (rMmcTgt != null){
						try{
							rMmcTgt.Close();
						}catch (CMPException){
							
						}
					}
					break;

			}
		}

		/// <summary>
		/// Only the Iso7816 open swallows CMPException; for the other protocols the exception
		/// leaves Apply. usbActivated is set for Usb even when the coupler has no Usb interface.
		/// </summary>
		public void OpenChannel(EProtocols protocol, ICoupler coupler, ref  bool usbActivated)
		{
			switch (protocol)
			{
				case EProtocols.Iso7816:
					IR7816 R7816 = coupler.GetProtocolInterface(EProtocolInterface.R7816) as IR7816;
					try{
						if (R7816 != null){
							R7816.Open();
						}
					}catch (CMPException){
					}
					break;

				case EProtocols.Swp:
					IRSwp Rswp = coupler.GetProtocolInterface(EProtocolInterface.RSwp) as IRSwp;
					if (Rswp != null){
						Rswp.Open();
					}
					break;

				case EProtocols.I2c:
					IRI2c rI2c = coupler.GetProtocolInterface(EProtocolInterface.RI2c) as IRI2c;
					if (rI2c != null){
						rI2c.Open();
					}
					break;

				case EProtocols.Spi:
					IRSpi rSpi = coupler.GetProtocolInterface(EProtocolInterface.RSpi) as IRSpi;
					if (rSpi != null){
						rSpi.Open();
					}
					break;

				case EProtocols.Usb:
					IRUsb rUsb = coupler.GetProtocolInterface(EProtocolInterface.RUsb) as IRUsb;
					if (rUsb != null){
						rUsb.Open();
					}
					usbActivated = true;
					break;
				case EProtocols.InterchipUSB:
					IRUsbIC rUsbIc = coupler.GetProtocolInterface(EProtocolInterface.RUsbIc) as IRUsbIC;
					if (rUsbIc != null){
						rUsbIc.Open();
					}
					break;
				case EProtocols.Mmc:
					IRMmcTarget rMmcTgt = coupler.GetProtocolInterface(EProtocolInterface.RMmcTarget) as IRMmcTarget;
					if (rMmcTgt != null){
						rMmcTgt.Open();
					}
					break;
			}
		}

		/// <summary>
		/// Returns null when the coupler is null or lacks the interface; what GetPhysicalParameter
		/// returns for an unknown parameter decides the rest.
		/// </summary>
		private IPhysicalParameter GetPhysicalElement(EConfigInterface physParam, EPhysicalParameter elecParam, ICoupler coupler)
		{
			if (coupler != null)
			{
				IConfigInterface deviceInterface = coupler.GetConfigInterface(physParam);
				if (deviceInterface != null)
				{
					return deviceInterface.GetPhysicalParameter(elecParam);
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Wrapper method that calls the coupler's ApplyParameter method by taking care of exceptions.
		/// </summary>
		/// <param name="param"></param>
		/// <returns></returns>
		private bool ApplyParameter(CPhysicalProperty configParam, IPhysicalParameter deviceElement)
		{
			if (configParam == null || deviceElement == null)
			{
				throw new CMPException(EErrorCode.Argument, "CConfig", "ApplyParameter", null);
			}
			
			try
			{
                // An element without a unit takes the configured value directly, unless it has
                // ParameterValues, in which case its first entry is reassigned its own current
                // value and the configured value is not used.
                if (deviceElement.Unit == null)
                {
                    if (deviceElement.ParameterValues != null && deviceElement.ParameterValues.Count > 0)
                    {
                        deviceElement.ParameterValues[0].ActualValue = deviceElement.ParameterValues[0].ActualValue; // Somehow this value will be applied to board.
                    }
                    else
                    {
                        deviceElement.ActualValue = configParam.Value;
                    }

                    return true;
                }
                else if (deviceElement.Unit.UnitEnumeration == null || Enum.IsDefined(deviceElement.Unit.UnitEnumeration, configParam.ActiveUnit))
                {
                    // Per-thousand field elements take percent by scaling: 45 % becomes 450 ‰.
                    if (deviceElement is CFieldPerThousandStrength && configParam.ActiveUnit == "%") //CField
                    {
                        deviceElement.Unit.ActiveUnit = "‰";
                        deviceElement.ActualValue = configParam.Value * 10;
                    }
                    else
                    {
                        deviceElement.Unit.ActiveUnit = configParam.ActiveUnit;
                        deviceElement.ActualValue = configParam.Value;
                    }

                    return true;
                }
                else
                {
                    return false;
                }

				
			}
			catch (CMPException e)
			{
				string msg = string.Empty;
                // Invalid parameter or value errors get a formatted message, unrecognized commands
                // a fixed one, anything else keeps its own message; the original exception is kept
                // as inner.
                if (e.ErrorCode == (int)EErrorCode.InvalidParameter || e.ErrorCode == (int)EErrorCode.InvalidValue)
                {
                    msg = string.Format(CResources.InvalidParameter, CNameTools.GetConfigInterfaceName(configParam.ParentType), CNameTools.GetPhysicalElementName(configParam.EnumType), configParam.Value, CNameTools.ConvertUnitToUnitUI(configParam.ActiveUnit));
                }
                else if (e.ErrorCode == (int)EErrorCode.Command)
				{
                    msg = CResources.CommandNotRecognized;
				}
				else
				{
					msg = e.Message;
				}
				throw new CMPException(msg, "CConfig", "ApplyParameter", e);
			}
		}

		/// <summary>
		/// Writes a pair of parameters in an order that suits their kind; ApplyParameter's result
		/// is ignored and both elements are recorded once written.
		/// </summary>
		private void ApplyDualParameters(CPhysicalProperty configParam1, IPhysicalParameter deviceParam1, CPhysicalProperty configParam2, IPhysicalParameter deviceParam2, List<IPhysicalParameter> alreadyApplied)
		{
			if (configParam1 == null || deviceParam1 == null || configParam1 == null || deviceParam1 == null)
			{
				throw new CMPException(EErrorCode.Argument, "CConfig", "ApplyDualParameters", null);
			}
            int value1;
            int value2;
			// With differing units both values are converted into the first element's active unit,
			// Vcc passed along for Vcc-relative units; with equal units the raw values are
			// compared.
			if (configParam1.ActiveUnit != configParam2.ActiveUnit)
			{
                String setUnit = deviceParam1.Unit.ActiveUnit;
				int vcc = GetVccValue();
                object[] extraArgs = new object[] { vcc };
				if (deviceParam1.Unit != null)
				{
					value1 = deviceParam1.Unit.Convert(configParam1.Value, configParam1.ActiveUnit, setUnit, extraArgs);
					value2 = deviceParam1.Unit.Convert(configParam2.Value, configParam2.ActiveUnit, setUnit, extraArgs);
				}
				else
				{
					return;// should never happened
				}
			}
			else
			{
				value1 = configParam1.Value;
				value2 = configParam2.Value;
			}
			
			// For voltages the pair is written only when value1 <= value2; otherwise neither is
			// written nor recorded.
			if (deviceParam1.PhysicalCategory == EPhysicalCategory.Voltage)
            {
				if (value1 <= value2)
                {
					// Example: value1 1000, value2 3000, second element currently 800: 1000 >=
					// 800, so the second is written first, then the first; with the second
					// currently at 1200 the first is written first.
					if (value1 >= deviceParam2.ActualValue)
                    {
						ApplyParameter(configParam2, deviceParam2);
						alreadyApplied.Add(deviceParam2);
						ApplyParameter(configParam1, deviceParam1);
						alreadyApplied.Add(deviceParam1);						
					}
					else {
						ApplyParameter(configParam1, deviceParam1);
						alreadyApplied.Add(deviceParam1);
						ApplyParameter(configParam2, deviceParam2);
						alreadyApplied.Add(deviceParam2);						
					}
				}
            }
			else
			{
				// For non-voltage pairs, RiseTime writes the first element first; every other kind
				// writes the second first.
				if (deviceParam1.PhysicalType == EPhysicalParameter.RiseTime)
				{
					ApplyParameter(configParam1, deviceParam1);
					alreadyApplied.Add(deviceParam1);
					ApplyParameter(configParam2, deviceParam2);
					alreadyApplied.Add(deviceParam2);
                }
                else
                {
                    ApplyParameter(configParam2, deviceParam2);
                    alreadyApplied.Add(deviceParam2);
                    ApplyParameter(configParam1, deviceParam1);
                    alreadyApplied.Add(deviceParam1);
                }
			}
		}

		/// <summary>
		/// Converts a configured level to millivolts via CUnitVoltage, passing the configured Vcc
		/// for Vcc-relative units.
		/// </summary>
		private int ToMilliVolt(CPhysicalProperty configParam)
		{
			return new CUnitVoltage(configParam.ActiveUnit).Convert(configParam.Value, configParam.ActiveUnit, EVoltageUnit.MilliVolt.ToString(), GetVccValue());
		}

		/// <summary>
		/// Each step of the lookup is null- and presence-checked; the stored value is returned as
		/// is, in whatever unit it holds.
		/// </summary>
		private int GetVccValue()
		{
			if (m_configInterfaceCollection != null && m_configInterfaceCollection.Contains(PIN_VCC) && m_configInterfaceCollection[PIN_VCC] != null && m_configInterfaceCollection[PIN_VCC].ElecParamCollection != null && m_configInterfaceCollection[PIN_VCC].ElecParamCollection.Contains(PARAM_VCC) && m_configInterfaceCollection[PIN_VCC].ElecParamCollection[PARAM_VCC] != null)
			{
				return m_configInterfaceCollection[PIN_VCC].ElecParamCollection[PARAM_VCC].Value;
			}
			else
			{
				return DEFAULT_VCC;
			}
		}

		/// <summary>
		/// Three layouts are read: a PhysicalConfig element with a CCompleteConfig inside, a
		/// PhysicalConfig element around a bare CConfig (version 1.0 or no Version attribute), or,
		/// when no PhysicalConfig is found, a CConfig deserialized from the reader's current
		/// position.
		/// </summary>
		public static CConfig CreateConfigFromXml(XmlReader reader)
		{
			if (reader == null)
			{
				throw new CMPException(EErrorCode.Argument, "CConfig", "CreateConfigFromXml", null, "reader is null");
			}
			if (reader.ReadToFollowing(CConfig.PHYSICAL_CONFIG_NODE))
			{
				// A missing Version attribute counts as 1.0; any other value, such as 2.0 or 3.0,
				// takes the wrapper path.
				string version = CConfig.VERSION_V1;
				if (reader.MoveToAttribute(CConfig.VERSION_ATTRIBUTE))
				{
					version = reader.Value;
				}
                
                if (version != CConfig.VERSION_V1)
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(CCompleteConfig));
                    reader.ReadToFollowing("CCompleteConfig");
                    CCompleteConfig completeConfig = (serializer.Deserialize(reader)) as CCompleteConfig;
                    if (completeConfig != null)
                    {
                        return completeConfig.Config;
                    }
                    // A wrapper that does not deserialize to CCompleteConfig yields null rather
                    // than an exception.
                    return null;
                }
                else
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(CConfig));
                    reader.ReadToFollowing("CConfig");
                    return (serializer.Deserialize(reader)) as CConfig;
                }
			}
			else
			{
				XmlSerializer serializer = new XmlSerializer(typeof(CConfig));
				return (serializer.Deserialize(reader)) as CConfig;
			}
		}

		/// <summary>
		/// Any exception, from opening the file or from parsing, results in null; the stream is
		/// disposed by the using block and the reader closed in finally.
		/// </summary>
		public static CConfig CreateConfigFromXml(string filename)
		{
			XmlReader reader = null;
			try
			{
				using (FileStream fs = Alphaleonis.Win32.Filesystem.File.Open(filename, FileMode.Open))
				{
					reader = XmlReader.Create(fs);
					return CConfig.CreateConfigFromXml(reader);
				}
			}
			catch (Exception e)
			{
				e.ToString();
				return null;
			}
			finally
			{
				if (reader != null){
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Updates only values and units of interfaces and parameters present both here and in the
		/// read configuration; nothing is added or removed and active protocols are not copied. An
		/// empty collection returns without reading.
		/// </summary>
		public void LoadXmlConfig(XmlReader reader)
		{
			if (m_configInterfaceCollection == null)
			{
				throw new CMPException(EErrorCode.UnknownParameter, "CConfig", "LoadXmlConfig", null, "this.m_physParamCollection is null");
			}
			else if (m_configInterfaceCollection.Count == 0)
			{
				return;
			}
			CConfig newConfig = CConfig.CreateConfigFromXml(reader);
			List<EPhysicalParameter> alreadyUpdated = new List<EPhysicalParameter>();
			// A null result from the reader, for instance a wrapper of the wrong type, leaves this
			// configuration unchanged.
			if (newConfig != null)
			{
				CConfigInterface srcParam;
				CPhysicalProperty dstParam;
				foreach (CConfigInterface param in m_configInterfaceCollection)
				{
					// Cleared per interface because it holds only parameter types, which repeat
					// across interfaces.
					alreadyUpdated.Clear();
					if (newConfig.ConfigInterfaceCollection.Contains(param.EnumType))
					{
						srcParam = newConfig.ConfigInterfaceCollection[param.EnumType];
						// Runs before the copy so that a PullUpVoltage it sets is listed in
						// alreadyUpdated and not overwritten by the source's value.
						UpdatePullUpVoltageMode(param, srcParam, alreadyUpdated);
						foreach(CPhysicalProperty basicOperationParam in param.ElecParamCollection)
						{
							if (srcParam.ElecParamCollection.Contains(basicOperationParam.EnumType) && !alreadyUpdated.Contains(basicOperationParam.EnumType))
							{
								dstParam = srcParam.ElecParamCollection[basicOperationParam.EnumType];
								basicOperationParam.Value = dstParam.Value;
								basicOperationParam.ActiveUnit = dstParam.ActiveUnit;
							}
						}
					}
				}
			}	
		}
        /// <summary>
        /// When the source interface has PullUpVoltageMode equal to 1 and the target lacks that
        /// mode but has PullUpVoltage, the target's PullUpVoltage becomes 100 PercentOfVcc; returns
        /// whether that happened, and false for any null input.
        /// </summary>
        private bool UpdatePullUpVoltageMode(CConfigInterface targetParam, CConfigInterface sourceParam, List<EPhysicalParameter> alreadyUpdated)
        {
            int pullUpPecentage = 100;
            if (sourceParam == null || sourceParam.ElecParamCollection == null || targetParam == null || targetParam.ElecParamCollection == null)
            {
                return false;
            }
            EPhysicalParameter measModePullUpElement = EPhysicalParameter.PullUpVoltageMode;
            EPhysicalParameter measModePullUp = EPhysicalParameter.PullUpVoltage;
            bool result = false;
            if (sourceParam.ElecParamCollection.Contains(measModePullUpElement) && sourceParam.ElecParamCollection[measModePullUpElement].Value == 1 && !targetParam.ElecParamCollection.Contains(measModePullUpElement) && targetParam.ElecParamCollection.Contains(measModePullUp))
            {
                CPhysicalProperty prop = targetParam.ElecParamCollection[measModePullUp];
                prop.ActiveUnit = EVoltageUnit.PercentOfVcc.ToString();
                prop.Value = pullUpPecentage;
                result = true;
                alreadyUpdated.Add(prop.EnumType);
            }
            else
            {
                result = false;
            }
            return result;
        }
	
		/// <summary>
		/// Writes a PhysicalConfig element with Version 3.0 around a serialized CCompleteConfig,
		/// the layout the versioned branch of CreateConfigFromXml reads back; the writer stays open
		/// for the caller.
		/// </summary>
		public void SaveModel(XmlWriter writer)
		{
			if (writer == null)
			{
				throw new CMPException(EErrorCode.Argument, "CConfig", "SaveModel", null, "writer is null");
			}
			writer.WriteStartElement(CConfig.PHYSICAL_CONFIG_NODE);
			writer.WriteAttributeString(CConfig.VERSION_ATTRIBUTE, CConfig.CURRENT_VERSION);
			XmlSerializer serializer = new XmlSerializer(typeof(CCompleteConfig));
			serializer.Serialize(writer, new CCompleteConfig { Config = this });
			writer.WriteFullEndElement();
		}
		#endregion

	}
#pragma warning restore 1591

}
