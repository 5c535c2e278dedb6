/*
 * Defines option objects for contactless trigger outputs and trigger modes. It also defines a
 * factory that holds fixed sets of these and of other contactless options, with lookups from
 * numeric data codes. Each option pairs a display label, an enum value and an integer data code,
 * and ToString returns the label. The factory's static fields are shared instances, and its
 * instance arrays group them into the subsets offered for each setting, so changing a shared
 * instance through its setters shows up in every list that holds it. Each lookup walks one array
 * and returns the first item whose DataCode matches, or null. UpdateClCardTypeVersion maps card
 * types equal to the code-0 "_Old" entries onto the matching sequencer instances.
 */
using System;
using System.Collections.Generic;
using DALDETIA.CyriRia.Enumeration.ContactLess.Vicinity;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
	/// <summary>
	/// A trigger-out mode option. In every factory instance the data code equals the enum's numeric
	/// value, for example TRIG_RX_ON with 6.
	/// </summary>
	public class CClTriggerConfig
	{
		#region State that can be described for trigger config

		/// <summary>
		/// GetDescription reads these texts: it puts TriggerConfigDescGeneral first and appends
		/// exactly one of the others.
		/// </summary>
		private const string TriggerConfigDescGeneral = "Configure the trigger out signal: ";
		private const string TriggerConfigDescForce = "TRIG_FORCE (1): Used to force either a logic 0 or a logic 1.";
		private const string TriggerConfigDescTxOn = "TRIG_TX_ON (2): The trigger out will be set to a logic 0 during the transmission of a frame to the card.";
		private const string TriggerConfigDescTxOut = "TRIG_TX_OUT (3): The trigger out is the representation of the signal that is used to modulate the carrier during a transmission.";
		private const string TriggerConfigDescRxOn = "TRIG_RX_ON (6): The trigger out will be set to a logic 0 during the reception of a frame coming from the card.";
		private const string TriggerConfigDescDelayAfterTx = "TRIG_DELAY_AFTER_TX (7): After the transmission of a frame, the trigger out will be set to a logic 0 then set to a logic 1 after the delay (starting at the last rising edge of the modulation coming from the PCD) you have specified in nanoseconds in the parameter Value.";
		private const string TriggerConfigDescCarrier		= "TRIG_CARRIER (8): The trigger out will be set to a logic 0 during the detection of the RF carrier signal (not available in card emulation mode)";
		private const string TriggerConfigDescSeqZ = "TRIG_CE_SEQ_Z_DETECTED (10): in card emulation mode, set to a logic 0 when a sequence Z coming from the PCD is detected";
		private const string TriggerConfigDescTypeB = "TRIG_CE_TYPE_B_DETECTED (11): in card emulation mode, set to a logic 0 when a SOF type B coming from the PCD is detected";
		private const string TriggerConfigDescTypeVicinity = "TRIG_CE_VICINITY_DETECTED (14): in card emulation mode, set to a logic 0 when a SOF type Vicinity coming from the PCD is detected";
		private const string TriggerConfigDescTypeF212 = "TRIG_CE_PCD_TYPE_F_212 (32): in card emulation mode, set to a logic 0 when a SOF FeliCa 212 kbits/s coming from the PCD is detected";
		private const string TriggerConfigDescTypeF424 = "TRIG_CE_PCD_TYPE_F_424 (34): in card emulation mode, set to a logic 0 when a SOF FeliCa 424 kbits/s coming from the PCD is detected";
		private const string TriggerConfigDescEmdGeneration = "TRIG_EMD_GENERATION (17): The trigger out will be set to a logic 0 during the generation of an EMD 'Noise' modulation.";
		private const string TriggerConfigDescTrigIn = "TRIG_IN (20): The trigger out will be set to a logic 0 during the detection of the RF carrier signal";
		private const string TriggerConfigDescRfOff = "TRIG_RF_FIELD_OFF (22): The trigger out will be set to a logic 0 when the RF Field is switched off";
		private const string TriggerConfigDescRfOn = "TRIG_RF_FIELD_ON (23): The trigger out will be set to a logic 0 when the RF Field is switched on";
		#endregion

		/// <summary>
		/// The last four names are aliases that share numeric values with earlier members. A switch
		/// case on either name of a pair matches both, and a second case label for an alias would
		/// not compile as a duplicate case value.
		/// </summary>
		public enum EClTriggerConfig
		{
			TRIG_FORCE = 1,
			TRIG_TX_ON = 2,
			TRIG_TX_OUT = 3,
			TRIG_RX_ON = 6,
			TRIG_DELAY_AFTER_TX = 7,
			TRIG_CARRIER = 8,
			TRIG_CE_SEQZ = 10,
			TRIG_CE_TYPEB_DETECTED = 11,
			TRIG_CE_FELICA_212_DETECTED = 12,
			TRIG_CE_FELICA_424_DETECTED = 13,
			TRIG_CE_VICINITY_DETECTED = 14,
			TRIG_EMD_GENERATION = 17,
			TRIG_IN = 20,
			TRIG_RF_FIELD_OFF = 22,
			TRIG_RF_FIELD_ON = 23,
			TRIG_CE_SEQ_Z_DETECTED = TRIG_CE_SEQZ,
			TRIG_CE_TYPE_B_DETECTED = TRIG_CE_TYPEB_DETECTED,
			TRIG_CE_PCD_TYPE_F_212 = TRIG_CE_FELICA_212_DETECTED,
			TRIG_CE_PCD_TYPE_F_424 = TRIG_CE_FELICA_424_DETECTED
		}

		/// <summary>
		/// The parameterless constructor leaves Label null, DataCode 0 and TriggerConfig 0. Value 0
		/// is no named mode, so GetDescription on such an instance throws until TriggerConfig is
		/// set.
		/// </summary>
		public CClTriggerConfig()
		{
		}

		/// <summary>
		/// This constructor is internal, so only code in this assembly, such as the factory's
		/// static fields, creates labelled instances this way.
		/// </summary>
		internal CClTriggerConfig(string l_label, EClTriggerConfig l_triggerConfig, int l_dataCode)
		{
			m_label = l_label;
			m_triggerConfig = l_triggerConfig;
			m_dataCode = l_dataCode;
		}

		/// <summary>
		/// The numeric code that the factory's lookups match against.
		/// </summary>
		private int m_dataCode;

		private string m_label;

		private EClTriggerConfig m_triggerConfig;

		public string Label
		{
			get
			{
				return m_label;
			}
			set
			{
				m_label = value;
			}
		}

		public EClTriggerConfig TriggerConfig
		{
			get
			{
				return m_triggerConfig;
			}
			set
			{
				m_triggerConfig = value;
			}
		}

		public int DataCode
		{
			get
			{
				return m_dataCode;
			}
			set
			{
				m_dataCode = value;
			}
		}

		public override string ToString()
		{
			return m_label;
		}
	

		/// <summary>
		/// Value equality needs data code, mode and label to all match. The label comparison is
		/// ordinal and case-sensitive, so labels "TRIG_RX_ON" and "trig_rx_on" with the same code
		/// and mode are not equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			CClTriggerConfig item = obj as CClTriggerConfig;
			// Casting to object makes this a reference null check, independent of any == overload.
			if ((object)item == null)
			{
				return false;
			}

			return (item.DataCode == m_dataCode && item.TriggerConfig == m_triggerConfig && item.Label == m_label);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		
		/// <summary>
		/// Get description of the trigger config.
		/// </summary>
		public static string GetDescription(EClTriggerConfig triggerConfig)
		{
			var description = TriggerConfigDescGeneral;
			// For example, TRIG_RX_ON (6) yields the general prefix followed by the RxOn text. An
			// alias such as TRIG_CE_TYPE_B_DETECTED has value 11 and lands in the
			// TRIG_CE_TYPEB_DETECTED case.
			switch (triggerConfig)
			{
				case EClTriggerConfig.TRIG_FORCE:
					description += TriggerConfigDescForce;
					break;

				case EClTriggerConfig.TRIG_TX_ON:
					description += TriggerConfigDescTxOn;
					break;

				case EClTriggerConfig.TRIG_TX_OUT:
					description += TriggerConfigDescTxOut;
					break;

				case EClTriggerConfig.TRIG_RX_ON:
					description += TriggerConfigDescRxOn;
					break;

				case EClTriggerConfig.TRIG_DELAY_AFTER_TX:
					description += TriggerConfigDescDelayAfterTx;
					break;

				case EClTriggerConfig.TRIG_CARRIER:
					description += TriggerConfigDescCarrier;
					break;

				case EClTriggerConfig.TRIG_IN:
					description += TriggerConfigDescTrigIn;
					break;

				case EClTriggerConfig.TRIG_EMD_GENERATION:
					description += TriggerConfigDescEmdGeneration;
					break;

				case EClTriggerConfig.TRIG_CE_SEQZ:
					description += TriggerConfigDescSeqZ;
					break;

				case EClTriggerConfig.TRIG_CE_TYPEB_DETECTED:
					description += TriggerConfigDescTypeB;
					break;

				case EClTriggerConfig.TRIG_CE_FELICA_212_DETECTED:
					description += TriggerConfigDescTypeF212;
					break;

				case EClTriggerConfig.TRIG_CE_FELICA_424_DETECTED:
					description += TriggerConfigDescTypeF424;
					break;

				case EClTriggerConfig.TRIG_CE_VICINITY_DETECTED:
					description += TriggerConfigDescTypeVicinity;
					break;

				case EClTriggerConfig.TRIG_RF_FIELD_OFF:
					description += TriggerConfigDescRfOff;
					break;

				case EClTriggerConfig.TRIG_RF_FIELD_ON:
					description += TriggerConfigDescRfOn;
					break;

				// Any unlisted value, such as 0 from a default instance or a cast like
				// (EClTriggerConfig)5, raises ArgumentOutOfRangeException rather than returning
				// the prefix alone.
				default:
					throw new ArgumentOutOfRangeException();
			}

			return description;
		}

		/// <summary>
		/// Get description of the CClTriggerConfig instance.
		/// </summary>
		public string GetDescription()
		{
			// Reads the property at call time, so a later change to TriggerConfig changes the
			// text. The label plays no part.
			return GetDescription(this.TriggerConfig);
		}
	}

	/// <summary>
	/// Identifies a trigger output by number. The factory instances use data codes 1 to 3, equal to
	/// their enum values.
	/// </summary>
	public class CClTriggerOutId
	{
		public enum EClTriggerOutNumber
		{
			TRIGGER_1 = 1,
			TRIGGER_2 = 2,
			TRIGGER_3 = 3
		}

		private EClTriggerOutNumber m_TriggerOutNumber;

		private int m_dataCode;

		private string m_label;

		/// <summary>
		/// The parameterless constructor leaves TriggerOutNumber at 0, which is no named output,
		/// and leaves Label null.
		/// </summary>
		public CClTriggerOutId()
		{
		}

		internal CClTriggerOutId(string l_label, EClTriggerOutNumber l_TriggerOutNumber, int l_dataCode)
		{
			m_label = l_label;
			m_TriggerOutNumber = l_TriggerOutNumber;
			m_dataCode = l_dataCode;
		}

		public string Label
		{
			get
			{
				return m_label;
			}
			set
			{
				m_label = value;
			}
		}

		public EClTriggerOutNumber TriggerOutNumber
		{
			get
			{
				return m_TriggerOutNumber;
			}
			set
			{
				m_TriggerOutNumber = value;
			}
		}

		public int DataCode
		{
			get
			{
				return m_dataCode;
			}
			set
			{
				m_dataCode = value;
			}
		}

		public override string ToString()
		{
			return m_label;
		}
	

		/// <summary>
		/// Equality follows the same rule as CClTriggerConfig: code, output number and ordinal
		/// label must all match.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			CClTriggerOutId item = obj as CClTriggerOutId;
			if ((object)item == null)
			{
				return false;
			}

			return (item.DataCode == m_dataCode && item.TriggerOutNumber == m_TriggerOutNumber && item.Label == m_label);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	/// <summary>
	/// The static fields are created once when the class is initialised. Every factory instance
	/// builds its own arrays, but the card-type, trigger and timeout arrays reference those shared
	/// static objects. The static fields are public and writable, so reassigning one changes what
	/// GetListClCardType and later-built arrays hold, but not arrays already built.
	/// </summary>
	public class CContactLessEFactory
	{
		#region Contactless Enums

		/// <summary>
		/// The general card types use data codes 0, 1, 2, 3, 4 and 6. None uses 5, so
		/// GetClCardType(5) returns null.
		/// </summary>
		public static CClCardType TYPE_A = new CClCardType("ISO14443 Type A", EClCardType.TYPE_A, 0);

		public static CClCardType TYPE_B = new CClCardType("ISO14443 Type B", EClCardType.TYPE_B, 1);

		public static CClCardType TYPE_Felica = new CClCardType("FeliCa", EClCardType.TYPE_FELICA, 2);

		public static CClCardType TYPE_Mifare = new CClCardType("MIFARE", EClCardType.TYPE_MIFARE, 3);

		public static CClCardType TYPE_Vicinity = new CClCardType("ISO15693", EClCardType.TYPE_VICINITY, 4);

		public static CClCardType TYPE_NFC_Tag1 = new CClCardType("NFC Tag Type 1", EClCardType.TYPE_NFC_Tag1, 6);

		/// <summary>
		/// The sequencer set reuses the labels and enum values with its own codes: 1, 2, 5, 8, 7
		/// and 4.
		/// </summary>
		public static CClCardType TYPE_A_SEQUENCER = new CClCardType("ISO14443 Type A", EClCardType.TYPE_A, 1);

		public static CClCardType TYPE_B_SEQUENCER = new CClCardType("ISO14443 Type B", EClCardType.TYPE_B, 2);

		public static CClCardType TYPE_Felica_SEQUENCER = new CClCardType("FeliCa", EClCardType.TYPE_FELICA, 5);

		public static CClCardType TYPE_Felica_212_SEQUENCER = new CClCardType("FeliCa 212", EClCardType.TYPE_FELICA_212, 8);

		public static CClCardType TYPE_Felica_424_SEQUENCER = new CClCardType("FeliCa 424", EClCardType.TYPE_FELICA_424, 7);

		public static CClCardType TYPE_Vicinity_SEQUENCER = new CClCardType("ISO15693", EClCardType.TYPE_VICINITY, 4);

		/// <summary>
		/// Every "_Old" entry has code 0. UpdateClCardTypeVersion compares its argument against
		/// these to pick the current sequencer instance.
		/// </summary>
		public static CClCardType TYPE_A_SEQUENCER_Old = new CClCardType("ISO14443 Type A", EClCardType.TYPE_A, 0);

		public static CClCardType TYPE_B_SEQUENCER_Old = new CClCardType("ISO14443 Type B", EClCardType.TYPE_B, 0);

		public static CClCardType TYPE_Felica_SEQUENCER_Old = new CClCardType("FeliCa", EClCardType.TYPE_FELICA, 0);

		public static CClCardType TYPE_Vicinity_SEQUENCER_Old = new CClCardType("ISO15693", EClCardType.TYPE_VICINITY, 0);

		public static CClTriggerOutId TRIGGER_OUT_1 = new CClTriggerOutId("Trigger out 1", CClTriggerOutId.EClTriggerOutNumber.TRIGGER_1, 1);

		public static CClTriggerOutId TRIGGER_OUT_2 = new CClTriggerOutId("Trigger out 2", CClTriggerOutId.EClTriggerOutNumber.TRIGGER_2, 2);

		public static CClTriggerOutId TRIGGER_OUT_3 = new CClTriggerOutId("Trigger out 3", CClTriggerOutId.EClTriggerOutNumber.TRIGGER_3, 3);

		/// <summary>
		/// Each trigger config's data code equals its enum value.
		/// </summary>
		public static CClTriggerConfig TRIG_FORCE = new CClTriggerConfig("TRIG_FORCE", CClTriggerConfig.EClTriggerConfig.TRIG_FORCE, 1);

		public static CClTriggerConfig TRIG_TX_ON = new CClTriggerConfig("TRIG_TX_ON", CClTriggerConfig.EClTriggerConfig.TRIG_TX_ON, 2);

		public static CClTriggerConfig TRIG_TX_OUT = new CClTriggerConfig("TRIG_TX_OUT", CClTriggerConfig.EClTriggerConfig.TRIG_TX_OUT, 3);

		public static CClTriggerConfig TRIG_RX_ON = new CClTriggerConfig("TRIG_RX_ON", CClTriggerConfig.EClTriggerConfig.TRIG_RX_ON, 6);

		public static CClTriggerConfig TRIG_DELAY_AFTER_TX = new CClTriggerConfig("TRIG_DELAY_AFTER_TX", CClTriggerConfig.EClTriggerConfig.TRIG_DELAY_AFTER_TX, 7);

		public static CClTriggerConfig TRIG_CARRIER = new CClTriggerConfig("TRIG_CARRIER", CClTriggerConfig.EClTriggerConfig.TRIG_CARRIER, 8);

		public static CClTriggerConfig TRIG_RF_FIELD_OFF = new CClTriggerConfig("TRIG_RF_FIELD_OFF ", CClTriggerConfig.EClTriggerConfig.TRIG_RF_FIELD_OFF, 22);

		public static CClTriggerConfig TRIG_RF_FIELD_ON = new CClTriggerConfig("TRIG_RF_FIELD_ON", CClTriggerConfig.EClTriggerConfig.TRIG_RF_FIELD_ON, 23);

		public static CClTriggerConfig TRIG_CE_SEQ_Z_DETECTED = new CClTriggerConfig("TRIG_CE_SEQ_Z_DETECTED ", CClTriggerConfig.EClTriggerConfig.TRIG_CE_SEQZ, 10);

		public static CClTriggerConfig TRIG_CE_TYPEB_DETECTED = new CClTriggerConfig("TRIG_CE_TYPEB_DETECTED", CClTriggerConfig.EClTriggerConfig.TRIG_CE_TYPEB_DETECTED, 11);

		public static CClTriggerConfig TRIG_CE_FELICA_212_DETECTED = new CClTriggerConfig("TRIG_CE_FELICA_212_DETECTED", CClTriggerConfig.EClTriggerConfig.TRIG_CE_FELICA_212_DETECTED, 12);

		public static CClTriggerConfig TRIG_CE_FELICA_424_DETECTED = new CClTriggerConfig("TRIG_CE_FELICA_424_DETECTED", CClTriggerConfig.EClTriggerConfig.TRIG_CE_FELICA_424_DETECTED, 13);

		public static CClTriggerConfig TRIG_CE_VICINITY_DETECTED = new CClTriggerConfig("TRIG_CE_VICINITY_DETECTED", CClTriggerConfig.EClTriggerConfig.TRIG_CE_VICINITY_DETECTED, 14);

		/// <summary>
		/// The codes run from 1 to 14 and the label holds the time. From code 2 onward each label
		/// is about double the previous one: 1.208, 2.416, 4.833 ms and so on.
		/// </summary>
		public static CClMifareTimeout MIFARE_TIMEOUT_1 = new CClMifareTimeout("0.0604 ms", EClMifareTimeout.TIMEOUT_1, 1);

		public static CClMifareTimeout MIFARE_TIMEOUT_2 = new CClMifareTimeout("1.208 ms", EClMifareTimeout.TIMEOUT_2, 2);

		public static CClMifareTimeout MIFARE_TIMEOUT_3 = new CClMifareTimeout("2.416 ms", EClMifareTimeout.TIMEOUT_3, 3);

		public static CClMifareTimeout MIFARE_TIMEOUT_4 = new CClMifareTimeout("4.833 ms", EClMifareTimeout.TIMEOUT_4, 4);

		public static CClMifareTimeout MIFARE_TIMEOUT_5 = new CClMifareTimeout("9.66 ms", EClMifareTimeout.TIMEOUT_5, 5);

		public static CClMifareTimeout MIFARE_TIMEOUT_6 = new CClMifareTimeout("19.33 ms", EClMifareTimeout.TIMEOUT_6, 6);

		public static CClMifareTimeout MIFARE_TIMEOUT_7 = new CClMifareTimeout("38.66 ms", EClMifareTimeout.TIMEOUT_7, 7);

		public static CClMifareTimeout MIFARE_TIMEOUT_8 = new CClMifareTimeout("77.32 ms", EClMifareTimeout.TIMEOUT_8, 8);

		public static CClMifareTimeout MIFARE_TIMEOUT_9 = new CClMifareTimeout("154.6 ms", EClMifareTimeout.TIMEOUT_9, 9);

		public static CClMifareTimeout MIFARE_TIMEOUT_10 = new CClMifareTimeout("309.3 ms", EClMifareTimeout.TIMEOUT_10, 10);

		public static CClMifareTimeout MIFARE_TIMEOUT_11 = new CClMifareTimeout("618.6 ms", EClMifareTimeout.TIMEOUT_11, 11);

		public static CClMifareTimeout MIFARE_TIMEOUT_12 = new CClMifareTimeout("1237 ms", EClMifareTimeout.TIMEOUT_12, 12);

		public static CClMifareTimeout MIFARE_TIMEOUT_13 = new CClMifareTimeout("2474 ms", EClMifareTimeout.TIMEOUT_13, 13);

		public static CClMifareTimeout MIFARE_TIMEOUT_14 = new CClMifareTimeout("4940 ms", EClMifareTimeout.TIMEOUT_14, 14);

		/// <summary>
		/// The set searched by GetClCardType. ListClCardTypeTCL1 below is a subset holding the same
		/// instances.
		/// </summary>
		public CClCardType[] ListClCardType = new CClCardType[6]
		{
			TYPE_A, TYPE_B, TYPE_Felica, TYPE_Mifare, TYPE_Vicinity, TYPE_NFC_Tag1
		};


		public CClCardType[] ListClCardTypeTCL1 = new CClCardType[4]
		{
			TYPE_A, TYPE_B, TYPE_Felica, TYPE_Mifare
		};

		/// <summary>
		/// Lists 424 before 212 (codes 7 then 8). The lookup goes by code, so this order only
		/// affects callers that enumerate the array.
		/// </summary>
		public CClCardType[] ListClCardTypeReaderSequencer = new CClCardType[6]
		{
			TYPE_A_SEQUENCER, TYPE_B_SEQUENCER, TYPE_Felica_SEQUENCER, TYPE_Felica_424_SEQUENCER, TYPE_Felica_212_SEQUENCER, TYPE_Vicinity_SEQUENCER
		};
		/// <summary>
		/// Both trigger-out lists hold the same shared instances, so an output taken from either
		/// one compares and behaves alike.
		/// </summary>
		public CClTriggerOutId[] ListTriggerOut123 = new CClTriggerOutId[3]
		{
			TRIGGER_OUT_1, TRIGGER_OUT_2, TRIGGER_OUT_3
		};
		public CClTriggerOutId[] ListTriggerOut12 = new CClTriggerOutId[2]
		{
			TRIGGER_OUT_1, TRIGGER_OUT_2
		};

		/// <summary>
		/// Using this field triggers a compiler warning that names the replacement. The arrays
		/// still hold the shared static instances.
		/// </summary>
		[Obsolete("Use CouplerContactless.ContactlessTriggersFeatureSupported")]
		public CClTriggerConfig[] ListTriggerConfigTCL2 = new CClTriggerConfig[5]
		{
			TRIG_FORCE, TRIG_TX_ON, TRIG_TX_OUT, TRIG_RX_ON, TRIG_DELAY_AFTER_TX
		};
		[Obsolete("Use CouplerContactless.ContactlessTriggersFeatureSupported")]
		public CClTriggerConfig[] ListTriggerConfigSCL1 = new CClTriggerConfig[4]
		{
			TRIG_FORCE, TRIG_TX_ON, TRIG_TX_OUT, TRIG_RX_ON
		};
		[Obsolete("Use CouplerContactless.ContactlessTriggersFeatureSupported")]
		public CClTriggerConfig[] ListTriggerConfigACL1 = new CClTriggerConfig[1]
		{
			TRIG_FORCE
		};
		/// <summary>
		/// The array is empty, so GetClImpedanceTestMode returns null for every code unless this
		/// field is replaced.
		/// </summary>
		public CClImpedanceTestMode[] ListEClImpedanceTestMode = new CClImpedanceTestMode[0];
		/// <summary>
		/// This array and the ones after it, up to the units, create fresh objects for each factory
		/// instance. Items from two factories are equal by value but are not the same reference.
		/// </summary>
		public CClPiccResponseTimeAction[] ListEClResponseTimeAction = new CClPiccResponseTimeAction[4]
		{
			new CClPiccResponseTimeAction("Disable", EClPiccResponseTimeAction.PR_DISABLE, 0), new CClPiccResponseTimeAction("Enable", EClPiccResponseTimeAction.PR_ENABLE, 1), new CClPiccResponseTimeAction("Get", EClPiccResponseTimeAction.PR_GET, 2), new CClPiccResponseTimeAction("Get TR1", EClPiccResponseTimeAction.PR_GET_TR1, 3)
		};
		/// <summary>
		/// The data codes 0 to 12 equal the array positions, but GetClspyEvent still scans by code
		/// rather than indexing.
		/// </summary>
		public CClSpyEvent[] ListEClSpyEvents = new CClSpyEvent[13]
		{
			new CClSpyEvent("All except 8", EClSpyEvent.MASK_ALL_EXCEPT_8_SUB, 0), new CClSpyEvent("All events", EClSpyEvent.MASK_ALL_MOD_EVENTS, 1), new CClSpyEvent("Data rate cahnge", EClSpyEvent.MASK_CHANGE_DATA_RATE, 2), new CClSpyEvent("Fs detect", EClSpyEvent.MASK_FC_DETECT, 3), new CClSpyEvent("Fs detect", EClSpyEvent.MASK_FS_DETECT, 4), new CClSpyEvent("Phase change", EClSpyEvent.MASK_PHASE_CHANGE, 5), new CClSpyEvent("Seq Type A", EClSpyEvent.MASK_SEQ_TYPE_A, 6), new CClSpyEvent("Trigger", EClSpyEvent.MASK_SOFT_TRIGGER, 7), new CClSpyEvent("char", EClSpyEvent.MASK_START_AB_CHAR_AB, 8), new CClSpyEvent("Start bit", EClSpyEvent.MASK_START_BIT_CHAR, 9), new CClSpyEvent("start", EClSpyEvent.MASK_START_F_CHAR_F, 10), new CClSpyEvent("Trigger in", EClSpyEvent.MASK_TRIGGER_IN, 11), new CClSpyEvent("User event", EClSpyEvent.MASK_USER_EVENTS, 12)
		};
		public CClVccCodingMode[] ListEClVicinityCodingMode = new CClVccCodingMode[2]
		{
			new CClVccCodingMode("One out of 4", EClVccCodingMode.OneOutOf4, 0), new CClVccCodingMode("One out of 256", EClVccCodingMode.OneOutOf256, 1)
		};
		public CClDataRateTx[] ListEClNfcDataRateTx = new CClDataRateTx[3]
		{
			new CClDataRateTx("106", EClDataRateTx.TX_106KB, 0), new CClDataRateTx("212", EClDataRateTx.TX_212KB, 1), new CClDataRateTx("424", EClDataRateTx.TX_424KB, 2)
		};
		/// <summary>
		/// Each unit keeps its code in every list: ns 4, µs 3, ms 2, carrier periods 6. So
		/// GetClSeqUnitusToms(4) returns null, because ns is not in that list.
		/// </summary>
		public CClUnit[] ListEClSeqUnit = new CClUnit[3]
		{
			new CClUnit("ns", EClUnit.ns, 4), new CClUnit("µs", EClUnit.us, 3), new CClUnit("ms", EClUnit.ms, 2)
		};
		public CClUnit[] ListEClSeqUnitusToms = new CClUnit[2]
		{
			new CClUnit("µs", EClUnit.us, 3), new CClUnit("ms", EClUnit.ms, 2)
		};
		public CClUnit[] ListEClUnitusToclk = new CClUnit[2]
		{
			new CClUnit("µs", EClUnit.us, 3), new CClUnit("carrier periods", EClUnit.carrier, 6)
		};
		public CClMifareTimeout[] ListClMifareTimeouts = new CClMifareTimeout[14]
		{
			MIFARE_TIMEOUT_1, MIFARE_TIMEOUT_2, MIFARE_TIMEOUT_3, MIFARE_TIMEOUT_4, MIFARE_TIMEOUT_5, MIFARE_TIMEOUT_6, MIFARE_TIMEOUT_7, MIFARE_TIMEOUT_8, MIFARE_TIMEOUT_9, MIFARE_TIMEOUT_10,
			MIFARE_TIMEOUT_11, MIFARE_TIMEOUT_12, MIFARE_TIMEOUT_13, MIFARE_TIMEOUT_14
		};

		#endregion


		/// <summary>
		/// Maps each enum value to the shared general instance, in argument order. Duplicates are
		/// kept, values with no case (such as TYPE_NFC_Tag1 or TYPE_FELICA_212) are skipped
		/// silently, and a call with no arguments returns an empty array. For example, (TYPE_B,
		/// TYPE_A, TYPE_B) gives [TYPE_B, TYPE_A, TYPE_B].
		/// </summary>
		public static CClCardType[] GetListClCardType(params EClCardType[] typesList)
		{
			var listTypes = new List<CClCardType>();
			foreach (var type in typesList)
			{
				switch (type)
				{
					case EClCardType.TYPE_A:
						listTypes.Add(TYPE_A);
						break;

					case EClCardType.TYPE_B:
						listTypes.Add(TYPE_B);
						break;

					case EClCardType.TYPE_FELICA:
						listTypes.Add(TYPE_Felica);
						break;

					case EClCardType.TYPE_MIFARE:
						listTypes.Add(TYPE_Mifare);
						break;

					case EClCardType.TYPE_VICINITY:
						listTypes.Add(TYPE_Vicinity);
						break;
				}
			}

			return listTypes.ToArray();
		}

		/// <summary>
		/// Linear scan that returns the first match. Callers must handle null for unlisted codes.
		/// </summary>
		public CClCardType GetClCardType(int l_data)
		{
			foreach (CClCardType item in ListClCardType)
			{
				if (item.DataCode == l_data)
				{
					return item;
				}
			}

			return null;
		}

		/// <summary>
		/// Code 0 returns null here, because no current sequencer type uses 0; only the "_Old"
		/// entries carry it.
		/// </summary>
		public CClCardType GetClCardTypeReaderSequencer(int l_data)
		{
			foreach (CClCardType item in ListClCardTypeReaderSequencer)
			{
				if (item.DataCode == l_data)
				{
					return item;
				}
			}

			return null;
		}

		/// <summary>
		/// Checks the argument with Equals against each code-0 "_Old" entry. For example, an
		/// argument equal to TYPE_Felica_SEQUENCER_Old returns TYPE_Felica_SEQUENCER (code 5). An
		/// argument that matches nothing is returned unchanged, and a null argument throws
		/// NullReferenceException at the first call.
		/// </summary>
		public CClCardType UpdateClCardTypeVersion(CClCardType l_cardType)
		{
			if (l_cardType.Equals(TYPE_Felica_SEQUENCER_Old))
			{
				return TYPE_Felica_SEQUENCER;
			}

			if (l_cardType.Equals(TYPE_Vicinity_SEQUENCER_Old))
			{
				return TYPE_Vicinity_SEQUENCER;
			}

			if (l_cardType.Equals(TYPE_A_SEQUENCER_Old))
			{
				return TYPE_A_SEQUENCER;
			}

			if (l_cardType.Equals(TYPE_B_SEQUENCER_Old))
			{
				return TYPE_B_SEQUENCER;
			}

			return l_cardType;
		}

		/// <summary>
		/// Finds an impedance test mode by data code, returning null if no entry matches.
		/// </summary>
		public CClImpedanceTestMode GetClImpedanceTestMode(int l_data)
		{
			foreach (CClImpedanceTestMode item in ListEClImpedanceTestMode)
			{
				if (item.DataCode == l_data)
				{
					return item;
				}
			}

			return null;
		}

		public CClPiccResponseTimeAction GetClPiccResponseTimeAction(int l_data)
		{
			foreach (CClPiccResponseTimeAction item in ListEClResponseTimeAction)
			{
				if (item.DataCode == l_data)
				{
					return item;
				}
			}

			return null;
		}

		public CClSpyEvent GetClspyEvent(int l_data)
		{
			foreach (CClSpyEvent item in ListEClSpyEvents)
			{
				if (item.DataCode == l_data)
				{
					return item;
				}
			}

			return null;
		}

		/// <summary>
		/// Codes 0 and 1 give one-out-of-4 and one-out-of-256. Any other code returns null.
		/// </summary>
		public CClVccCodingMode GetClVicinityCodingMode(int l_data)
		{
			foreach (CClVccCodingMode item in ListEClVicinityCodingMode)
			{
				if (item.DataCode == l_data)
				{
					return item;
				}
			}

			return null;
		}

		/// <summary>
		/// Codes 0, 1 and 2 map to 106, 212 and 424.
		/// </summary>
		public CClDataRateTx GetClNfcDataRateTx(int l_data)
		{
			foreach (CClDataRateTx item in ListEClNfcDataRateTx)
			{
				if (item.DataCode == l_data)
				{
					return item;
				}
			}

			return null;
		}

		public CClUnit GetClSeqUnit(int l_data)
		{
			foreach (CClUnit item in ListEClSeqUnit)
			{
				if (item.DataCode == l_data)
				{
					return item;
				}
			}

			return null;
		}

		public CClUnit GetClSeqUnitusToms(int l_data)
		{
			foreach (CClUnit item in ListEClSeqUnitusToms)
			{
				if (item.DataCode == l_data)
				{
					return item;
				}
			}

			return null;
		}

		public CClUnit GetClUnitusToclk(int l_data)
		{
			foreach (CClUnit item in ListEClUnitusToclk)
			{
				if (item.DataCode == l_data)
				{
					return item;
				}
			}

			return null;
		}

		/// <summary>
		/// The uint argument is cast to int before comparing. Codes 1 to 14 match and 0 returns
		/// null. In the default unchecked context, a value above int.MaxValue wraps to a negative
		/// number and matches nothing.
		/// </summary>
		public CClMifareTimeout GetClMifareTimeout(uint l_data)
		{
			foreach (CClMifareTimeout item in ListClMifareTimeouts)
			{
				if (item.DataCode == (int)l_data)
				{
					return item;
				}
			}

			return null;
		}
	}
}
