/*
 * Turns a device's four slot resource strings into three parallel lists with one entry per
 * coupler: its number, its coupler kind and whether it is locked. SetCouplers handles slots A and
 * B as one pair and slots C and D as another. A special value in B or D makes that slot stand for
 * a group of three or four couplers, and the pair's other slot is then ignored. Subclasses supply
 * Serial and must create the three lists before calling SetCouplers, which only appends to them.
 * ToString then builds a label from the serial's family prefix and the coupler kinds collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using MPModel.Enums;

namespace DALDETIA.CyriRia.Communicator
{
    /// <summary>
    /// Abstract class that represent a device.
    /// </summary>
    public abstract class CMimeviaDevice
    {
        #region FIELDS

        /// <summary>
        /// MP
        /// </summary>
        private const string Mpstring = "MP";
        /// <summary>
        /// VELNEZA
        /// </summary>
        private const string Mp500String = "VELNEZA";
        /// <summary>
        /// MP300
        /// </summary>
        private const string Mp300String = "MP300";
        /// <summary>
        /// MP60
        /// </summary>
        private const string Mp60String = "MP60";
        /// <summary>
        /// MP65
        /// </summary>
        private const string Mp65String = "MP65";
        /// <summary>
        /// MPProduct
        /// </summary>
        private const string MpProductString = "MPProduct";
        /// <summary>
        /// MP5
        /// </summary>
        private const string Mp500Serial = "MP5";
        /// <summary>
        /// MP3
        /// </summary>
        private const string Mp300Serial = "MP3";
        /// <summary>
        /// MSX
        /// </summary>
        private const string Mp60Serial = "MSX";
        /// <summary>
        /// MSQ
        /// </summary>
        private const string Mp65Serial = "MSQ";

        /// <summary>
        /// Slot A: 0
        /// </summary>
        private const int SlotA = 0;
        /// <summary>
        /// Slot B: 1
        /// </summary>
        private const int SlotB = 1;
        /// <summary>
        /// Slot C: 2
        /// </summary>
        private const int SlotC = 2;
        /// <summary>
        /// Slot D: 3
        /// </summary>
        private const int SlotD = 3;
        /// <summary>
        /// Coupler0: 0
        /// </summary>
        private const int Cpl0 = 0;
        /// <summary>
        /// Coupler1: 1
        /// </summary>
        private const int Cpl1 = 1;
        /// <summary>
        /// Coupler2: 2
        /// </summary>
        private const int Cpl2 = 2;
        /// <summary>
        /// Coupler3: 3
        /// </summary>
        private const int Cpl3 = 3;
        /// <summary>
        /// Coupler4: 4
        /// </summary>
        private const int Cpl4 = 4;
        /// <summary>
        /// Coupler5: 5
        /// </summary>
        private const int Cpl5 = 5;
        /// <summary>
        /// Coupler6: 6
        /// </summary>
        private const int Cpl6 = 6;
        /// <summary>
        /// Coupler7: 7
        /// </summary>
        private const int Cpl7 = 7;
        /// <summary>
        /// Coupler8: 8
        /// </summary>
        private const int Cpl8 = 8;
        /// <summary>
        /// Coupler9: 9
        /// </summary>
        private const int Cpl9 = 9;
        /// <summary>
        /// Coupler10: 10
        /// </summary>
        private const int Cpl10 = 10;
        /// <summary>
        /// Coupler11: 11
        /// </summary>
        private const int Cpl11 = 11;

        /// <summary>
        /// " "
        /// </summary>
        private const string SeparatorSpace = " ";
        /// <summary>
        /// "-"
        /// </summary>
        private const string SeparatorDash = "-";
        /// <summary>
        /// "x"
        /// </summary>
        private const string Multiply = "x";

        /// <summary>
        /// List of couplers.
        /// </summary>
        protected List<EMPCoupler> _couplerNameList;
        /// <summary>
        /// List of resources.
        /// </summary>
        protected List<string> _idResourceList;
        /// <summary>
        /// List of module numbers.
        /// </summary>
        protected List<int> _couplerNumberList;
        /// <summary>
        /// List of locked couplers.
        /// </summary>
        protected List<bool> _couplerAllocatedList;

        #endregion

        /// <summary>
        /// Serial of the device.
        /// </summary>
        public abstract string Serial { get; }
        /// <summary>
        /// Get the list of resources.
        /// </summary>
        public List<string> IdResourceList { get { return _idResourceList; } }
        /// <summary>
        /// Get the list of couplers.
        /// </summary>
        public List<EMPCoupler> CouplerNameList { get { return _couplerNameList; } }
        /// <summary>
        /// Get the list of modules.
        /// </summary>
        public List<int> CouplerNumberList { get { return _couplerNumberList; } }
        /// <summary>
        /// Get the list of locked couplers.
        /// </summary>
        public List<bool> CouplerAllocated { get { return _couplerAllocatedList; } }

        #region METHODS

        /// <summary>
        /// Gets the family from the serial.
        /// </summary>
        /// <returns>The family gotten.</returns>
        private string GetFamilyFromSerial()
        {
            // The first three characters of Serial pick the family name, and any unknown prefix
            // falls back to the generic product label; a serial shorter than three characters
            // makes Substring throw.
            switch (Serial.Substring(0, 3))
            {
                case Mp500Serial:
                    return Mp500String;
                case Mp300Serial:
                    return Mp300String;
                case Mp65Serial:
                    return Mp65String;
                case Mp60Serial:
                    return Mp60String;
                default:
                    return MpProductString;
            }
        }

        /// <summary>
        /// Sets the couplers.
        /// </summary>
        /// <param name="idResourceList">List of resources.</param>
        /// <param name="allocList">List of allocated couplers.</param>
        public void SetCouplers(List<string> idResourceList, List<string> allocList)
        {
            // Counts the numbers used by the A/B pair so that C/D numbering continues after them:
            // 3 or 4 when slot B is a group, otherwise always 2.
            var modulesDetected = 0;
            EMPCoupler couplerName;
            // idResourceList must hold at least four entries, because indexes 0 to 3 are read
            // without a check.
            string ResourceSlotA = idResourceList[SlotA];
            string ResourceSlotB = idResourceList[SlotB];
            string ResourceSlotC = idResourceList[SlotC];
            string ResourceSlotD = idResourceList[SlotD];

            // Each lock entry is a hex bit mask. A null list, a short list or an unparseable entry
            // leaves that slot's mask at 0, because TryParse outputs 0 on failure, so its couplers
            // are reported as unlocked.
            var allocSlotA = 0;
            var allocSlotB = 0;
            var allocSlotC = 0;
            var allocSlotD = 0;
            if (allocList != null)
            {
                if (allocList.Count > SlotA)
                {
                    int.TryParse(allocList[SlotA], System.Globalization.NumberStyles.HexNumber, null, out allocSlotA);
                }
                if (allocList.Count > SlotB)
                {
                    int.TryParse(allocList[SlotB], System.Globalization.NumberStyles.HexNumber, null, out allocSlotB);
                }
                if (allocList.Count > SlotC)
                {
                    int.TryParse(allocList[SlotC], System.Globalization.NumberStyles.HexNumber, null, out allocSlotC);
                }
                if (allocList.Count > SlotD)
                {
                    int.TryParse(allocList[SlotD], System.Globalization.NumberStyles.HexNumber, null, out allocSlotD);
                }
            }

            // Resources are read as decimal integers. A slot whose text is not a number adds
            // nothing to any list, but the fixed numbering below means it does not shift the
            // numbers of later couplers.
            var isIntA = int.TryParse(ResourceSlotA, out var resultSlotA);
            var isIntB = int.TryParse(ResourceSlotB, out var resultSlotB);
            var isIntC = int.TryParse(ResourceSlotC, out var resultSlotC);
            var isIntD = int.TryParse(ResourceSlotD, out var resultSlotD);

            // Values 240 and 211 in slot B make that slot carry three couplers numbered 0 to 2,
            // all of B's kind, locked by bits 0, 1 and 2 of B's mask; slot A's resource is not
            // examined.
            if (isIntB && (resultSlotB == 240 || resultSlotB == 211)) //SPYPOINT TRIPPLE MODULE CASE
            {
                //case VELNEZA or MP300 with slot A nok but slot B & C with Spypoint style
                couplerName = (EMPCoupler)Enum.ToObject(typeof(EMPCoupler), resultSlotB);

                _couplerNumberList.Add(Cpl0);
                _couplerNumberList.Add(Cpl1);
                _couplerNumberList.Add(Cpl2);
                _couplerNameList.Add(couplerName);
                _couplerNameList.Add(couplerName);
                _couplerNameList.Add(couplerName);
                _couplerAllocatedList.Add((allocSlotB & 0x01) == 1);
                _couplerAllocatedList.Add((allocSlotB & 0x02) == 2);
                _couplerAllocatedList.Add((allocSlotB & 0x04) == 4);
                modulesDetected += 3;
            }
            else if (isIntB && resultSlotB == 228) //MP3 SIM 4 COUPLERS CASE
            {
                //case MP3 with sim coupler
                couplerName = (EMPCoupler)Enum.ToObject(typeof(EMPCoupler), resultSlotB);

                // Value 228 in slot B stands for four couplers numbered 0 to 3, all of B's kind;
                // slot A's resource is ignored.
                _couplerNumberList.Add(Cpl0);
                _couplerNumberList.Add(Cpl1);
                _couplerNumberList.Add(Cpl2);
                _couplerNumberList.Add(Cpl3);
                _couplerNameList.Add(couplerName);
                _couplerNameList.Add(couplerName);
                _couplerNameList.Add(couplerName);
                _couplerNameList.Add(couplerName);
                // The lock flags come two from each slot: bits 0 and 1 of A's mask, then bits 0
                // and 1 of B's. Example: masks A 3 and B 2 give true, true, false, true.
                _couplerAllocatedList.Add((allocSlotA & 0x01) == 1);
                _couplerAllocatedList.Add((allocSlotA & 0x02) == 2);
                _couplerAllocatedList.Add((allocSlotB & 0x01) == 1);
                _couplerAllocatedList.Add((allocSlotB & 0x02) == 2);
                modulesDetected += 4;
            }
            else
            {
                // Ordinary case: A and B each give at most one coupler, numbered 0 and 1 by
                // position, and bit 0 of the slot's own mask is its lock flag.
                if (isIntA)
                {
                    // The number is added before the try, so each branch below appends exactly one
                    // name and one lock flag to match it.
                    _couplerNumberList.Add(Cpl0);
                    try
                    {
                        // A value of 0 is kept as coupler kind 0 and is never locked; ToString
                        // leaves kind 0 out of its summary.
                        if (resultSlotA != 0)
                        {
                            couplerName = (EMPCoupler)Enum.ToObject(typeof(EMPCoupler), resultSlotA);
                            _couplerNameList.Add(couplerName);
                            _couplerAllocatedList.Add((allocSlotA & 0x01) == 1);
                            if (couplerName.Equals(EMPCoupler.MP_65S_ISO_3V_5V) || couplerName.Equals(EMPCoupler.MP_60S_ISO_3V_5V))
                            {
                                // For these two kinds in slot A the method returns at once, so
                                // slots B, C and D add nothing even when they hold values.
                                return; //MP65S with contactless dongle -> no more coupler detected just one + dongle
                            }
                        }
                        else
                        {
                            _couplerNameList.Add(0);
                            _couplerAllocatedList.Add(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // If the conversion throws, the slot is recorded as kind -1 and unlocked,
                        // which keeps the three lists the same length.
                        couplerName = (EMPCoupler)(-1);
                        _couplerNameList.Add(couplerName);
                        _couplerAllocatedList.Add(false);
                    }   
                }
                if (isIntB)
                {
                    // Slot B always takes number 1, even when slot A was not numeric, so the
                    // number list can start above 0.
                    _couplerNumberList.Add(Cpl1);
                    try
                    {
                        if (resultSlotB != 0)
                        {
                            couplerName = (EMPCoupler)Enum.ToObject(typeof(EMPCoupler), resultSlotB);
                            _couplerNameList.Add(couplerName);
                            _couplerAllocatedList.Add((allocSlotB & 0x01) == 1);
                        }
                        else
                        {
                            _couplerNameList.Add(0);
                            _couplerAllocatedList.Add(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        couplerName = (EMPCoupler)(-1);
                        _couplerNameList.Add(couplerName);
                        _couplerAllocatedList.Add(false);
                    }
                }
                // Both numbers of the pair are counted whether or not A and B were numeric.
                modulesDetected += 2;
            }

            // Slot D mirrors slot B: values 240 and 211 give three couplers numbered from
            // modulesDetected, locked by bits 0 to 2 of D's mask, and slot C is ignored.
            if (isIntD && (resultSlotD == 240 || resultSlotD == 211)) //SPYPOINT TRIPPLE MODULE CASE
            {
                //case VELNEZA or MP300 with slot D with Spypoint style
                couplerName =(EMPCoupler)( Enum.ToObject(typeof(EMPCoupler), resultSlotD));

                // Example: A '7', B '228' and D '240' with masks A 3, B 2 and D 5 number B's group
                // 0 to 3 and set modulesDetected to 4; this group then gets numbers 4, 5 and 6
                // with locks true, false, true.
                _couplerNumberList.Add(modulesDetected);
                _couplerNumberList.Add(modulesDetected + 1);
                _couplerNumberList.Add(modulesDetected + 2);
                _couplerNameList.Add(couplerName);
                _couplerNameList.Add(couplerName);
                _couplerNameList.Add(couplerName);
                _couplerAllocatedList.Add((allocSlotD & 0x01) == 1);
                _couplerAllocatedList.Add((allocSlotD & 0x02) == 2);
                _couplerAllocatedList.Add((allocSlotD & 0x04) == 4);
            }
            else if (isIntD && resultSlotD == 228) //MP3 SIM 4 COUPLERS CASE
            {
                //case MP3 with sim coupler
                couplerName = (EMPCoupler)Enum.ToObject(typeof(EMPCoupler), resultSlotD);
                // Value 228 in slot D gives four couplers numbered from modulesDetected. They are
                // locked by bits 0 and 1 of C's mask, then bits 0 and 1 of D's, and slot C's
                // resource is ignored.
                _couplerNumberList.Add(modulesDetected);
                _couplerNumberList.Add(modulesDetected + 1);
                _couplerNumberList.Add(modulesDetected + 2);
                _couplerNumberList.Add(modulesDetected + 3);
                _couplerNameList.Add(couplerName);
                _couplerNameList.Add(couplerName);
                _couplerNameList.Add(couplerName);
                _couplerNameList.Add(couplerName);
                _couplerAllocatedList.Add((allocSlotC & 0x01) == 1);
                _couplerAllocatedList.Add((allocSlotC & 0x02) == 2);
                _couplerAllocatedList.Add((allocSlotD & 0x01) == 1);
                _couplerAllocatedList.Add((allocSlotD & 0x02) == 2);
            }
            else
            {
                //usual case
                if (isIntC)
                {
                    // C and D take modulesDetected and modulesDetected + 1, so after an ordinary
                    // A/B pair they are numbered 2 and 3.
                    _couplerNumberList.Add(modulesDetected);
                    try
                    {
                        if (resultSlotC != 0)
                        {
                            couplerName = (EMPCoupler)Enum.ToObject(typeof(EMPCoupler), resultSlotC);
                            _couplerNameList.Add(couplerName);
                            _couplerAllocatedList.Add((allocSlotC & 0x01) == 1);
                        }   
                        else
                        {
                            _couplerNameList.Add(0);
                            _couplerAllocatedList.Add(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // This is the same fallback as for slot A: kind -1, unlocked.
                        couplerName = (EMPCoupler)(-1);
                        _couplerNameList.Add(couplerName);
                        _couplerAllocatedList.Add(false);
                    }
                } 
                if (isIntD)
                {
                    _couplerNumberList.Add(modulesDetected + 1);
                    try
                    {
                        if (resultSlotD != 0)
                        {
                            couplerName = (EMPCoupler)Enum.ToObject(typeof(EMPCoupler), resultSlotD);
                            _couplerNameList.Add(couplerName);
                            _couplerAllocatedList.Add((allocSlotD & 0x01) == 1);
                        }   
                        else
                        {
                            _couplerNameList.Add(0);
                            _couplerAllocatedList.Add(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // As for the other slots, a failed conversion still appends one name and
                        // one flag to match the number added above.
                        couplerName = (EMPCoupler)(-1);
                        _couplerNameList.Add(couplerName);
                        _couplerAllocatedList.Add(false);
                    }
                }
            }
        }

        /// <summary>
        /// ToString method.
        /// </summary>
        /// <returns>Description of the device.</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            // With no coupler recorded the result is an empty string; otherwise it starts with the
            // family taken from the serial prefix.
            if (_couplerNameList.Count > 0)
            {
                string family = GetFamilyFromSerial();
                sb.Append(family);
                // MP60 and MP65 labels stop at the family name; other families get a space and a
                // summary of coupler kinds.
                if (family != Mp60String && family != Mp65String)
                {
                    sb.Append(SeparatorSpace);

                    // Counts how many couplers share each kind, skipping kind 0.
                    var couplersMap = new Dictionary<EMPCoupler, int>();

                    foreach (var name in _couplerNameList)
                    {
                        if (!name.Equals((EMPCoupler)0))
                        {
                            if (couplersMap.Keys.Contains(name))
                            {
                                var count = couplersMap[name];
                                count++;
                                couplersMap[name] = count;
                            }
                            else
                            {
                                couplersMap.Add(name, 1);
                            }
                        }
                    }

                    foreach (EMPCoupler name in couplersMap.Keys)
                    {
                        var count = couplersMap[name];
                        // A kind seen more than once is written as count, 'x', kind, except the
                        // grouped kinds MP_SIM_4, 240 and 211, which are written once. Example:
                        // two couplers of kind K and one of kind J on an MP3 serial give 'MP300
                        // 2xK-J'.
                        if (count > 1 && !name.Equals(EMPCoupler.MP_SIM_4) && (int)name != 240 && (int)name != 211)
                        {
                            sb.Append(count + Multiply + name + SeparatorDash);
                        }
                        else
                        {
                            sb.Append(name.ToString() + SeparatorDash);
                        }
                    }

                    // Drops the trailing dash. If every coupler was kind 0, the map is empty and
                    // this removes the separator space instead, leaving only the family.
                    sb.Remove(sb.Length - 1, 1);
                }
            }

            return sb.ToString();
        }


        #endregion
    }
}
