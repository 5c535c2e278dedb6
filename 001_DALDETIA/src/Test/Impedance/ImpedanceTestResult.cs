/*
 * Holds one impedance measurement in the device's integer units (tenths of ohms, tenths of
 * picofarads, millivolts and milliamps) and derives decimal values from them on demand.
 * GetInstanceFromDictionary builds an instance from the keyed dictionary made by
 * CImpedanceMeasurementTest.DoImpedanceMeasureTest. Each field whose key is absent is left null,
 * so the derived properties return null for it and ToString prints N/A.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DALDETIA.Test.Impedance
{
    public class ImpedanceTestResult : IImpedanceTestResult
    {
        /// <summary>
        /// Complex value
        /// </summary>
        public IComplexNumber<int> ComplexValueTenth { get; set; }

        /// <summary>
        /// Check if the result represents a positive Inductance.
        /// </summary>
        public bool IsInductance { get { return this.ComplexValueTenth != null && this.ComplexValueTenth.Imaginary >= 0; } }

        /// <summary>
        /// Value of contact
        /// </summary>
        public IComplexNumber<decimal> ComplexValue 
        { 
            // Returns a new ComplexNumber on each call, dividing both tenths by 10 as decimals: a
            // stored 1234 - 56i yields 123.4 - 5.6.
            get 
            {
                if (ComplexValueTenth == null)
                {
                    return null;
                }

                return new ComplexNumber<decimal>()
                {
                    Real = (decimal)ComplexValueTenth.Real / 10,
                    Imaginary = (decimal)ComplexValueTenth.Imaginary / 10
                };
            } 
        }

        /// <summary>
        /// Get or set Resistor in tenth of Ohms
        ///     Confusing name added in case developers want to add Resistor in Ohms and want their differences seriously identifiable.
        /// </summary>
        public int? ResistorOhmsTenth { get; set; }

        /// <summary>
        /// Get the Resistor in Ohms
        /// </summary>
        public decimal? ResistorOhms
        {
            get
            {
                // Decimal division keeps the tenth: 57 becomes 5.7, not 5.
                return ResistorOhmsTenth == null ?
                    new Nullable<decimal>() :
                    (decimal)ResistorOhmsTenth.Value / 10;
            }
        }

        public decimal? Inductance
        {
            get
            {
                // Null unless a complex value exists with a non-negative imaginary part. Otherwise
                // the imaginary part in ohms is divided by InductanceConstant, so a stored
                // imaginary 852 gives 85.2 / 85.1999927653552, about 1.0000.
                return IsInductance ?
                    ComplexValue.Imaginary / InductanceConstant :
                    new Nullable<decimal>();
            }
        }

        public int? CapacitancePicoFTenth { get; set; }

        public decimal? CapacitancePicoF
        {
            get
            {
                return CapacitancePicoFTenth == null ?
                    new Nullable<decimal>() :
                    (decimal)CapacitancePicoFTenth.Value / 10;
            }
        }

        public int? VoltageMilliV { get; set; }

        public int? CurrentIntensityMilliA { get; set; }

        /// <summary>
        /// Starts every field at zero rather than null; GetInstanceFromDictionary replaces them
        /// all, so an instance built there can hold null where a default instance holds zero.
        /// </summary>
        public ImpedanceTestResult()
        {
            ComplexValueTenth = new ComplexNumber<int>();
            ResistorOhmsTenth = 0;
            CapacitancePicoFTenth = 0;
            VoltageMilliV = 0;
            CurrentIntensityMilliA = 0;
        }

        /// <summary>
        /// An empty dictionary gives an instance whose every field is null; DoImpedanceMeasureTest
        /// returns one when the device reply is not six values.
        /// </summary>
        public static IImpedanceTestResult GetInstanceFromDictionary(Dictionary<string, int> values)
        {
            Nullable<int> resistor = null;
            Nullable<int> capacitor = null;
            Nullable<int> voltage = null;
            Nullable<int> current = null;
            ComplexNumber<int> complexValue = null;

            // The complex value is built only when both its parts are present; a single part alone
            // is dropped.
            if (values.ContainsKey(CImpedanceMeasurementTest.RealPartResultKey)
                && values.ContainsKey(CImpedanceMeasurementTest.ImaginaryPartResultKey))
            {
                complexValue = new ComplexNumber<int>()
                {
                    Real = values[CImpedanceMeasurementTest.RealPartResultKey],
                    Imaginary = values[CImpedanceMeasurementTest.ImaginaryPartResultKey]
                };
            }

            if (values.ContainsKey(CImpedanceMeasurementTest.ResistorResultKey))
            {
                resistor = values[CImpedanceMeasurementTest.ResistorResultKey];
            }
            if (values.ContainsKey(CImpedanceMeasurementTest.CapacitorPartResultKey))
            {
                capacitor = values[CImpedanceMeasurementTest.CapacitorPartResultKey];
            }
            // These literals equal the values of VoltageResultKey and CurrentResultKey, so the
            // lookups match the keys the measurement test writes.
            if (values.ContainsKey("Voltage"))
            {
                voltage = values[CImpedanceMeasurementTest.VoltageResultKey];
            }
            if (values.ContainsKey("Current"))
            {
                current = values[CImpedanceMeasurementTest.CurrentResultKey];
            }

            return new ImpedanceTestResult()
            {
                ComplexValueTenth = complexValue,
                ResistorOhmsTenth = resistor,
                CapacitancePicoFTenth = capacitor,
                VoltageMilliV = voltage,
                CurrentIntensityMilliA = current
            };
        }

        /// <summary>
        /// Compares field by field. Complex values go through ComplexNumber.Equals, which matches
        /// the real and imaginary parts. Nullable ints match when both are null or both hold the
        /// same number.
        /// </summary>
        public override bool Equals(object obj)
        {
            ImpedanceTestResult other = obj as ImpedanceTestResult;
            if (other == null)
            {
                return false;
            }

            // A missing complex value equals only another missing complex value.
            return object.Equals(ComplexValueTenth, other.ComplexValueTenth)
                && ResistorOhmsTenth.Equals(other.ResistorOhmsTenth)
                && CapacitancePicoFTenth.Equals(other.CapacitancePicoFTenth)
                && VoltageMilliV.Equals(other.VoltageMilliV)
                && CurrentIntensityMilliA.Equals(other.CurrentIntensityMilliA);
        }

        /// <summary>
        /// Writes one line per quantity, in the order resistor, capacitor, real, imaginary,
        /// voltage, current, each with its unit or N/A; the last line has no trailing newline.
        /// </summary>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();

            AppendIfNaN(result, "Resistor", "Ω", ResistorOhms);
            result.Append("\n");
            AppendIfNaN(result, "Capacitor", "pF", CapacitancePicoF);
            result.Append("\n");

            if (ComplexValue != null)
            {
                AppendIfNaN(result, "Real Part", "Ω", ComplexValue.Real);
                result.Append("\n");
                AppendIfNaN(result, "Imaginary Part", "Ω", ComplexValue.Imaginary);
                result.Append("\n");
            }
            else
            {
                result.Append("Real Part : N/A\nImaginary Part : N/A\n");
            }
            // The int? values widen implicitly to decimal?, so a null millivolt reading still
            // prints N/A.
            AppendIfNaN(result, "Voltage", "mV", VoltageMilliV);
            result.Append("\n");
            AppendIfNaN(result, "Current", "mA", CurrentIntensityMilliA);

            return result.ToString();
        }

        public const string ValueForNull = "N/A";

        /// <summary>
        /// Writes the label and colon, then either the null placeholder or the value in fixed-point
        /// format with the current culture's default decimals, followed by the unit.
        /// </summary>
        private void AppendIfNaN(StringBuilder sb, string propertyName, string unit, decimal? value, 
            string valueForNull = ValueForNull)
        {
            sb.AppendFormat("{0}: ", propertyName);
            if (value == null)
            {
                sb.Append(valueForNull);
                return;
            }

            sb.AppendFormat("{0:F} {1}", value, unit);
        }

        /// <summary>
        /// Divisor used only by Inductance.
        /// </summary>
        readonly static decimal InductanceConstant = 85.1999927653552m;
    }
}
