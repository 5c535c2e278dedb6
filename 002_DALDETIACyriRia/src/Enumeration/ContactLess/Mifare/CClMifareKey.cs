/*
 * Represents a Mifare key choice as a label, a description and an integer code. KEY_A (code 8) and
 * KEY_B (code 9) are shared public statics, and KeysList holds them in that order. Equality needs
 * all three fields to match, and the hash is the code itself.
 */
using System;

namespace DALDETIA.CyriRia.Enumeration.ContactLess.Mifare
{
    public class CClMifareKey
    {
        private string m_label;
        private string m_description;
        private int m_value;

        // Mifare Key Type
        public static CClMifareKey KEY_A = new CClMifareKey("KEY A", "KEY A", 8);
        /// <summary>
        /// These are public, settable statics, so changing a property on KEY_B changes it for every
        /// user, including the entry in KeysList.
        /// </summary>
        public static CClMifareKey KEY_B = new CClMifareKey("KEY B", "KEY B", 9);

        /// <summary>
        /// Must stay below KEY_A and KEY_B, because static fields initialise in textual order and
        /// the array would otherwise hold nulls.
        /// </summary>
        public static CClMifareKey[] KeysList = 
        {
            KEY_A,
            KEY_B
        };

        /// <summary>
        /// Default Constructor
        /// </summary>
        public CClMifareKey()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="l_label">Label</param>
        /// <param name="l_description">Description</param>
        /// <param name="l_value">Value</param>
        public CClMifareKey(string l_label, string l_description, int l_value)
        {
            this.m_label = l_label;
            this.m_description = l_description;
            this.m_value = l_value;
        }

        /// <summary>
        /// Accessor to the Label.
        /// </summary>
        public string Label
        {
            get { return this.m_label; }
            set { this.m_label = value; }
        }

        /// <summary>
        /// Accessor to the Description.
        /// </summary>
        public string Description
        {
            get { return this.m_description; }
            set { this.m_description = value; }
        }

        /// <summary>
        /// Accessor to the Value.
        /// </summary>
        public int Value
        {
            get { return this.m_value; }
            set { this.m_value = value; }
        }

        /// <summary>
        /// Display "CClMifareKey" variable.
        /// </summary>
        public override string ToString()
        {
            return this.m_label.ToString();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var p = obj as CClMifareKey;

            if (p == null)
            {
                return false;
            }

            // KEY A and KEY B differ in code (8 vs 9), so the label and description checks only
            // matter for copies that were edited through the setters.
            return p.m_value == this.m_value && (p.m_label == this.m_label && p.m_description == this.m_description);
        }

        public override int GetHashCode()
        {
            // Objects that are equal must share m_value, so using it as the hash keeps hash-based
            // collections consistent with Equals.
            return this.m_value;
        }
    }
}
