/*
 * Holds a fixed catalog of spy events, each pairing a label and description with an event code, a
 * level and the card contacts it concerns, and answers lookups over that catalog. Both
 * GetListeSpyEvents overloads pick events for one contact, and one of them also restricts the
 * result to a single level. The GetSpyEvent overloads return the first entry matching a label or
 * an event code. Results are the catalog's own CSpyEvents instances, and their setters are public,
 * so changing a returned item changes what every later lookup sees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALDETIA.SmartCard;

namespace DALDETIA.CyriRia.Enumeration
{
    /// <summary>
    /// Classe contenant les spy events
    /// </summary>
    public static class CSpyEventList
    {
        /// <summary>
        /// These constants can be passed to GetSpyEvent(string). The C6 voltage, C4 and S1 labels
        /// match catalog entries exactly, but no entry carries the D1, D2 or "Logical signal D1"
        /// labels, so looking those up returns null.
        /// </summary>
        public const string LabelC6S1_SWP = "Change voltage state C6";
        public const string DescC6S1_SWP = "Change of state on contact C6 (voltage)";
        public const string LabelC4_SWP = "Change state C4";
        public const string DescC4_SWP = "Change of state on contact C4";
        public const string LabelLogS1_SWP = "Logical signal S1";
        public const string LabelEN_S1_D1 = "D1";
        public const string LabelEN_S1_D2 = "D2";
        public const string LabelLogS1_DWP = "Logical signal D1";

        /// <summary>
        /// Recuperation de la liste des Spy Events pour un niveau 
        /// </summary>
        /// <param name="l_pin"></param>
        /// <returns>Liste des spy events</returns>
        public static List<CSpyEvents> GetListeSpyEvents(EPin l_pin, ESpyLevel l_spyLevel)
        {
            List<CSpyEvents> l_spyEvents = new List<CSpyEvents>();
            bool l_matchpin;

            foreach (CSpyEvents item in ListeSpyEvents)
            {
                l_matchpin = false;
                // on teste le pin si besoin
                if (item.Pin != null)
                {
                    foreach (EPin pin in item.Pin)
                    {
                        if (l_pin == pin)
                        {
                            l_matchpin = true;
                        }
                    }
                }
                // on ajoute les evenements qui matchent. 
                // On ajoute aussi les evenements généraux si on ne teste pas le pin.
                if (l_matchpin || item.SpecifiedPin == false)
                {
                    //Niveau de l'event
                    if (item.SpyLevel == l_spyLevel)
                    {
                        l_spyEvents.Add(item);
                    }
                }
            }
            return l_spyEvents;
        }

        /// <summary>
        /// Recuperation de la liste des Spy Events pour un pin 
        /// </summary>
        /// <param name="l_pin"></param>
        /// <returns>Liste des spy events</returns>
        public static List<CSpyEvents> GetListeSpyEvents(EPin l_pin)
        {
            List<CSpyEvents> l_spyEvents = new List<CSpyEvents>();
            bool l_matchpin;

            foreach (CSpyEvents item in ListeSpyEvents)
            {
                l_matchpin = false;
                // on teste le pin si besoin
                if (item.Pin != null)
                {
                    foreach (EPin pin in item.Pin)
                    {
                        if (l_pin == pin)
                        {
                            l_matchpin = true;
                        }
                    }
                }
                // on ajoute les evenements qui matchent. 
                // On ajoute aussi les evenements généraux si on ne teste pas le pin.
                if (l_matchpin || item.SpecifiedPin == false)
                {
                    l_spyEvents.Add(item);
                }
            }
            return l_spyEvents;
        }

        /// <summary>
        /// Méthode permettant de retourner un objet CSpyEvents en fonction d'un label
        /// </summary>
        /// <param name="label">Label recherché</param>
        /// <returns>Objet CSpyEvents matchant</returns>
        public static CSpyEvents GetSpyEvent(string label)
        {
            // The label comparison is exact and case-sensitive. Returns null when no entry
            // matches.
            return ListeSpyEvents.FirstOrDefault(l_event => l_event.Label == label);
        }

        /// <summary>
        /// Méthode permettant de retourner un objet CSpyEvents en fonction d'un événement
        /// </summary>
        /// <param name="evt">ESpyEvents recherché</param>
        /// <returns>Objet CSpyEvents matchant</returns>
        public static CSpyEvents GetSpyEvent(ESpyEvents evt)
        {
            // Returns the first entry with that event code, or null when the code is not in the
            // catalog.
            return ListeSpyEvents.FirstOrDefault(l_event => l_event.SpyEvent == evt);
        }
        
        /// <summary>
        /// Liste des type d'écoute
        /// </summary>
        private readonly static EPin[] m_C1Array = { EPin.C1 };
        private readonly static EPin[] m_C2Array = { EPin.C2 };
        private readonly static EPin[] m_C3Array = { EPin.C3 };
        private readonly static EPin[] m_C4Array = { EPin.C4 };
        private readonly static EPin[] m_C6Array = { EPin.C6 };
        private readonly static EPin[] m_C7Array = { EPin.C7 };
        private readonly static EPin[] m_C8Array = { EPin.C8 };
        /// <summary>
        /// USB, I²C and NFC-WI characters are tied to both C4 and C8, so asking for either pin
        /// selects them.
        /// </summary>
        private readonly static EPin[] m_C4C8Array = { EPin.C4, EPin.C8 };
        /// <summary>
        /// Only the SPI characters event is tied to both C6 and C7.
        /// </summary>
        private readonly static EPin[] m_C6C7Array = { EPin.C6, EPin.C7 };

        /// <summary>
        /// Must stay below the pin arrays it uses, because static fields initialize in textual
        /// order; otherwise the entries would hold null and never match a pin. Results come back in
        /// this entry order, and GetSpyEvent returns the first match, so reordering changes both.
        /// </summary>
        public static CSpyEvents[] ListeSpyEvents =
        {
            new CSpyEvents("Change auxiliary input","Change of any auxiliary input (TRIG_IN, MDR_IN, TTL_IN1, TTL_IN2, TTL_IN3)",ESpyEvents.EN_AUXIN,ESpyLevel.Always,null,false),
            new CSpyEvents("Change state C1","Change of state on contact C1 (Vcc)",ESpyEvents.EN_C1,ESpyLevel.Low,m_C1Array,true),
            new CSpyEvents("Change state C2","Change of state on contact C2 (Reset)",ESpyEvents.EN_C2,ESpyLevel.Low,m_C2Array,true),
            new CSpyEvents("Change state C3","Synchronous : Change of state on contact C3 (Strobe)",ESpyEvents.EN_C3,ESpyLevel.Low,m_C3Array,true),
            new CSpyEvents("Change state C4","Change of state on contact C4",ESpyEvents.EN_C4,ESpyLevel.Low,m_C4Array,true),
            new CSpyEvents("Change voltage state C6","Change of state on contact C6 (voltage)",ESpyEvents.EN_C6,ESpyLevel.Low,m_C6Array,true),
            new CSpyEvents("Change current state C6","Change of state on contact C6 (current - S2)",ESpyEvents.EN_C6_ICC,ESpyLevel.Low,m_C6Array,true),
            new CSpyEvents("Change state C7","Change of state on contact C7 (IO)",ESpyEvents.EN_C7,ESpyLevel.Low,m_C7Array,true),
            new CSpyEvents("Change state C8","Change of state on contact C8",ESpyEvents.EN_C8,ESpyLevel.Low,m_C8Array,true),
            new CSpyEvents("Enable ISO chars","ISO7816-3 characters",ESpyEvents.EN_CHAR_ISO,ESpyLevel.High,m_C7Array,true),
            new CSpyEvents("SWP chars","Character sent by CLF or UICC",ESpyEvents.EN_CHAR_SWP,ESpyLevel.High,m_C6Array,true),
            new CSpyEvents("Enable USB chars","USB characters",ESpyEvents.EN_CHAR_USB,ESpyLevel.High,m_C4C8Array,true),
            new CSpyEvents("Filter S1(avoid S1 glitch)","Filter S1 to avoid glitch on S1",ESpyEvents.EN_FILTER_S1,ESpyLevel.High,m_C6Array,true),
            new CSpyEvents("Logical signal S1","Logical signal S1",ESpyEvents.EN_S1,ESpyLevel.High,m_C6Array,true),
            new CSpyEvents("Logical signal S2","Logical signal S2",ESpyEvents.EN_S2,ESpyLevel.High,m_C6Array,true),
            new CSpyEvents("Change user event","Change of any user event",ESpyEvents.EN_USER,ESpyLevel.Always,null,false),
            new CSpyEvents("VCC analog value change","Change of VCC analog value",ESpyEvents.EN_VCCMEAS,ESpyLevel.Low,m_C1Array,true),
            new CSpyEvents("ICC analog value change","Change of ICC analog value",ESpyEvents.EN_ICCMEAS,ESpyLevel.Low,m_C1Array,true),
            new CSpyEvents("Enable I²C chars","I²C characters",ESpyEvents.EN_CHAR_I2C,ESpyLevel.High,m_C4C8Array,true),
            new CSpyEvents("Enable DCLB chars","DCLB characters",ESpyEvents.EN_CHAR_DCLB,ESpyLevel.High,m_C7Array,true),
            new CSpyEvents("Enable SPI chars","SPI characters",ESpyEvents.EN_CHAR_SPI,ESpyLevel.High,m_C6C7Array,true),
            new CSpyEvents("Enable NFC-WI chars","NFC-WI characters",ESpyEvents.EN_CHAR_NFCWI,ESpyLevel.High,m_C4C8Array,true),
            new CSpyEvents("Enable DWP chars","DWP characters",ESpyEvents.EN_CHAR_DWP,ESpyLevel.High,m_C6Array,true)
        };
    }

    /// <summary>
    /// Classe pour les evenements
    /// </summary>
    public class CSpyEvents
    {
        private string m_label;
        private string m_description;
        private ESpyEvents m_spyEvent;
        private ESpyLevel m_spyLevel;
        private EPin[] m_pin;
        private bool m_specifiedPin;

        /// <summary>
        /// Stores the pin array reference as given, so entries built from the same static array
        /// share it. A false l_specifiedPin marks an event that applies to any requested pin, and
        /// the catalog pairs it with a null array.
        /// </summary>
        public CSpyEvents(string l_label, string l_description, ESpyEvents l_spyEvent, Enumeration.ESpyLevel l_spyLevel, EPin[] l_pin, bool l_specifiedPin)
        {
            m_label = l_label;
            m_spyEvent = l_spyEvent;
            m_description = l_description;
            m_spyLevel = l_spyLevel;
            m_pin = l_pin;
            m_specifiedPin = l_specifiedPin;
        }

        #region Accesseurs

        public String Label
        {
            get { return m_label; }
            set { m_label = value; }
        }
        public String Description
        {
            get { return m_description; }
            set { m_description = value; }
        }
        public ESpyEvents SpyEvent
        {
            get { return m_spyEvent; }
            set { m_spyEvent = value; }
        }
        public Enumeration.ESpyLevel SpyLevel
        {
            get { return m_spyLevel; }
            set { m_spyLevel = value; }
        }
        /// <summary>
        /// Null for events not tied to a contact; the lookups treat null as matching no pin.
        /// </summary>
        public EPin[] Pin
        {
            get { return m_pin; }
            set { m_pin = value; }
        }
        public bool SpecifiedPin
        {
            get { return m_specifiedPin; }
            set { m_specifiedPin = value; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Returns the label, so string formatting of an event shows its label.
        /// </summary>
        public override string ToString()
        {
            return m_label;
        }
        #endregion
    }
}
