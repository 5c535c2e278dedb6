/*
 * Reads an INI-style MPZ text file into antenna parameter objects. GetMpzContent groups
 * non-comment lines under their bracketed section names. Read passes each section to
 * GetMpzParameter, which gets the parameter kind and antenna from the section name, creates the
 * Tpt or Tpr subclass and fills it from "l=", "q=" or "z=" lines. Sections that are empty, are of
 * the SecondaryTool or Core kind, or whose processing throws give null and are left out of the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using MPModel.Exceptions;
using DALDETIA.CyriRia.Enumeration.ContactLess.Qi;

namespace DALDETIA.Accessories.Qi
{
    public class MpzReader
    {
        private const string IniComment = "#";
        private const string IniSectionStart = "[";
        private const string IniSectionEnd = "]";

        /// <summary>
        /// The result holds one entry per section that produced a parameter, and a file with no
        /// usable sections gives an empty list. A missing file lets the FileNotFoundException from
        /// GetMpzContent propagate.
        /// </summary>
        public List<AbstractMpzParameter> Read(string mpzFilePath)
        {
            IDictionary<string, List<string>> dict = GetMpzContent(mpzFilePath);
            List<AbstractMpzParameter> parameter = new List<AbstractMpzParameter>();
            AbstractMpzParameter mpzParameter;
            foreach (KeyValuePair<string, List<string>> mpzEntry in dict)
            {
                mpzParameter = GetMpzParameter(mpzEntry.Key, mpzEntry.Value);
                if (mpzParameter != null)
                {
                    parameter.Add(mpzParameter);
                }
            }

            return parameter;
        }

        public Dictionary<String, List<String>> GetMpzContent(string mpzFilePath)
        {
            // Existence is checked with Alphaleonis' File.Exists before the StreamReader opens the
            // same path.
            if (!Alphaleonis.Win32.Filesystem.File.Exists(mpzFilePath))
            {
                throw new FileNotFoundException("MPZ file not found", mpzFilePath);
            }

            Dictionary<String, List<String>> dictionary = new Dictionary<string, List<string>>();
            using (StreamReader reader = new StreamReader(mpzFilePath))
            {
                string sectionName = null;
                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();

                    //Test if comment or empty line
                    if (String.IsNullOrWhiteSpace(line) || line.StartsWith(IniComment))
                    {
                        continue;
                    }

                    //Get New paragraph name
                    if (IsSectionName(line))
                    {
                        sectionName = GetSectionName(line);
                        // A repeated section name reuses the existing list, so the lines of both
                        // occurrences end up under one key.
                        if (!dictionary.ContainsKey(sectionName))
                        {
                            dictionary.Add(sectionName, new List<string>());
                        }
                        continue;
                    }

                    //Get value in New paragraph and add it to the paragraph's list
                    if (sectionName != null)
                    {
                        // Value lines are stored untrimmed, so a value line with a leading space
                        // will not match the later StartsWith("z=") style checks.
                        dictionary[sectionName].Add(line);
                    }
                }
            }

            return dictionary;
        }

        /// <summary>
        /// The section name decides both the parameter kind and the antenna. Any exception from
        /// those lookups or from filling is traced through CErrorTools and turned into null, so one
        /// bad section does not stop Read.
        /// </summary>
        public AbstractMpzParameter GetMpzParameter(string sectionName, List<string> values)
        {
            if (values.Count == 0)
            {
                return null;
            }
            try
            {
                EQiAntennaMpzParameterType parameterType = EQiAntennaMpzParameterTypeExtension.GetParameterTypeFromMpzSection(sectionName);
                // SecondaryTool and Core sections are recognised but produce no parameter.
                if (parameterType == EQiAntennaMpzParameterType.Unknown || 
                    parameterType == EQiAntennaMpzParameterType.SecondaryTool || 
                    parameterType == EQiAntennaMpzParameterType.Core)
                {
                    return null;
                }

                EQiCalAntenna antenna = EQiCalAntennaExtension.GetAntennaFromMpzSection(sectionName);

                // The antenna has to be resolved first because it selects the concrete subclass.
                AbstractMpzParameter mpzParam = CreateMpzParameter(antenna);
                mpzParam.Antenna = antenna;

                FillMpzParameter(mpzParam, parameterType, values);

                return mpzParam;
            }
            catch (Exception e)
            {
                CErrorTools.TraceError(e);
                return null;
            }
        }

        /// <summary>
        /// PrimaryTool sections only get ParameterType set, Param sections read "l=" and "q="
        /// lines, and Wire and Coil sections read "z=" lines.
        /// </summary>
        private void FillMpzParameter(AbstractMpzParameter mpzParameter, EQiAntennaMpzParameterType paramType, List<string> values)
        {
            mpzParameter.ParameterType = paramType;
            if (mpzParameter.ParameterType == EQiAntennaMpzParameterType.Param)
            {
                FillMpzParamParameter(mpzParameter, values);
            } 
            else if (mpzParameter.ParameterType == EQiAntennaMpzParameterType.Wire || 
                mpzParameter.ParameterType == EQiAntennaMpzParameterType.Coil)
            {
                FillMpzLossParameter(mpzParameter, values);
            }
        }

        /// <summary>
        /// Each "z=" line is split on spaces into up to eight numbers, stored in order as Ax, Ay,
        /// Bx, By, Cx, Cy, Dx and Dy, and missing or unparsable numbers stay 0.0. Each "z=" line
        /// replaces LossCoefficients, so the last one wins. For example, "z=1.5 2 3" gives Ax=1.5,
        /// Ay=2, Bx=3 and zero for the rest.
        /// </summary>
        private void FillMpzLossParameter(AbstractMpzParameter mpzParameter, List<string> values)
        {
            foreach (string value in values)
            {
                if (value.StartsWith("z="))
                {
                    string tmp = value.Replace("z=", "");
                    String[] subValues = tmp.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                    double x = 0.0;
                    double y = 0.0;
                    double ax = 0.0;
                    double ay = 0.0;
                    double bx = 0.0;
                    double by = 0.0;
                    double cx = 0.0;
                    double cy = 0.0;


                    // Invariant culture makes "1.5" parse the same on every locale; "1,5" fails to
                    // parse under NumberStyles.Float and leaves 0.0.
                    if (subValues.Length > 0)
                    {
                        Double.TryParse(subValues[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x);
                    }
                    if (subValues.Length > 1)
                    {
                        Double.TryParse(subValues[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
                    }
                    if (subValues.Length > 2)
                    {
                        Double.TryParse(subValues[2], NumberStyles.Float, CultureInfo.InvariantCulture, out ax);
                    }
                    if (subValues.Length > 3)
                    {
                        Double.TryParse(subValues[3], NumberStyles.Float, CultureInfo.InvariantCulture, out ay);
                    }
                    if (subValues.Length > 4)
                    {
                        Double.TryParse(subValues[4], NumberStyles.Float, CultureInfo.InvariantCulture, out bx);
                    }
                    if (subValues.Length > 5)
                    {
                        Double.TryParse(subValues[5], NumberStyles.Float, CultureInfo.InvariantCulture, out by);
                    }
                    if (subValues.Length > 6)
                    {
                        Double.TryParse(subValues[6], NumberStyles.Float, CultureInfo.InvariantCulture, out cx);
                    }
                    if (subValues.Length > 7)
                    {
                        Double.TryParse(subValues[7], NumberStyles.Float, CultureInfo.InvariantCulture, out cy);
                    }
                    
                    mpzParameter.LossCoefficients = new ImpedanceLossCoeffValue
                                                    {
                                                        Ax = x,
                                                        Ay = y,
                                                        Bx = ax,
                                                        By = ay,
                                                        Cx = bx,
                                                        Cy = by,
                                                        Dx = cx,
                                                        Dy = cy
                                                    };
                }
            }
        }

        /// <summary>
        /// AntennaParameter starts as an empty QiAntennaParameter, so a "q=" line can set QFactor
        /// even when there is no "l=" line.
        /// </summary>
        private void FillMpzParamParameter(AbstractMpzParameter mpzParameter, List<string> values)
        {
            mpzParameter.AntennaParameter = new QiAntennaParameter();
            foreach (string value in values)
            {
                // One number sets Lp and ApplyLp, two numbers set Ls, LsPrime and ApplyLsLsp, and
                // three or more leave AntennaParameter as it was. Each accepted "l=" line replaces
                // the whole object, so an earlier "q=" QFactor is lost; "q=" must come after "l="
                // to keep its value. Unparsable numbers become 0.
                if (value.StartsWith("l="))
                {
                    string tmp = value.Replace("l=", "");
                    String[] subValues = tmp.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (subValues.Length == 0)
                    {
                        return;
                    }
                    if (subValues.Length == 1)
                    {
                        uint u;
                        UInt32.TryParse(subValues[0], out u);
                        mpzParameter.AntennaParameter = new QiAntennaParameter { ApplyLp = true, Lp = u };
                    }
                    else if (subValues.Length == 2)
                    {
                        uint u1;
                        uint u2;
                        UInt32.TryParse(subValues[0], out u1);
                        UInt32.TryParse(subValues[1], out u2);
                        mpzParameter.AntennaParameter = new QiAntennaParameter { ApplyLsLsp = true, Ls = u1, LsPrime = u2 };
                    }
                }
                else if (value.StartsWith("q="))
                {
                    string tmp = value.Replace("q=", "");
                    String[] subValues = tmp.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (subValues.Length == 0)
                    {
                        return;
                    }
                    uint u;
                    UInt32.TryParse(subValues[0], out u);
                    mpzParameter.AntennaParameter.QFactor = u;
                }
            }
        }

        /// <summary>
        /// AntennaTPT and AntennaTPT_LS7 give TptMpzParameter, and every other antenna value gives
        /// TprMpzParameter.
        /// </summary>
        private AbstractMpzParameter CreateMpzParameter(EQiCalAntenna antenna)
        {
            if (antenna == EQiCalAntenna.AntennaTPT  || antenna == EQiCalAntenna.AntennaTPT_LS7)
            {
                return new TptMpzParameter();
            }
            return new TprMpzParameter();
        }

        private bool IsSectionName(String line)
        {
            return line.StartsWith(IniSectionStart) && line.EndsWith(IniSectionEnd);
        }

        /// <summary>
        /// Removes exactly the first and last characters, relying on IsSectionName having already
        /// confirmed the brackets.
        /// </summary>
        private String GetSectionName(String line)
        {
            return line.Substring(1, line.Length - 2);
        }
    }
}
