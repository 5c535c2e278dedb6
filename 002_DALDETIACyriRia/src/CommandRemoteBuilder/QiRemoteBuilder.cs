/*
 * Formats Qi calibration commands for a coupler and an antenna. CVS2 sends eight impedance loss
 * coefficients for an antenna and type index, while QBLP and QMLS send integer values for an
 * antenna. The EQiCalAntenna overloads turn the antenna into indices through IndexAntenna and
 * IndexType before delegating to the numeric forms. Every string goes through
 * GenericRemoteBuilder, so fields are space-separated and the command ends with a carriage return.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DALDETIA.CyriRia.Enumeration.ContactLess.Qi;

namespace DALDETIA.CyriRia.CommandRemoteBuilder
{
    internal static class QiRemoteBuilder
    {
        /// <summary>
        /// Sends eleven fields after the name: coupler, antenna index, type index, then Ax, Ay, Bx,
        /// By, Cx, Cy, Dx and Dy in that order.
        /// </summary>
        public static String CVS2(Byte cplNum, UInt32 indexAntenna, UInt32 indexType, ImpedanceLossCoeffValue values)
        {
            // Coefficients are written with the invariant culture, so the decimal separator is
            // always a dot; Ax of 1.5 reads "1.5" even where the machine culture uses a comma.
            return GenericRemoteBuilder.GenerateClassicRemote("CVS2",
                                                              new List<String>
                                                                  {
                                                                      cplNum.ToString(),
                                                                      indexAntenna.ToString(),
                                                                      indexType.ToString(),
                                                                      values.Ax.ToString(CultureInfo.InvariantCulture),
                                                                      values.Ay.ToString(CultureInfo.InvariantCulture),
                                                                      values.Bx.ToString(CultureInfo.InvariantCulture),
                                                                      values.By.ToString(CultureInfo.InvariantCulture),
                                                                      values.Cx.ToString(CultureInfo.InvariantCulture),
                                                                      values.Cy.ToString(CultureInfo.InvariantCulture),
                                                                      values.Dx.ToString(CultureInfo.InvariantCulture),
                                                                      values.Dy.ToString(CultureInfo.InvariantCulture)
                                                                  });
        }

        public static String CVS2(Byte cplNum, EQiCalAntenna antenna, ImpedanceLossCoeffValue values)
        {
            // The type index comes from the antenna here, whereas CVS2_CableLoss forces it to 126.
            return CVS2(cplNum, antenna.IndexAntenna(), antenna.IndexType(), values);
        }

        public static String QBLP(Byte cplNum, EQiCalAntenna antenna, UInt32 lp)
        {
            // Only the antenna index is sent, not the type index; coupler 1, antenna index 3 and
            // lp 250 give "QBLP 1 3 250\r".
            return GenericRemoteBuilder.GenerateClassicRemote("QBLP",
                                                              new List<String>
                                                                  {
                                                                      cplNum.ToString(),
                                                                      antenna.IndexAntenna().ToString(),
                                                                      lp.ToString()
                                                                  });
        }

        public static String QMLS(Byte cplNum, EQiCalAntenna antenna, UInt32 ls, UInt32 lsp)
        {
            // Same layout as QBLP, with two values, ls then lsp.
            return GenericRemoteBuilder.GenerateClassicRemote("QMLS",
                                                              new List<String>
                                                                  {
                                                                      cplNum.ToString(),
                                                                      antenna.IndexAntenna().ToString(),
                                                                      ls.ToString(), 
                                                                      lsp.ToString()
                                                                  });
        }

        public static string CVS2_CableLoss(byte cplNum, uint indexAntenna, ImpedanceLossCoeffValue lossCoeff)
        {
            // The type index is fixed at 126 whatever antenna is given, so for coupler 1 and
            // antenna index 2 the command begins "CVS2 1 2 126".
            return CVS2(cplNum, indexAntenna, 126, lossCoeff);
        }

        public static String CVS2_CableLoss(Byte cplNum, EQiCalAntenna antenna, ImpedanceLossCoeffValue lossCoeff)
        {
            return CVS2_CableLoss(cplNum, antenna.IndexAntenna(), lossCoeff);
        }
    }
}
