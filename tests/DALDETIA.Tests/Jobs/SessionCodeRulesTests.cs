using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Tools;
using MPModel.Tools.Enums;
using Xunit;

namespace DALDETIA.Tests.Jobs
{
    /// <summary>
    /// Rules of code written for the missing libraries that the coupler jobs rest on: driver
    /// version comparison and enum display names.
    /// </summary>
    public class SessionCodeRulesTests
    {
        /// <summary>
        /// CompareCouplerDriverVersion(required, actual): numeric parts, a missing part is 0.
        /// </summary>
        [Theory]
        [InlineData("1.10", "1.10R00", 0)]
        [InlineData("1.10", "1.10R02", 1)]
        [InlineData("1.10", "1.9", -1)]
        [InlineData("1.08", "1.10", 1)]
        [InlineData("1.11R04", "1.11R03", -1)]
        [InlineData("1.02R05", "2.00", 1)]
        [InlineData("1.01", null, -1)]
        public void DriverVersionsCompareByNumericParts(string required, string actual, int expected)
        {
            Assert.Equal(expected, Math.Sign(CVersionComparer.CompareCouplerDriverVersion(required, actual)));
        }

        [Theory]
        [InlineData(EClCardType.Iso15_3, "B")]
        [InlineData(EClCardType.TYPE_FELICA_424, "Felica 424")]
        [InlineData(EBurstSampleCount.Sample3, "128 K")]
        [InlineData(EClDataRateTx.TX_106KB, "106 kbit/s (fc/128)")]
        [InlineData(EClockDivider.DividerBy128, "DividerBy128")]
        public void EnumDisplayNameIsTheAttributeTextElseTheName(Enum value, string expected)
        {
            var converter = new EnumTypeConverter(value.GetType());

            Assert.Equal(expected, value.GetDisplayName());
            Assert.Equal(expected, converter.ConvertTo(value, typeof(string)));
            Assert.Equal(value, converter.ConvertFrom(expected));
        }

        /// <summary>
        /// A value's display name is taken from whichever of its names ToString picks, so every
        /// alias added to an enum must carry the display text of the member it stands for.
        /// </summary>
        [Fact]
        public void AliasesOfOneValueShowOneDisplayName()
        {
            var conflicts = new List<string>();
            foreach (Type type in typeof(CManager).Assembly.GetTypes().Where(t => t.IsEnum))
            {
                FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Static);
                if (!fields.Any(f => f.IsDefined(typeof(EnumDisplayNameAttribute), false)))
                {
                    continue;
                }
                foreach (IGrouping<string, FieldInfo> sameValue in fields.GroupBy(f => Convert.ToString(f.GetRawConstantValue())))
                {
                    if (sameValue.Select(f => f.GetCustomAttribute<EnumDisplayNameAttribute>()?.DisplayName ?? f.Name).Distinct().Count() > 1)
                    {
                        conflicts.Add(type.Name + ": " + string.Join(", ", sameValue.Select(f => f.Name)));
                    }
                }
            }
            Assert.Empty(conflicts);
        }
    }
}
