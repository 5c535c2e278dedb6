#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using DALDETIA.CyriRia.Communicator;
using MPModel.Conversions;
using MPModel.Interfaces;
using DALDETIA.SmartCard;
using DALDETIA.SmartCard.P7816_3;
using MPModel.Exceptions;
using MPModel.Enums;
using DALDETIA.CyriRia.Enumeration;

#endregion

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// Each public method sends one text command ending in "\r" to the coupler selected by
    /// m_couplerNumber, then parses the reply. Any non-zero error code is passed to CErrorManager,
    /// except in DetectCard and the Iso and Usb variants, which switch to the generic command when
    /// the reply is "unsupported".
    /// </summary>
    public class CComIso
    {
        #region Constantes

        /// <summary>
        /// Caractère de séparation entre les paramètres.
        /// </summary>
        protected const string SEPARATOR = " ";

        /// <summary>
        /// Caractère de fin de ligne.
        /// </summary>
        protected const string END_LINE = "\r";

        #endregion


        #region Variables

        /// <summary>
        /// Le device de communication connecté.
        /// </summary>
        protected ISynchCommunicator m_device;

        /// <summary>
        /// L'adresse du coupleur avec lequel le device communique.
        /// </summary>
        protected byte m_couplerNumber;

        #endregion

        #region Constructeur

        /// <summary>
        ///  Constructeur de la classe vide pour l'apellé ultérieur de la méthode
        ///  <see cref="CComIso(ISynchCommunicator, byte)"/>.
        /// </summary>
        /// <seealso cref="CComIso(ISynchCommunicator, byte)"/>
        public CComIso() { }

        /// <summary>
        /// Constructeur initialisant le device connecté et l'adresse du coupleur avec lequel on veut
        /// communiquer.
        /// </summary>
        /// <param name="connectedDevice">Le device de communication connecté.</param>
        /// <param name="couplerNumber"> L'adresse du coupleur auquel envoyer les messages. </param>
        public CComIso(ISynchCommunicator connectedDevice, byte couplerNumber)
        {
            // The parameterless constructor leaves both fields unset. On that path, every command
            // fails on the null device until these fields are assigned.
            m_device = connectedDevice;
            m_couplerNumber = couplerNumber;
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Réveille le coupleur, nécessaire avant toute autre action sur le coupleur (Open).
        /// </summary>
        public virtual void Open()
        {
            string command = "ISOP";
            string stringToSend = command + SEPARATOR + m_couplerNumber + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            // A non-zero code from the coupler is handed to the error manager, which is expected
            // to raise it. Open is described as required before any other coupler command.
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "Open");
        }

        /// <summary>
        /// Ferme le coupleur avant tout mise en veille ou arrêt. Cette opération coupe le CMM pour
        /// stopper toute consommation d'énergie.
        /// </summary>
        public virtual void Close()
        {
            string command = "ISCL";
            string stringToSend = command + SEPARATOR + m_couplerNumber + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "Close");
        }

        /// <summary>
        /// Détecte la présence d'une carte dans le coupleur.
        /// </summary>
        /// <returns>
        /// <b>true</b>, si la méthode a détecté la présence d'une carte; sinon <b>false</b>.
        /// </returns>
        public virtual Boolean DetectCard()
        {
            string command = "CPDT";
            string stringToSend = command + SEPARATOR + m_couplerNumber + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);
            // Any non-zero code is read as "no card", including transport or parse errors. This
            // method never throws on a reported error, unlike the other commands.
            return (result.ErrorCode == 0);
        }

        /// <summary>
        /// Envoi d'une APDU. Cette opération n'est disponible que si la carte utilise un des protocoles de
        /// communication T=0 ou T=1, ce qui est généralement le cas.
        /// <para />
        /// L'En-tête de l'APDU est fourni en clair. Le paramètre data correspond au flux de données
        /// relatif au Body de l'APDU. Lc doit correspondre exactement au nombre d'octets de data, mais il
        /// existe aussi un paramètre NoLc qui peut être utilisé pour envoyer l'APDU sans le champ Lc
        /// s'il n'y a pas de flux de donnée à transmettre "data.length == 0". Cela peut dépendre de la
        /// machine de terminal. Le paramètre Le peut être utilisé pour sélectionner la quantité de
        /// données attendue, ou pour envoyer l'APDU sans le champ Le avec le paramètre NoLe. La
        /// valeur de retour correspond au Body de l'APDU, enrichi des octets SW1 et SW2 de l'APDU de
        /// réponse.
        /// </summary>
        /// <param name="cla"> Classe de l'APDU à envoyer. </param>
        /// <param name="ins"> Instruction de l'APDU à envoyer. </param>
        /// <param name="p1"> Paramètre 1 de l'APDU à envoyer. </param>
        /// <param name="p2"> Paramètre 2 de l'APDU à envoyer. </param>
        /// <param name="lc"> Taille en octets du flux de données de l'APDU à envoyer ; </param>
        /// <param name="data"> Données de l'APDU à envoyer. </param>
        /// <param name="le"> Taille en octets du flux de données attendu pour la réponse à l'APDU. </param>
        /// <param name="noLc"> Indique si le champs Lc peut être omis. </param>
        /// <param name="noLe"> Indique si le champs Le peut être omis. </param>
        /// <returns> Le Body de l'APDU de réponse, soit SW1 et SW2 si pas d'autres données de fournies. </returns>
        public virtual byte[] SendApdu(byte cla, byte ins, byte p1, byte p2, int lc, byte[] data, int le, bool NoLc, bool NoLe)
        {
            #region Variables

            // The fields are collected in order (header, then optional Lc and data, then optional
            // Le) and joined with single spaces after the coupler number.
            List<string> paramList = new List<string>();
            byte[] result = null;
            CParseResult bufferRead;

            #endregion

            #region Apdu Header

            StringBuilder param = new StringBuilder();

            param.Append(cla.ToString("X02"));
            param.Append(ins.ToString("X02"));
            param.Append(p1.ToString("X02"));
            param.Append(p2.ToString("X02"));

            paramList.Add(param.ToString());

            #endregion

            #region Apdu Data

            // When lc is 0, no Lc or data field is added at all, and data is not checked, so data
            // may be null in that case. When lc is non-zero, a null data throws, but only after
            // the Lc field has been built.
            if (lc != 0)
            {
                // Lengths above one byte get bit 30 set before formatting. For example, lc = 300
                // becomes 0x4000012C and is sent as "4000012C". Because "X02" only sets a minimum
                // width, larger values are never truncated.
                if (lc > 255)
                    lc = lc | 0x40000000;

                if (!NoLc)
                    paramList.Add(lc.ToString("X02"));
                else
                {
                    // With NoLc the Lc field is still sent, but with bit 29 set, so the coupler
                    // can tell it apart. For example, lc = 4 is sent as "20000004", and lc = 300
                    // as "6000012C".
                    lc = lc | 0x20000000;
                    paramList.Add(lc.ToString("X02"));
                }

                if (data == null)
                {
                    throw new CMPException(EErrorCode.InvalidFunctionOrUnsupported, "ComIso", "SendApdu");
                }

                // Every byte of data is sent, whatever lc says. The method does not check that lc
                // matches data.Length.
                StringBuilder builder = new StringBuilder();

                for (int i = 0; i < data.Length; i++)
                {
                    builder.Append(data[i].ToString("X02"));
                }

                paramList.Add(builder.ToString());
            }

            #endregion

            #region Apdu Le

            // When NoLe is false, the Le field is always sent, even when le is 0, which is sent as
            // "00".
            if (!NoLe)
            {
                // The limit for Le is 256, not 255, so le = 256 is still sent unmarked as "100",
                // and only 257 and above get bit 30.
                if (le > 256)
                    le = le | 0x40000000;

                paramList.Add(le.ToString("X02"));
            }

            #endregion

            // The wire format is "CPSA <coupler> <header> [<Lc> <data>] [<Le>]\r". The header is
            // the four header bytes written as 8 hex digits, for example "00A40400".
            StringBuilder stringToSend = new StringBuilder("CPSA " + m_couplerNumber);

            foreach (string item in paramList)
            {
                stringToSend.Append(" " + item);
            }

            stringToSend.Append(END_LINE);

            string resultString = m_device.SendString(stringToSend.ToString()) ;
                      
            CParseResult bufferParse = CParser.Parse(resultString);
            CErrorManager.ManageErrorCode(bufferParse.ErrorCode, "ComIso", "SendApdu");
            bufferRead = bufferParse ;

            // The reply arguments are read as [SW1SW2 hex, body length in decimal, body hex]. With
            // three or more arguments the result holds the body followed by the two status bytes.
            // For example, length "4" gives a 6-byte array: body in 0..3, SW1 at 4 and SW2 at 5.
            string[] returnString = bufferRead.GetArgs();
            if (returnString != null && returnString.Length > 0)
            {
                int size = 2;
                // With only one or two arguments, the result holds just the two status bytes. With
                // no arguments at all, the method returns null rather than an empty array.
                if (returnString.Length > 2)
                    size += Convert.ToInt32(returnString[1]);

                result = new byte[size];

                if (returnString.Length > 2)
                    Buffer.BlockCopy(CHexTools.ConvertHexStringToBytes(returnString[2]), 0, result, 0, Convert.ToInt32(returnString[1]));

                // The status word always goes into the last two slots, whatever the body size, so
                // callers can read SW1 and SW2 at Length-2 and Length-1.
                Buffer.BlockCopy(CHexTools.ConvertHexStringToBytes(returnString[0]), 0, result, Buffer.ByteLength(result) - 2, 2);
            }

            return result;
        }
        /// <summary>
        ///  Envoi d'une APDU par le canal IO. Cette opération n'est disponible que si la carte utilise un des
        ///  protocoles de communication T=0 ou T=1.
        /// <para />
        /// L'En-tête de l'APDU est fourni en clair. Le paramètre data correspond au flux de données
        /// relatif au Body de l'APDU. Lc doit correspondre exactement au nombre d'octets de data, mais il
        /// existe aussi un paramètre NoLc qui peut être utilisé pour envoyer l'APDU sans le champ Lc
        /// s'il n'y a pas de flux de donnée à transmettre "data.length == 0". Cela peut dépendre de la
        /// machine de terminal. Le paramètre Le peut être utilisé pour sélectionner la quantité de
        /// données attendue, ou pour envoyer l'APDU sans le champ Le avec le paramètre NoLe. La
        /// valeur de retour correspond au Body de l'APDU, enrichi des octets SW1 et SW2 de l'APDU de
        /// réponse.
        /// </summary>
        /// <param name="cla"> Classe de l'APDU à envoyer. </param>
        /// <param name="ins"> Instruction de l'APDU à envoyer. </param>
        /// <param name="p1"> Paramètre 1 de l'APDU à envoyer. </param>
        /// <param name="p2"> Paramètre 2 de l'APDU à envoyer. </param>
        /// <param name="lc"> Taille en octets du flux de données de l'APDU à envoyer ; </param>
        /// <param name="data"> Données de l'APDU à envoyer. </param>
        /// <param name="le"> Taille en octets du flux de données attendu pour la réponse à l'APDU. </param>
        /// <param name="noLc"> Indique si le champs Lc peut être omis. </param>
        /// <param name="noLe"> Indique si le champs Le peut être omis. </param>
        /// <returns> Le Body de l'APDU de réponse, soit SW1 et SW2 si pas d'autres données de fournies. </returns>
        public virtual byte[] IsoSendApdu(byte cla, byte ins, byte p1, byte p2, int lc, byte[] data, int le, bool NoLc, bool NoLe, bool forceExtended = false)
        {
            #region Variables

            List<string> paramList = new List<string>();
            byte[] result = null;
            CParseResult bufferRead;

            // Working copies let the length flags be set for the ISSA frame, while the untouched
            // lc and le stay available for the fallback call.
            int lcTemp = lc;
            int leTemp = le;

            #endregion

            #region Apdu Header

            StringBuilder param = new StringBuilder();

            param.Append(cla.ToString("X02"));
            param.Append(ins.ToString("X02"));
            param.Append(p1.ToString("X02"));
            param.Append(p2.ToString("X02"));

            paramList.Add(param.ToString());

            #endregion

            #region Apdu Data

            if (lcTemp != 0)
            {
                // Unlike SendApdu, both the Lc and Le markings here depend on the same three-way
                // test. So a large Le, or forceExtended, also marks a short Lc, which keeps the
                // two fields in one length mode.
                if (lcTemp > 255 || le > 256 || forceExtended)
                    lcTemp = lcTemp | 0x40000000;

                if (!NoLc)
                    paramList.Add(lcTemp.ToString("X02"));
                else
                {
                    lcTemp = lcTemp | 0x20000000;
                    paramList.Add(lcTemp.ToString("X02"));
                }

                if (data == null)
                {
                    throw new CMPException(EErrorCode.InvalidFunctionOrUnsupported, "ComIso", "IsoSendApdu");
                }

                StringBuilder builder = new StringBuilder();

                for (int i = 0; i < data.Length; i++)
                {
                    builder.Append(data[i].ToString("X02"));
                }

                paramList.Add(builder.ToString());
            }

            #endregion

            #region Apdu Le

            if (!NoLe)
            {
                // This tests the caller's lc, not lcTemp, so the bits set on Lc above do not by
                // themselves mark Le, and both fields follow the same three-way test.
                if (lc > 255 || leTemp > 256 || forceExtended)
                    leTemp = leTemp | 0x40000000;

                paramList.Add(leTemp.ToString("X02"));
            }

            #endregion

            // The fallback below passes the caller's original lc and le, not lcTemp and leTemp, so
            // SendApdu applies its own length flags from scratch and no bit set here leaks into
            // the generic command.
            StringBuilder stringToSend = new StringBuilder("ISSA " + m_couplerNumber);

            foreach (string item in paramList)
            {
                stringToSend.Append(" " + item);
            }

            stringToSend.Append(END_LINE);

            string resultString = m_device.SendString(stringToSend.ToString());

            // Si l'opération iso est non supportée, un basculement en t0/t1 est effectué
            CParseResult bufferParse = CParser.Parse(resultString);

            // Only the "unsupported" code triggers the retry through the generic CPSA command. Any
            // other non-zero code goes to the error manager, and the generic path is never tried.
            if (bufferParse.ErrorCode == (int)EErrorCode.InvalidFunctionOrUnsupported)
                return SendApdu(cla, ins, p1, p2, lc, data, le, NoLc, NoLe);
            else
                CErrorManager.ManageErrorCode(bufferParse.ErrorCode, "ComIso", "IsoSendApdu");

            bufferRead = bufferParse;

            string[] returnString = bufferRead.GetArgs();

            if (returnString != null && returnString.Length > 0)
            {
                int size = 2;

                if (returnString.Length > 2)
                    size += Convert.ToInt32(returnString[1]);

                result = new byte[size];

                if (returnString.Length > 2)
                    Buffer.BlockCopy(CHexTools.ConvertHexStringToBytes(returnString[2]), 0, result, 0, Convert.ToInt32(returnString[1]));

                Buffer.BlockCopy(CHexTools.ConvertHexStringToBytes(returnString[0]), 0, result, Buffer.ByteLength(result) - 2, 2);
            }

            return result;
        }

        /// <summary>
        ///  Envoi d'une APDU par le canal IO. Cette opération n'est disponible que si la carte utilise un des
        ///  protocoles de communication T=0 ou T=1.
        /// <para />
        /// L'En-tête de l'APDU est fournie en clair. Le paramètre data correspond au flux de données
        /// relatif au Body de l'APDU. Lc doit correspondre exactement au nombre d'octets de data, mais il
        /// existe aussi un paramètre NoLc qui peut être utilisé pour envoyer l'APDU sans le champ Lc
        /// s'il n'y a pas de flux de donnée à transmettre "data.length == 0". Cela peut dépendre de la
        /// machine de terminal. Le paramètre Le peut être utilisé pour sélectionner la quantité de
        /// données attendue, ou pour envoyer l'APDU sans le champ Le avec le paramètre NoLe. La
        /// valeur de retour correspond au Body de l'APDU, enrichi des octets SW1 et SW2 de l'APDU de
        /// réponse.
        /// </summary>
        /// <param name="cla"> Classe de l'APDU à envoyer. </param>
        /// <param name="ins"> Instruction de l'APDU à envoyer. </param>
        /// <param name="p1"> Paramètre 1 de l'APDU à envoyer. </param>
        /// <param name="p2"> Paramètre 2 de l'APDU à envoyer. </param>
        /// <param name="lc"> Taille en octets du flux de données de l'APDU à envoyer ; </param>
        /// <param name="data"> Données de l'APDU à envoyer. </param>
        /// <param name="le"> Taille en octets du flux de données attendu pour la réponse à l'APDU. </param>
        /// <param name="noLc"> Indique si le champs Lc peut être omis. </param>
        /// <param name="noLe"> Indique si le champs Le peut être omis. </param>
        /// <returns> Le body de l'APDU de réponse, soit SW1 et SW2 si pas d'autres données de fournies. </returns>
        public virtual byte[] UsbSendApdu(byte cla, byte ins, byte p1, byte p2, int lc, byte[] data, int le, bool NoLc, bool NoLe)
        {
            #region Variables

            List<string> paramList = new List<string>();
            byte[] result = null;

            int lcTemp = lc;
            int leTemp = le;

            #endregion

            #region Apdu Header

            StringBuilder param = new StringBuilder();

            param.Append(cla.ToString("X02"));
            param.Append(ins.ToString("X02"));
            param.Append(p1.ToString("X02"));
            param.Append(p2.ToString("X02"));

            paramList.Add(param.ToString());

            #endregion

            #region Apdu Data

            if (lcTemp != 0)
            {
                if (lcTemp > 255)
                    lcTemp = lcTemp | 0x40000000;

                if (!NoLc)
                    paramList.Add(lcTemp.ToString("X02"));
                else
                {
                    lcTemp = lcTemp | 0x20000000;
                    paramList.Add(lcTemp.ToString("X02"));
                }

                if (data == null)
                {
                    throw new CMPException(EErrorCode.InvalidFunctionOrUnsupported, "ComIso", "UsbSendApdu");
                }

                StringBuilder builder = new StringBuilder();

                for (int i = 0; i < data.Length; i++)
                {
                    builder.Append(data[i].ToString("X02"));
                }

                paramList.Add(builder.ToString());
            }

            #endregion

            #region Apdu Le

            if (!NoLe)
            {
                // The USB bridge variant marks Lc and Le on their own limits, 255 and 256, without
                // the combined test or the forced mode used on the IO channel.
                if (leTemp > 256)
                    leTemp = leTemp | 0x40000000;

                paramList.Add(leTemp.ToString("X02"));
            }

            #endregion
						
						// This is the same parameter layout as CPSA and ISSA, but under the UBS2
						// command.
						StringBuilder stringToSend = new StringBuilder("UBS2 " + m_couplerNumber);
						
						foreach (string item in paramList)
						{
							stringToSend.Append(" " + item);
						}

						stringToSend.Append(END_LINE);

            string resultString = m_device.SendString(stringToSend.ToString());

            // Si l'opération usb bridge est non supportée, un basculement en t0/t1 est effectué
            CParseResult bufferParse = CParser.Parse(resultString);
            // As in IsoSendApdu, an "unsupported" reply to UBS2 is retried through SendApdu with
            // the original lc and le. Other error codes are raised by the error manager.
            if (bufferParse.ErrorCode == (int)EErrorCode.InvalidFunctionOrUnsupported)
                return SendApdu(cla, ins, p1, p2, lc, data, le, NoLc, NoLe);
            else
                CErrorManager.ManageErrorCode(bufferParse.ErrorCode, "ComIso", "UsbSendApdu");

            string[] returnString = bufferParse.GetArgs();

            if (returnString != null && returnString.Length > 0)
            {
                int size = 2;

                if (returnString.Length > 2)
                    size += Convert.ToInt32(returnString[1]);

                result = new byte[size];

                if (returnString.Length > 2)
                    Buffer.BlockCopy(CHexTools.ConvertHexStringToBytes(returnString[2]), 0, result, 0, Convert.ToInt32(returnString[1]));

                Buffer.BlockCopy(CHexTools.ConvertHexStringToBytes(returnString[0]), 0, result, Buffer.ByteLength(result) - 2, 2);
            }

            return result;
        }

        /// <summary>
        /// Initialise la session de communication entre la carte et le terminal avant toute autre commande.
        /// </summary>
        /// <param name="ppsRequest"> Structure de données pour le PPS : PPS envoyé pour la
        /// négociation la valeur de retour correspondant la réponse de la carte. </param>
        /// <returns> Le PPS de réponse de la carte. </returns>
        public CPps SendPps(CPps ppsRequest)
        {
            if (ppsRequest == null)
                throw new CMPException(EErrorCode.InvalidParameter, "CComIso", "SendPps");

            // The trailing flag is always 1 on this path, so every PPS request built here is sent
            // with that last field set.
            int msPPSCPresent = 1;
            string command = "CPPG";

            // All four PPS bytes are always sent as 8 hex digits. An absent byte is sent as "00",
            // so the coupler sees a fixed-width field. For example, PPS0 = 0x10 with only PPS1 =
            // 0x11 gives "10110000".
            string msPPS = ppsRequest.PPS0.ToString("X2");

            // PPS1 is taken from the ATR byte of its object. It counts as absent if the flag is
            // set but the object is null.
            if (ppsRequest.PPS1Present && ppsRequest.PPS1 != null)
                msPPS += ppsRequest.PPS1.GetAtrByte().ToString("X2");
            else
                msPPS += "00";

            if (ppsRequest.PPS2Present)
                msPPS += ppsRequest.PPS2.ToString("X2");
            else
                msPPS += "00";

            if (ppsRequest.PPS3Present)
                msPPS += ppsRequest.PPS3.ToString("X2");
            else
                msPPS += "00";

            string stringToSend = command + SEPARATOR + m_couplerNumber + SEPARATOR + msPPS + SEPARATOR +
                msPPSCPresent /* MSPPSPresent */ + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "SendPps");

            string[] returnString = result.GetArgs();

            // The negotiated PPS is read from the second reply argument. If there are fewer than
            // two arguments the method returns null, so callers must handle a null PPS as well as
            // an exception.
            if (returnString != null && returnString.Length >= 2)
            {
                string msPPSResponse = returnString[1];
                return new CPps(msPPSResponse.ConvertHexStringToBytes());
            }
            else
                return null;
        }

        /// <summary>
        /// Envoi d'une APDU. Cette opération n'est disponible que si la carte utilise un des protocoles de
        /// communication T=0 ou T=1, ce qui est généralement le cas.
        /// </summary>
        /// <param name="buffer"> Flux de données à envoyer. </param>
        /// <param name="length"> Taille du tableau de données buffer. </param>
        /// <param name="responseLength"> Nombre maximal d'octets attendus (-1 si non spécifié). </param>
        /// <returns> La frame fournie par la carte suite à la commande passée en paramètre. </returns>
        public CFrame SendFrame(byte[] buffer, int length, int responseLength)
        {
            List<string> cmdParams = new List<string>();
            // The byte count goes first in decimal, then the bytes as hex, then the expected
            // response length in decimal. For example, two bytes 0xAB 0x01 with responseLength -1
            // give "CPSR <n> 2 AB01 -1".
            cmdParams.Add(length.ToString());
            StringBuilder hexStr = new StringBuilder(length * 2);

            // The loop reads buffer up to length, so length must not exceed buffer.Length or
            // indexing throws IndexOutOfRangeException. The rest of buffer is ignored.
            for (int i = 0; i < length; i++)
            {
                hexStr.Append(buffer[i].ToString("X2"));
            }

            cmdParams.Add(hexStr.ToString());
            cmdParams.Add(responseLength.ToString());

            StringBuilder stringToSend = new StringBuilder("CPSR " + m_couplerNumber);

            foreach (string item in cmdParams)
            {
                stringToSend.Append(" " + item);
            }

            stringToSend.Append(END_LINE);

            string resultString = m_device.SendString(stringToSend.ToString());
            CParseResult result = CParser.Parse(resultString);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "SendFrame");
            string[] returnString = result.GetArgs();

            if (returnString != null && returnString.Length >= 2)
            {
                string returnLength = returnString[0];
                string payload = returnString[1];
                CFrame receivedFrame = new CFrame();

                // The reply is [length in decimal, payload hex]. The stated length, not the
                // decoded size, sets how many bytes are written into the frame.
                receivedFrame.WriteData(0, payload.ConvertHexStringToBytes(), Int32.Parse(returnLength));
                return receivedFrame;
            }
            else
                return null;
        }

        /// <summary>
        /// Envoi d'une APDU et attente d'une condition optionnelle.
        /// </summary>
        /// <param name="buffer"> Flux de données à envoyer. </param>
        /// <param name="length"> Taille du tableau de données buffer. </param>
        /// <param name="responseLength"> Nombre maximal d'octets attendus (-1 si non spécifié). </param>
        /// <param name="timeOut"> Temps d'attente spécifié dans l'unité de mesure de l'IUT (en millisecondes).</param>
        /// <returns> La frame fournie par la carte suite à la commande passée en paramètre. </returns>
        public CFrame SendFrameB(byte[] buffer, int length, int responseLength, int timeOut)
        {
            List<string> cmdParams = new List<string>();
            cmdParams.Add(length.ToString());
            StringBuilder hexStr = new StringBuilder(length * 2);

            // When length is 0, a literal "0" takes the place of the hex payload, so the field
            // count stays the same: length, payload, response length, timeout.
            if (length > 0)
            {
                for (int i = 0; i < length; i++)
                {
                    hexStr.Append(buffer[i].ToString("X2"));
                }

                cmdParams.Add(hexStr.ToString());
            }
            else
            {
                cmdParams.Add("0");
            }

            cmdParams.Add(responseLength.ToString());
            cmdParams.Add(timeOut.ToString());

            StringBuilder stringToSend = new StringBuilder("CPSB " + m_couplerNumber);

            foreach (string item in cmdParams)
            {
                stringToSend.Append(" " + item);
            }

            stringToSend.Append(END_LINE);

            string resultString = m_device.SendString(stringToSend.ToString());
            CParseResult result = CParser.Parse(resultString);
            // This reports errors under the name "SendFrame", so failures from CPSB and CPSR carry
            // the same label.
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "SendFrame");
            string[] returnString = result.GetArgs();

            if (returnString != null && returnString.Length >= 2)
            {
                string returnLength = returnString[0];
                string payload = returnString[1];
                CFrame receivedFrame = new CFrame();

                receivedFrame.WriteData(0, payload.ConvertHexStringToBytes(), Int32.Parse(returnLength));
                return receivedFrame;
            }
            else
                return null;
        }

        /// <summary>
        /// Transfert des octets Historiques de l'ATR suite au réveil du coupleur. Cette opération n'est
        /// disponible que si la carte utilise un des protocoles de communication T=0 ou T=1, ce qui est
        /// généralement le cas.
        /// </summary>
        /// <returns> Liste reçu en provenance du coupleur. </returns>
        public virtual byte[] OnCmm()
        {
            // The value 0 is sent as the last CPON argument, and the name marks it as the warm
            // option.
            uint ON_CMM_WARM = 0;
            string command = "CPON";
            string stringToSend = command + SEPARATOR + m_couplerNumber + SEPARATOR + ON_CMM_WARM + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "OnCmm");

            string[] tab = result.GetArgs();

            byte[] returnData = null;

            // The ATR bytes are the second reply argument. With one argument the method returns
            // null. If GetArgs returns null, this line throws NullReferenceException, since only
            // IsoOnCmm checks for null.
            if (tab.Length > 1)
                returnData = CHexTools.ConvertHexStringToBytes(tab[1]);

            return returnData;
        }

        /// <summary>
        /// Transfert des octets Historiques de l'ATR suite au réveil du coupleur par le canal IO. Cette
        /// opération n'est disponible que si la carte utilise un des protocoles de communication T=0 ou
        /// T=1, ce qui est généralement le cas.
        /// </summary>
        /// <returns> Liste reçu en provenance du coupleur. </returns>
        public virtual byte[] IsoOnCmm()
        {
            uint ON_CMM_WARM = 0;
            string command = "ISON";
            string stringToSend = command + SEPARATOR + m_couplerNumber + SEPARATOR + ON_CMM_WARM + END_LINE;

            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            // An "unsupported" reply to ISON falls back to CPON, and that result is returned as
            // is, so both paths give the same shape of data.
            if (result.ErrorCode == (int)EErrorCode.InvalidFunctionOrUnsupported)
                return OnCmm();
            else
                CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "IsoOnCmm");

            string[] tab = result.GetArgs();

            byte[] returnData = null;

            if (tab != null && tab.Length > 1)
                returnData = CHexTools.ConvertHexStringToBytes(tab[1]);

            return returnData;
        }

        /// <summary>
        /// Transfert des octets Historiques de l'ATR suite au réveil du coupleur par le canal USB Bridge. Cette
        /// opération n'est disponible que si la carte utilise un des protocoles de communication T=0 ou
        /// T=1, ce qui est généralement le cas.
        /// </summary>
        /// <returns> Liste reçue en provenance du coupleur. </returns>
        public virtual byte[] UsbOnCmm()
        {
            string command = "UBON";
            // Unlike CPON and ISON, UBON carries no warm-option argument.
            string stringToSend = command + SEPARATOR + m_couplerNumber + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            // The fallback is the generic OnCmm, not IsoOnCmm, so an unsupported USB bridge call
            // never tries the IO channel.
            if (result.ErrorCode == (int)EErrorCode.InvalidFunctionOrUnsupported)
                return OnCmm();
            else
                CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "UsbOnCmm");

            string[] tab = result.GetArgs();

            byte[] returnData = null;

            if (tab.Length > 1)
                returnData = CHexTools.ConvertHexStringToBytes(tab[1]);

            return returnData;
        }

        /// <summary>
        /// Met le coupleur hors tension afin de minimiser la consommation pour rentrer en mode sécurisé.
        /// </summary>
        public virtual void OffCmm()
        {
            string command = "CPOF";
            string stringToSend = command + SEPARATOR + m_couplerNumber + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "OffCmm");
        }

        /// <summary>
        /// Met le coupleur hors tension par le canal IO afin de minimiser la consommation pour rentrer en mode sécurisé.
        /// </summary>
        public virtual void IsoOffCmm()
        {
            string command = "ISOF";
            string stringToSend = command + SEPARATOR + m_couplerNumber + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            // On "unsupported", the generic CPOF is sent and its own errors are raised under
            // "OffCmm". The return skips the error manager for the first reply.
            if (result.ErrorCode == (int)EErrorCode.InvalidFunctionOrUnsupported)
            {
                OffCmm();
                return;
            }
            else
                CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "IsoOffCmm");
        }

        /// <summary>
        /// Met le coupleur hors tension par le canal USBBridge afin de minimiser la consommation pour rentrer en mode sécurisé.
        /// </summary>
        public virtual void UsbOffCmm()
        {
            string command = "UBOF";
            string stringToSend = command + SEPARATOR + m_couplerNumber + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            // This uses the same fallback as IsoOffCmm: the generic power-off is sent, and its
            // error name is "OffCmm".
            if (result.ErrorCode == (int)EErrorCode.InvalidFunctionOrUnsupported)
            {
                OffCmm();
                return;
            }
            else
                CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "UsbOffCmm");
        }
        /// <summary>
        /// Fixer le temps bit de l'ETU. Si cette commande n’est pas spécifiquement envoyée le coupleur considère la valeur
        /// par défaut.
        /// </summary>
        /// <param name="clockCount"> Nombre de cycles. </param>
        public void SetETUWidth(int clockCount)
		{
			string command = "CPEW";
			string stringToSend = command + SEPARATOR + m_couplerNumber + SEPARATOR + clockCount + END_LINE;
			string data = m_device.SendString(stringToSend);
			CParseResult result = CParser.Parse(data);

			CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "SetETUWidth");
		}

		/// <summary>
		/// Positionner le status de verrouillage d'un canal de communication. Cette opération n'est pas supportée par
		/// tous les coupleurs (Cf. documentation du coupleur).
		/// </summary>
		/// <param name="channel"> Canal de communication à verrouiller. </param>
		/// <param name="status"> Statut de verrouillage. </param>
		public void LockChannel(EChannelIdentifier channel, ELockStatus status)
		{
			string command = "IOCT";
			// The channel and lock status are sent as their enum integer values, so the order of
			// the enum members is part of the wire format.
			string stringToSend = command + SEPARATOR + m_couplerNumber + SEPARATOR + (int)channel + SEPARATOR + (int)status + END_LINE;
			string data = m_device.SendString(stringToSend);
			CParseResult result = CParser.Parse(data);

			CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "LockChannel");
		}

        /// <summary>
        /// Synchronisation des flux de données. Ces différentes opérations sont à réaliser en cours de
        ///  communication après réveil et négociation des paramètres de communications avec la carte.
        /// </summary>
        /// <param name="delay"> Indique le délai à appliquer entre le réveil du coupleur et le début de la
        /// transmission des données (en unité temps). </param>
        /// <param name="unit"> Indique l'unité de temps à utiliser pour la durée du délai de départ d'envoi des données.
        /// Cette unité est représentée par le bits de poid 7,6 de delayUnit. Seul ces 2 bits sont pris en compte les
        /// autres bits sont ignorés. <para />
        /// Bits 7,6: temps en ETU <para />
        /// Bits 6,6: temps en µs <para />
        /// Bits 7,6: temps en micro secondes <para />
        /// Bits 7,6: temps en Etu avec probabilité 1-2<SUP>-16</SUP> <para /> </param>
        public void SynchronizeData(int delay, int unit)
        {
            string command = "IOSY";
            // IOSY takes seven fields after the coupler number. Only the fourth and fifth, delay
            // and unit, are meaningful here. The other five are always sent as 0 so the field
            // positions stay fixed.
            string stringToSend = command + SEPARATOR + m_couplerNumber + 
                SEPARATOR + 0 + /* unused */
                SEPARATOR + 0 + /* unused */
                SEPARATOR + 0 + /* unused */
                SEPARATOR + delay + SEPARATOR + unit +
                SEPARATOR + 0 + /* unused */
                SEPARATOR + 0 /* unused */
                            + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "SynchronizeData");
        } 

        /// <summary>
        ///  Permet de définir l'état du générateur d'horloge (arrêté ou non) pour différentes causes
        /// d'arrêt. Le bit de poids fort est ignoré si le mode automatique est désactivé dans le
        /// coupleur.
		/// 
		/// Etat possible du gestionnaire d'horloge, fonction du mode de fonctionnement choisi : Un
        /// seul état est normal sur une carte compatible, car les différents bits sont combinés au
        /// niveau du coupleur.
		/// 
		/// 0x0 : clock stop mode does not allowed by IUT
        /// 0x1 : clock stop only on low level
        /// 0x2 : clock stop only on high level
        /// 0x3 : clock stop only on both level
        /// </summary>
        /// <param name="state"> Bit de poids 0: bit 1 = mise à l'état Bas du générateur d'horloge, bit de poids 1: bit 1=
        /// mise à l'état Haut du générateur d'horloge, bit de poids fort (sur un entier 32bits = 31) ; bit 1= réglage de Flag
        /// ClockStop automatique. </param>
        /// <param name="tg"> Durée d'état bas du générateur d'horloge en nombre de périodes processeur (en microsecondes). </param>
        /// <param name="th"> Durée d'état haut du générateur d'horloge en nombre de périodes processeur (en microsecondes). </param>
        /// <param name="autoStop"> Active ou non le mode automatique. </param>
        public void SetClockStop(uint state, int tg, int th, bool autoStop)
        {
            string command = "CPCS";

            // The automatic mode adds bit 31 to state. For example, state 1 is sent as 2147483649
            // in decimal. Because this is an addition, a state that already has bit 31 set would
            // wrap around in the uint.
            if (autoStop)
                state += 0x80000000;

            // The order on the wire is tg, th, state, not the order of the method parameters.
            string stringToSend = command + SEPARATOR + m_couplerNumber + SEPARATOR + tg + SEPARATOR + th + SEPARATOR + state + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "SetClockStop");
        }

        /// <summary>
        /// Similaire à la version surchargée avec les mêmes paramètres excepté le bit de poids fort de
        /// l'état qui n'est pas pris en compte. L'automatisme dans ce cas est déterminé d'un commun
        /// accord.
        /// </summary>
        /// <param name="state"> Bit de poids 0: bit 1 = mise à l'état Bas du générateur d'horloge, bit de poids 1: bit 1=
        /// mise à l'état Haut du générateur d'horloge. </param>
        /// <param name="tg"> Durée d’état bas du générateur d’horloge. </param>
        /// <param name="th"> Durée d’état haut du générateur d’horloge. </param>
        public void SetClockStop(uint state, int tg, int th)
        {
            string command = "CPCS";

            string stringToSend = command + SEPARATOR + m_couplerNumber + SEPARATOR + tg + SEPARATOR + th + SEPARATOR + state + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "SetClockStop");
        }

        /// <summary>
        /// Contrôler la parité envoyée et reçue vis à vis de la parité paire en mode T=0 et en mode T=1
        /// <para />
        /// Valeurs possibles de RxTxParity (défaut = 0): <para />
        /// Bits 1-0: 
        /// <ul>
        /// <li>Réception vers le coupleur (RX) : parité attendue (0: paire, 1: ignorée par le coupleur)</li>
        /// <li>Transmission vers la carte (TX) : parité attendue (0: paire, 1: ignorée par le coupleur) </li>
        /// </ul>
        /// Bits 3-2: 
        /// <ul>
        /// <li>Réception vers le coupleur (RX) : parité attendue (0: paire, 1: ignorée par le coupleur)</li>
        /// <li>Transmission vers la carte (TX) : parité attendue (0: paire, 1: ignorée par le coupleur) </li>
        /// </ul>
        /// <para />
        /// Valeurs possibles de RxErrorCheck (défaut=3) <para />
        /// Bits 1-0: <para />
        /// Réception vers le coupleur (RX) : contrôler la parité de la réception de la première itération (0: désactivé, 1:activé) <para />
        /// Transmission vers la carte (TX) : contrôler la parité de la transmission de la première itération (0: désactivé, 1: activé) <para />
        /// Bits 3-2: <para />
        /// Réception vers le coupleur (RX) : contrôler la parité de la réception pour les itérations suivantes (0 : désactivé, 1: activé) <para />
        /// Transmission vers la carte (TX) : contrôler la parité de la transmission pour les itérations suivantes (0 : désactivé , 1: activé) <para />
        /// </summary>
        /// <param name="RxTxParity"> Emission/Réception paire ou ignorée. </param>
        /// <param name="RxErrorCheck"> Active ou non le contrôle de l'erreur de parité. </param>
        public void SetParity(int RxTxParity, int RxErrorCheck)
        {
            string command = "CPSP";

            string stringToSend = command + SEPARATOR + m_couplerNumber + SEPARATOR + RxTxParity + SEPARATOR + RxErrorCheck + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "SetParity");
        }

        /// <summary>
        /// Fixer les paramètres d'Inverse ConventionD (indirecte par défaut en normalisé). <para />
        /// Valeurs possibles : 
        /// <list type="bullet">
        /// <item>
        /// 0: Convention directe 
        /// </item>
        /// <item>
        /// 1: Convention inverse 
        /// </item>
        /// <item>
        /// 0xEE: Convention du coupleur non modifiée
        /// </item>
        /// </list> 
        /// </summary>
        /// <param name="convention"> Convention entre l'ATR et le mode de transmission (direct ou inverse). </param>
        public void SetConvention(int convention)
        {
            string command = "CPSC";

            string stringToSend = command + SEPARATOR + m_couplerNumber + SEPARATOR + convention + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "SetConvention");
        }

        /// <summary>
        /// Envoi une requête IFS.
        /// </summary>
        /// <param name="IFSvalue"> Valeur de l’IFS. </param>
        public void SendIFSRequest(byte IFSvalue)
        {
            string command = "CPIR";

            string stringToSend = command + SEPARATOR + m_couplerNumber + SEPARATOR + IFSvalue + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "SendIFSRequest");
        }

        /// <summary>
        /// Mise à l'état du générateur d'horloge et spécification de l'état de PinIn (pin d artéfact). Il
        /// n'est pas nécessaire d'avoir une carte connectée sur le coupleur pour effectuer cette
        /// opération.
        /// </summary>
        /// <param name="tg"> Durée d’état bas du générateur d’horloge. </param>
        /// <param name="th"> Durée d’état haut du générateur d’horloge. </param>
        /// <param name="PinState"> Etat actif du PIN d’arrêt horloge (1 = niveau haut, 0 = niveau bas). </param>
        public void ClockStop(int tg, int th, int PinState)
        {
            string command = "CPCS";

            string stringToSend = command + SEPARATOR + m_couplerNumber + SEPARATOR + tg + SEPARATOR + th + SEPARATOR + PinState + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "ClockStop");
        }

        /// <summary>
        /// Gérer le chien de garde en cours sur l'activité du coupleur PCSC.
        /// <para/>
        /// Valeurs possibles de param :
        /// <ul>
        /// <li> 0x0 : Arrêt de la mesure du chien de garde actif.</li>
        /// <li> 0x1 : Début de la mesure du chien de garde.</li>
        /// <li> 0x2 : Fin de la mesure du chien de garde.</li>
        /// </ul>
        /// </summary>
        /// <param name="param"> Paramètre du chien de garde. </param>
        /// <returns> Durée sur le chien de garde actif, en micro secondes </returns>
        public int StopWatch(int param)
        {
            string command = "TESW";

            string stringToSend = command + SEPARATOR + m_couplerNumber + SEPARATOR + param + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "StopWatch");

            string[] tab = result.GetArgs();

            // The elapsed time is read from the first reply argument. A non-null but empty
            // argument array would throw IndexOutOfRangeException, and a non-numeric value would
            // throw FormatException.
            if (tab != null)
                return int.Parse(tab[0]);

            return 0;
        }

        /// <summary>
        /// Gestion du temps anti-arrachement de carte (uSwallow).
        /// </summary>
        /// <param name="clockCount"> Durée (en micros de périodes processeur). </param>
        public void AntiTearing(int clockCount)
        {
            string command = "TETR";

            // The plain overload sends clockCount as given. A negative int is sent with its minus
            // sign, not as a bit pattern.
            string stringToSend = command + SEPARATOR + m_couplerNumber + SEPARATOR + clockCount + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "AntiTearing");
        }

        /// <summary>
        /// Similaire à la version précédente sauf que le bit de poids fort (31) est ignoré et le temps anti
        /// arrachement est toujours en nanosecondes.
        /// </summary>
        /// <param name="tearingTime"> Durée anti-arrachement en nanosecondes. </param>
        public void AntiTearing_ns(uint tearingTime)
        {
            string command = "TETR";

            // Bit 31 is always set here to select nanoseconds. Using OR makes this idempotent:
            // 1000 is sent as 2147484648 whether or not the caller already set the bit. Errors are
            // reported under "AntiTearing", the same name as the other overload.
            tearingTime |= 0x80000000;

            string stringToSend = command + SEPARATOR + m_couplerNumber + SEPARATOR + tearingTime + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "AntiTearing");
        }

        /// <summary>
        /// Obtenir le temps de réponse. Ce paramètre est obtenu après réveil (Open) de la carte. Il
        /// décrit le temps mis par le coupleur à réveiller puis stabiliser le signal RST vis à vis du
        /// moment de l'ouverture du Deviceet récupérer le premier octet de l'ATR.
        /// </summary>
        /// <returns> Durée en temps de référence du coupleur (temps en nanosecondes) </returns>
        public int IccResponseTime()
        {
            string stringToSend = "CPGT " + m_couplerNumber + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "IccResponseTime");

            string[] returnValue = result.GetArgs();

            if (returnValue.GetLength(0) > 1)
            {
                int nb = Convert.ToInt32(returnValue[0]);
                int[] retVal = new int[nb];

                for (int i = 0; i < nb; i++)
                {
                    if (returnValue[i + 1] == null)
                        break;

                    retVal[i] = Convert.ToInt32(returnValue[i + 1]);
                }

                return retVal[nb - 1];
            }

            return 0;
        }

        /// <summary>
        /// Permet de connaître la valeur d'un paramètre de communication données à une des valeurs
        /// définies ci-dessous.
        /// </summary>
		/// <param name="paramType"> 
		/// allowedIfsc=1, - information field size card
		/// ccHost= 2,	
        /// ClockStop =3, Possibility to 'park' the clock (know also as a Cold clock for specific cases)
        /// initialWaitingTime=4,Initial waiting time value in relation with ETU
        /// awaitedAtrCharNumber=5, Minimal Number of character received in ATR
        /// baudrateRate=7,Bauds rate in relation with ETU (sample Divider)
        /// clockBaudRate=8,Clock Bauds rate in relation with coupler clock (sample Divider)
        /// clockPrescaling=9,Clock Prescaling in relation with coupler clock (samples available)
        /// maxClkAtr=10,Max clock during ATR Detection(clock prescaling) - between 2 states where clock stop is allowed
        /// resetLowTime=11,Reset low time for Reset low ATR Detect (activated with baudRateDivider at 0 only)
        /// enableFilter=13,to Activate debouncing noise technique (Maxtor)
        /// errorSignalHandling=14,to Activate or not the error signal handling
        /// characterWaitingTime =15,Character waiting time in relation with Smart Card Etu : formula=(CWI-TCHAR)/(ETU)
        /// blockWaitingTime =16,Bloc transfer waiting time in relation with Smart Card Etu : formula=(BWI-TCHAR)/(ETU)
        /// workWaitingtime =17,Work waiting time in relation with Smart Card Etu : formula=(WWI-TCHAR)/(ETU)
        /// blockGuardTime=18,Minimum guard time in relation with Smart Card Etu
        /// extraGuardTime=19,Guardtime specific Read in ATR TA(i)
        /// handleInvConvention=20,to get the ATR convention automatically and switch to the selected convention mode
        /// inverseATR=21,Direct or Inverse coding for ATR determination
		/// </param>
		/// <returns> Valeur du paramètre passé en argument. </returns>
		public virtual uint GetProtocolParameters(uint paramType)
        {
            string command = "CPGP";
            string stringToSend = command + SEPARATOR + m_couplerNumber + SEPARATOR + paramType + END_LINE;
            // paramType is sent in decimal. Its numbering is the list in the doc comment above,
            // and the properties below depend on it.
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "GetProtocolParameters. ParamType = " + paramType);

            string[] returnString = result.GetArgs();

            if (returnString != null && returnString.Length > 0)
            {
                string returnValueString = returnString[0];

                uint returnValue;
                // A reply that is not an unsigned decimal, or an empty reply, is raised as
                // "unsupported" with a detail text, not returned as 0.
                if (uint.TryParse(returnValueString, out returnValue))
                {
                    return returnValue;
                }
                else
                {
                    throw new CMPException(EErrorCode.InvalidFunctionOrUnsupported, "ComIso", "GetProtocolParameters. ParamType = " + paramType, null, "Parse error");
                }
            }
            else
            {
                throw new CMPException(EErrorCode.InvalidFunctionOrUnsupported, "ComIso", "GetProtocolParameters. ParamType = " + paramType, null, "Unexpected answer");
            }			
        }

        /// <summary>
        /// Fonction permettant de modifier les valeurs des différents paramètres de négociations. Utilisable
        /// uniquement lorsque la carte utilise un des protocoles de communication T=0 ou T=1. Elle doit
        /// être utilisée afin de changer les valeurs de communication suivant le retour faits par l'ATR.
        /// </summary>
        /// <param name="paramType"> Type de paramètres à changer. </param>
		/// <param name="paramValue"> Paramètres.
		///  allowedIfsc=1, - information field size card
        /// ccHost= 2,	
        /// ClockStop =3, Possibility to 'park' the clock (know also as a Cold clock for specific cases)
        /// initialWaitingTime=4,Initial waiting time value in relation with ETU
        /// awaitedAtrCharNumber=5, Minimal Number of character received in ATR
        /// baudrateRate=7,Bauds rate in relation with ETU (sample Divider)
        /// clockBaudRate=8,Clock Bauds rate in relation with coupler clock (sample Divider)
        /// clockPrescaling=9,Clock Prescaling in relation with coupler clock (samples available)
        /// maxClkAtr=10,Max clock during ATR Detection(clock prescaling) - between 2 states where clock stop is allowed
        /// resetLowTime=11,Reset low time for Reset low ATR Detect (activated with baudRateDivider at 0 only)
        /// enableFilter=13,to Activate debouncing noise technique (Maxtor)
        /// errorSignalHandling=14,to Activate or not the error signal handling
        /// characterWaitingTime =15,Character waiting time in relation with Smart Card Etu : formula=(CWI-TCHAR)/(ETU)
        /// blockWaitingTime =16,Bloc transfer waiting time in relation with Smart Card Etu : formula=(BWI-TCHAR)/(ETU)
        /// workWaitingtime =17,Work waiting time in relation with Smart Card Etu : formula=(WWI-TCHAR)/(ETU)
        /// blockGuardTime=18,Minimum guard time in relation with Smart Card Etu
        /// extraGuardTime=19,Guardtime specific Read in ATR TA(i)
        /// handleInvConvention=20,to get the ATR convention automatically and switch to the selected convention mode
        /// inverseATR=21,Direct or Inverse coding for ATR determination
		/// </param>
		public virtual void ChangeProtocolParameters(uint paramType, uint paramValue)
        {
            string command = "CPCP";
                        
            // For the scalar overload the length field is always 0. The value follows it in
            // decimal.
            uint paramLength = 0;

            string stringToSend = command + SEPARATOR + m_couplerNumber + SEPARATOR + paramType + SEPARATOR +
                paramLength + SEPARATOR + paramValue + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "ChangeProtocolParameters. ParamType = " + paramType);
        }

		/// <summary>
		/// Fonction permettant de modifier les valeurs des différents paramètres de négociations.
		/// </summary>
		/// <param name="paramType"> Type de paramètres à changer. </param>
		/// <param name="frame"> Valeurs de la frame à envoyer.
		/// listWrite= 3, Write protection List available on TDA8029
		/// </param>
		public virtual void ChangeProtocolParameters(uint paramType, CFrame frame)
        {
            string command = "CPCP";
                       
            string stringToSend;
            // Type 3 puts the byte count before the hex data. Every other type puts the hex data
            // first and the count last, so the field order depends on the type.
            if (paramType != 3)
            {
                // Only the first NBBytes of frame.Data are sent. frame must not be null.
                stringToSend = command + SEPARATOR + m_couplerNumber + SEPARATOR +
                   paramType + SEPARATOR + frame.Data.ConvertBytesToHexString(0, frame.NBBytes) + SEPARATOR + frame.NBBytes + END_LINE;
            }
            else
            {
                stringToSend = command + SEPARATOR + m_couplerNumber + SEPARATOR +
                   paramType + SEPARATOR + frame.NBBytes + SEPARATOR + frame.Data.ConvertBytesToHexString(0, frame.NBBytes) + END_LINE;
            }

            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "ChangeProtocolParameters. ParamType = " + paramType);
        }

        /// <summary>
        /// Taille maximale du champs d'information (en octets) de cette carte.
        /// </summary>
        public byte IFSCValue
        {
            // The cast to byte keeps only the low 8 bits of the returned value. For example, 300
            // would read as 44.
            get { return (byte)GetProtocolParameters(1); }
            set { ChangeProtocolParameters(1, value); }
        }

        /// <summary>
        /// Taille maximale du champs d'information (en octets) du périphérique de communication.
        /// </summary>
        public byte IFSDValue
        {
            get { return (byte)GetProtocolParameters(2); }
            set { ChangeProtocolParameters(2, value); }
        }

        /// <summary>
        /// Temps d’attente par le terminal de l’ATR après que le coupleur ait mis la carte sous tension
        /// en unité ETU. Par défaut cette valeur vaut 400.
        /// </summary>
        public int InitialWaitingTime
        {
            // The int and uint casts here reinterpret values above int.MaxValue as negative, and
            // negative values written through the setter as large unsigned values.
            get { return (int)GetProtocolParameters(4); }
            set { ChangeProtocolParameters(4, (uint)value); }
        }

        /// <summary>
        /// Bloc transfer waiting time. Par défaut cela vaut BWT = 9600.
        /// </summary>
        public uint BlockWaitingTime
        {
            get { return GetProtocolParameters(16); }
            set { ChangeProtocolParameters(16, value); }
        }

        /// <summary>
        /// Character waiting time. Par défaut cela vaut CWT = 955.
        /// </summary>
        public uint CharacterWaitingTime
        {
            get { return GetProtocolParameters(15); }
            set { ChangeProtocolParameters(15, value); }
        }


        public uint WorkWaitingTime
		{
			get { return GetProtocolParameters(17); }
            set { ChangeProtocolParameters(17, value); }
        }

        /// <summary>
        /// Block guard time, minimum delay in ETU between 2 STARTs bits on different APDU block 
        /// (it= 22, by default sentby Smart Card) Include Characters Guard Time. By default BGT = 16.
        /// </summary>
        public int BlockGuardTime
        {
            get { return (int)GetProtocolParameters(18); }
            set { ChangeProtocolParameters(18, (uint)value); }
        }

        /// <summary>
        /// Guard time specific, read in the ATR (if available). By default extra guard time equals 0.
        /// </summary>
        public int ExtraGuardTime
        {
            get { return (int)GetProtocolParameters(19); }
            set { ChangeProtocolParameters(19, (uint)value); }
        }


		/// <summary>
		/// Character number to receive in ATR detection process (ES2 specific).
		/// </summary>
		public uint AwaitedATRCharNumber
		{
			get { return GetProtocolParameters(5); }
			set { ChangeProtocolParameters(5, value); }
		}

        /// <summary>
        /// Divider value with 372 to configure the communication.
        /// <ul>
        /// <li> Setting a value of 93, it obtains a value of 4 which is subtracted from 31 to give F = 27. </li>
        /// <li> Setting a value of 623, it obtains a value of 251 which is subtracted from 31 to give F = 620. </li>
        /// </ul>
        /// </summary>
        public int InitialETU
        {
            // Parameter 6 is read and written here, although the documented type list goes from 5
            // to 7.
            get { return (int)GetProtocolParameters(6); }
            set { ChangeProtocolParameters(6, (uint)value); }
        }

        /// <summary>
        /// Max clock that can be stopped in the ATR.
        /// </summary>
        public int MaxClkAtr
        {
            get { return (int)GetProtocolParameters(10); }
            set { ChangeProtocolParameters(10, (uint)value); }
        }

        /// <summary>
        /// Reset low time value if activated with baudRateDivider to 0x00. Par défaut cela vaut 190.
        /// </summary>
        public int ResetLowTime
        {
            get { return (int)GetProtocolParameters(11); }
            set { ChangeProtocolParameters(11, (uint)value); }
        }
				
		/// <summary>
        /// Option pour activer le signal d'erreur sur une erreur de signalement de protocole.
        /// </summary>
        public Boolean ErrorSignalHandling
        {
            // The value is converted through OnOffToBool and BoolToOnOff, so the coupler's on and
            // off encoding stays inside those helpers.
            get { return GetProtocolParameters(14).OnOffToBool(); }
            set { ChangeProtocolParameters(14, value.BoolToOnOff()); }
        }

        /// <summary>
        /// Deactivate the SmartCard.
        /// </summary>
        public void IsoDeactivate()
        {
            string command = "ISDA";
            string stringToSend = command + SEPARATOR + m_couplerNumber + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "IsoDeactivate");
        }

        /// <summary>
        /// Fixer le ‘guard time’ pour une structure du protocole T=0 (Voir aussi fonction BlockGuardTime pour la gestion du paramètre guard time).
        /// </summary>
        /// <param name="etu"> ETU time of the guard time (generaly 1)</param>
        /// <param name="clock"> CLK unit time of the guard time </param>
        public void SetGuardTime(int etu, int clock)
        {
            string command = "CPSK";
            string stringToSend = command + SEPARATOR + m_couplerNumber + SEPARATOR + etu + SEPARATOR + clock + END_LINE;
            string data = m_device.SendString(stringToSend);
            CParseResult result = CParser.Parse(data);

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComIso", "SetGuardTime");
        }

        /// <summary>
        /// Purge des flux de données en réception et/ou transmission, HORS canal IO.
        /// </summary>
        public void Flush(EIoFlushFlag flag)
        {
            string command = "IOFL";
            // The flag is sent as its enum integer value.
            string stringToSend = command + SEPARATOR + m_couplerNumber + SEPARATOR + (int)flag + END_LINE;
            string data = m_device.SendString(stringToSend);

            CParseResult result = CParser.Parse(data);
            // This uses the label "CComIso", unlike the "ComIso" label used by the other methods.
            CErrorManager.ManageErrorCode(result.ErrorCode, "CComIso", "Flush");
        }
        #endregion
    }
}
