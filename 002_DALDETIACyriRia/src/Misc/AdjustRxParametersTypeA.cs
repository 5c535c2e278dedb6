/*
 * Puts Type A fields ahead of the base ISO arguments: a type code, then REQA or WUPA, then codes
 * for anticollision and RATS, each written as 0 when switched off.
 */
using System.Text;

namespace DALDETIA.CyriRia.Misc
{
    public class AdjustRxParametersTypeA : AdjustRxParameters
    {
        private const int TYPE_A = 1;
        private const int CMD_REQA = 1;
        private const int CMD_WUPA = 2;
        private const int CMD_ANTICOLLA = 3;
        private const int CMD_RATS = 4;

        public AdjustRxParametersTypeA()
        {
            SendWupA = false;
            SendAnticollision = true;
            SendRats = true;
        }

        public bool SendWupA { get; set; }
        public bool SendAnticollision { get; set; }
        public bool SendRats { get; set; }

        internal override string GetArguments()
        {
            // With the default settings the result is "1 1 3 4 10 5 00A4000000". Turning SendWupA
            // on makes the second value 2, and clearing SendRats puts 0 in the fourth position.
            StringBuilder args = new StringBuilder();
            args.Append(TYPE_A); args.Append(SEPARATOR);
            args.Append(SendWupA ? CMD_WUPA : CMD_REQA); args.Append(SEPARATOR);
            args.Append(SendAnticollision ? CMD_ANTICOLLA : NO_CMD); args.Append(SEPARATOR);
            args.Append(SendRats ? CMD_RATS : NO_CMD); args.Append(SEPARATOR);
            args.Append(base.GetArguments());

            return args.ToString();
        }
    }
}
