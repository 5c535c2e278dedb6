using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DALDETIA.CyriRia.Misc
{
    /// <summary>
    /// Represents the command APGO
    /// </summary>
    public class EmbeddedApplicationParameters
    {
        /// <summary>
        /// ByAddress takes the implicit value 1.
        /// </summary>
        public enum EApplicationSelectionMode : int
        {
            ByName = 0,
            ByAddress 
        }


        public const string RemoteCommand = "APGO";
        /// <summary>
        /// Reply text compared against elsewhere; it is not used in this class.
        /// </summary>
        public const string ReturnEnd = "APGO 0000";

        /// <summary>
        /// Returns or sets the ApplicationSelectionMode
        /// </summary>
        public EApplicationSelectionMode ApplicationSelectionMode { get; set; }

        /// <summary>
        /// Returns or sets the application name
        /// </summary>
        public string ApplicationName { get; set; }

        /// <summary>
        /// Returns or sets a list of arguments
        /// </summary>
        public List<string> Arguments { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public EmbeddedApplicationParameters()
        {
            // Starts with an empty argument list and name selection, so ToString works right after
            // construction.
            Arguments = new List<string>();
            ApplicationSelectionMode = EApplicationSelectionMode.ByName;
        }
     
        /// <summary>
        /// Represent the command as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()        
        {
            //Build the command

            StringBuilder bld = new StringBuilder(RemoteCommand);
            bld.Append(" ");
            // The mode code sent is the reverse of the enum values: ByName sends "2" and ByAddress
            // sends "1".
            bld.Append(ApplicationSelectionMode == EApplicationSelectionMode.ByName ? "2" : "1");
            // A blank name is left out, so the arguments follow the mode code directly.
            if (!string.IsNullOrWhiteSpace(ApplicationName))
            {
                bld.Append(" ");
                bld.Append(ApplicationName);
            }
            if (Arguments != null && Arguments.Count > 0)
            { 
                // Blank arguments are skipped. An argument containing spaces is sent as is and
                // reaches the device as several fields; for example name "app" with arguments "a"
                // and "" gives "APGO 2 app a\r".
                foreach (var arg in Arguments.Where( arg => !string.IsNullOrWhiteSpace(arg)))
                {
                    bld.Append(" ");
                    bld.Append(arg);
                }
            }
            bld.Append("\r");
            return bld.ToString();
        }
    }
}
