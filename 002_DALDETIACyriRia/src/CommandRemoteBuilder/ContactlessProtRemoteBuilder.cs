using System;
using System.Collections.Generic;
using DALDETIA.CyriRia.Enumeration.ContactLess;

namespace DALDETIA.CyriRia.CommandRemoteBuilder
{
    /// <summary>
    /// Builds contactless protocol commands; the card type goes out as its integer enum value.
    /// </summary>
    internal static class ContactlessProtRemoteBuilder
    {
        /// <summary>
        /// This command allows to change the card type (ISO A, ISO B and NFC) in contactless mode.
        /// This command is available from SMD actuator firmware version 2.3.xx.
        /// </summary>
        /// <param name="cplNum">Coupler number..</param>
        /// <param name="cardType">Desired Card Type </param>
        /// <returns></returns>
        public static String CLTY(Byte cplNum, EClCardType cardType)
        {
            // Example: coupler 1 with a card type whose value is 2 gives "CLTY 1 2\r".
            return GenericRemoteBuilder.GenerateClassicRemote("CLTY",
                                                              new List<String> { cplNum.ToString(), ((int)cardType).ToString() });
        }


        /// <summary>
        /// This command allows to provide the various parameters of the initialization.
        /// </summary>
        /// <param name="cplNum">Coupler number..</param>
        /// <param name="cardType">Desired Card Type </param>
        /// <param name="value">Param Value </param>
        public static string SDPP(byte cplNum, EClCardType cardType, ushort value)
        {
            // The value is unsigned 16-bit, so it goes out as 0 to 65535.
            return GenericRemoteBuilder.GenerateClassicRemote("SDPP",
                                                              new List<string> { cplNum.ToString(), ((int)cardType).ToString(), value.ToString() });
        }
    }
}
