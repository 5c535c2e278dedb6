using System;
using System.Linq;
using System.Security.Cryptography;
using DALDETIA.SmartCard.ePassport;
using DALDETIA.SmartCard;
using System.Text;
using DALDETIA.SmartCard.P7816_4;
using DALDETIA.Tools;

namespace DALDETIA.Protocol.ePassport
{
    #region CBacProtection
    /// <summary>
    /// BAC Protection is the previous implementation of R14443 protection using BAC.
    /// </summary>
    public class CBacProtection : CAbstractProtectionProtocol
    {
        #region Constants
        /// <summary>
        /// Passed to AddPadding as its third argument. Both calls in this class use ENCRYPT, so
        /// data is padded before a MAC is computed over it.
        /// </summary>
        private const bool ENCRYPT = true;
        private const bool DECRYPT = false;
        #endregion

        #region Private Fields
        /// <summary>
        /// Protocol Interface. This is the output of Establish Connection.
        /// </summary>
        private IR14443 m_protocolInterface;

        /// <summary>
        /// The BAC Protection Protocol
        /// </summary>
        private CBac m_bac;
        #endregion

        #region Public Fields
        /// <summary>
        /// Return the Protection Protocol object.
        /// </summary>
        public override IProtectionProtocol ProtectionProtocol
        {
            get { return m_bac; }
        }
        #endregion

        /// <summary>
        /// Unpacks the BAC arguments. An explicit SelectPassportApdu takes precedence over the
        /// separate CLA/INS/P1/P2/data fields.
        /// </summary>
        public override void PerformProtection(IR14443 protocolInterface, CAbstractProtectionArgs args)
        {
            CBacProtectionArgs bac_args = args as CBacProtectionArgs;

            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // The MRZ string is the only source of the initial keys, so an empty value is rejected
            // before any APDU is sent.
            if (String.IsNullOrEmpty(bac_args.MrzInformation))
            {
                throw new ArgumentException("MrzInformation must be set to a valid value", "args");
            }

            // When SelectPassportApdu is set, the individual select fields are ignored even if
            // they were changed.
            if (bac_args.SelectPassportApdu != null)
            {
                PerformProtection(protocolInterface, bac_args.MrzInformation, bac_args.SelectPassportApdu, 
                    bac_args.PerformSelectLdsApplication);
            }
            else
            {
                PerformProtection(protocolInterface, bac_args.MrzInformation, bac_args.SelectPassportAppCla, bac_args.SelectPassportAppIns, 
                    bac_args.SelectPassportAppP1, bac_args.SelectPassportAppP2, bac_args.SelectPassportAppData, 
                    bac_args.PerformSelectLdsApplication);
            }
        }

        #region PerformProtection
        /// <summary>
        /// Performs the BAC Protection. 
        /// This function will select the passport application and then perform the Basic Access Control as described in the Passport Specification.
        /// The goal of the BAC Protection is to create the Kenc_a, Kenc_b, Kmac_a and Kmac_b keys from the MRZ information of the passport.
        /// </summary>
        /// <param name="protocolInterface">Object used to send APDU to the passport</param>
        /// <param name="mrzInformation"></param>
        /// <param name="selectPassportAppCla"></param>
        /// <param name="selectPassportAppIns"></param>
        /// <param name="selectPassportAppP1"></param>
        /// <param name="selectPassportAppP2"></param>
        /// <param name="selectPassportAppData"></param>
        private void PerformProtection(IR14443 protocolInterface, string mrzInformation, byte selectPassportAppCla, byte selectPassportAppIns, 
            byte selectPassportAppP1, byte selectPassportAppP2, byte[] selectPassportAppData, bool performSelectLdsApp)
        {
            // Builds the SELECT command from its separate bytes, then continues through the CCApdu
            // overload.
            PerformProtection(protocolInterface, mrzInformation, new CCApdu(selectPassportAppCla, selectPassportAppIns, selectPassportAppP1, selectPassportAppP2, selectPassportAppData, 0), 
                performSelectLdsApp);
        }

        /// <summary>
        /// Performs the BAC Protection. 
        /// This function will select the passport application and then perform the Basic Access Control as described in the Passport Specification.
        /// The goal of the BAC Protection is to create the Kenc_a, Kenc_b, Kmac_a and Kmac_b keys from the MRZ information of the passport.
        /// </summary>
        /// <param name="protocolInterface">Object used to send APDU to the passport</param>
        /// <param name="mrzInformation"></param>
        /// <param name="selectPassportApdu"></param>
        private void PerformProtection(IR14443 protocolInterface, string mrzInformation, CCApdu selectPassportApdu, bool performSelectLdsApp)
        {
            if (protocolInterface == null)
            {
                throw new ArgumentNullException("protocolInterface");
            }

            byte[] KSeed;

            ASCIIEncoding ascii_encoding = new ASCIIEncoding();
            byte[] m_ms = ascii_encoding.GetBytes(mrzInformation);
            // The length is checked on the ASCII-encoded bytes. For example, 9 document number
            // characters + 1 check digit + 6 birth date digits + 1 check digit + 6 expiry digits +
            // 1 check digit = 24.
            if (m_ms.Length != 24) // From 9303: Length of m must be 24 digits, m is the MRZ information
            {
                throw new ArgumentException("Length of mrzInformation invalid: it must be 24 digits", "mrzInformation");
            }

            #region Initialization
            // State is replaced on every call. A new CBac is created, so keys and SSC from a
            // previous run are never reused.
            m_protocolInterface = protocolInterface;
            m_bac = new CBac();
            // Step counter reported through RaiseEvent. Its numbering shifts by one when the
            // SELECT step is skipped.
            int x = 0;
            #endregion

            #region SELECT MRTD Application
            // When this is false, the chip must already be in the LDS application, otherwise GET
            // CHALLENGE goes to the wrong application.
            if (performSelectLdsApp)
            {
                x++;
                CCApdu select_app_apdu = selectPassportApdu;
                RaiseEvent(new ActionOnApduEventArgs(x));
                SelectPassportApplication(m_protocolInterface, select_app_apdu);
            }
            #endregion

            #region Get K seed
            // SHA-1 gives 20 bytes. Only the first 16 are kept as Kseed, so bytes 16..19 of the
            // hash are discarded.
            KSeed = CHash.HashDataSHA_1(m_ms);
            byte[] KSeed_bac = new byte[16];
            System.Array.Copy(KSeed, KSeed_bac, 16);
            Debug_WriteBytesInConsole(KSeed_bac, "KSeed");

            Get_ka_and_kb(KSeed_bac, m_bac, false);
            #endregion

            #region GET CHALLENGE
            x++;
            RaiseEvent(new ActionOnApduEventArgs(x));
            // RND.ICC is exactly 8 bytes, as enforced by SendGetChallenge.
            byte[] RND_ICC = SendGetChallenge();
            // Get RND.IFD and K.ifd (random)
            byte[] RND_IFD;
            byte[] Kifd;
            // Fresh random values are drawn on every run. RND.IFD must be kept unchanged until the
            // echo check after MUTUAL AUTHENTICATE.
            FindRndIfdAndKifd(out RND_IFD, out Kifd);

            // S (RND.IFD + RND.ICC + Kifd)
            byte[] S = new byte[8 + 8 + 16];
            // S layout: bytes 0..7 RND.IFD, 8..15 RND.ICC, 16..31 Kifd, which makes 32 bytes in
            // total.
            System.Array.Copy(RND_IFD, S, 8);
            System.Array.Copy(RND_ICC, 0, S, 8, 8);
            System.Array.Copy(Kifd, 0, S, 16, 16);
            Debug_WriteBytesInConsole(S, "S (RND.IFD + RND.ICC + Kifd)");

            // Eifd = Encipher S with key Kenc
            byte[] Eifd;
            // Eifd is expected to be 32 bytes, the same size as S. The copy into mutualAuthCmdData
            // below reads exactly 32 bytes.
            Eifd = m_bac.EncryptData(S, false);

            // Mifd = Compute mac over Eifd with key Kmac
            byte[] S_padded = m_bac.AddPadding(Eifd, 32, ENCRYPT); // Eifd is padded with pad method 2
            Debug_WriteBytesInConsole(Eifd, "Eifd");
            byte[] Mifd;
            Mifd = m_bac.CalculateMAC(S_padded, false);
            Debug_WriteBytesInConsole(Mifd, "Mifd");

            // Compose the cmdData for the MUTUAL AUTHENTICATE APDU
            // cmdData = Eifd + Mifd
            byte[] mutualAuthCmdData = new byte[32 + 8];
            // Command data layout: bytes 0..31 Eifd, bytes 32..39 the 8-byte Mifd.
            System.Array.Copy(Eifd, mutualAuthCmdData, 32);
            System.Array.Copy(Mifd, 0, mutualAuthCmdData, 32, 8);
            #endregion

            #region MUTUAL AUTHENTICATE
            x++;
            RaiseEvent(new ActionOnApduEventArgs(x));
            byte[] mutual_auth_resp = SendMutualAuthenticate(mutualAuthCmdData); // Data is Eicc + Micc 

            // cmdData = Eicc + Micc
            byte[] Eicc = new byte[32];
            byte[] Micc = new byte[8];
            // The response is always 40 bytes here, because SendMutualAuthenticate throws
            // otherwise. It splits into 32 bytes of Eicc and 8 bytes of Micc.
            System.Array.Copy(mutual_auth_resp, Eicc, 32);
            System.Array.Copy(mutual_auth_resp, 32, Micc, 0, 8);

            // Verify Micc
            bool authenticated = AuthenticateData(Eicc, Micc);
            if (!authenticated)
            {
                throw new Exception("Micc received is different from Micc calculated. Data received not authenticated.");
            }

            // Decipher Eicc
            byte[] R = new byte[32];
            // R mirrors S from the card side: bytes 0..7 RND.ICC, 8..15 RND.IFD, 16..31 Kicc.
            R = m_bac.DecryptData(Eicc, false);
            Debug_WriteBytesInConsole(R, "R");

            // Get RND.IFD received from card. The 2nd 8 bytes must be equal to RND.IFD send to the card
            byte[] RND_IFD_icc = new byte[8];
            System.Array.Copy(R, 8, RND_IFD_icc, 0, 8);
            // The echoed RND.IFD proves that the card decrypted this run's challenge. A mismatch
            // aborts before any session key is derived.
            authenticated = RND_IFD_icc.SequenceEqual(RND_IFD);
            if (!authenticated)
            {
                throw new Exception("RND.IFD received is different from RND.IFD generated. Data received not correctly enciphered.");
            }

            // Get Kicc (card) from cmdData
            byte[] S_icc = new byte[16];
            System.Array.Copy(R, 16, S_icc, 0, 16);
            // Get K seed
            for (int i = 0; i < 16; i++)
            {
                // The session seed is Kicc XOR Kifd. It overwrites the buffer that held the
                // MRZ-derived seed, so that seed is no longer available after this loop.
                KSeed_bac[i] = (byte)(S_icc[i] ^ Kifd[i]);
            }
            Debug_WriteBytesInConsole(KSeed_bac, "KSeed");
            #endregion

            #region Get Session Keys
            Get_ka_and_kb(KSeed_bac, m_bac, true);
            #endregion

            #region Set the SSC in CBac
            // SSC is only allocated if it does not exist yet. Because m_bac is recreated above,
            // this step always runs on a new CBac.
            if (m_bac.SSC == null)
            {
                m_bac.SSC = new byte[8];
            }
            // SSC = last 4 bytes of RND.ICC || last 4 bytes of RND.IFD. For example, RND.ICC
            // 11..18 and RND.IFD 21..28 give SSC 15 16 17 18 25 26 27 28.
            System.Array.Copy(RND_ICC, 4, m_bac.SSC, 0, 4);
            System.Array.Copy(RND_IFD, 4, m_bac.SSC, 4, 4);
            Debug_WriteBytesInConsole(m_bac.SSC, "SSC");
            #endregion
        }
        #endregion

        #region Private Protected Functions
        /// <summary>
        /// Send the APDU and catch the CFramingException
        /// </summary>
        /// <param name="apdu"></param>
        /// <returns></returns>
        private CRApdu SendApdu(CCApdu apdu)
        {
            // Passes exceptions from the protocol interface through unchanged. Status words are
            // checked by the callers.
            CRApdu rapdu = m_protocolInterface.SendAPDU(apdu);
            Debug_WriteAPDUExchangeInConsole(apdu, rapdu); 
            return rapdu;
        }

        /// <summary>
        /// Send the GetChallenge APDU and perform the associated Exception Handling.
        /// After a call to this function, it is guarantee that the buffer returned has 8 bytes.
        /// </summary>
        /// <returns>The response buffer with 8 bytes</returns>
        /// <exception cref="System.Exception">
        /// If the Status Word returned is not equal to 0x9000.
        /// or
        /// If the response buffer returned is not 8 bytes.
        /// </exception>
        private byte[] SendGetChallenge()
        {
            CGetChallenge get_challenge_command = new CGetChallenge();
            // Ne = 8 asks the chip for an 8-byte challenge. NoLc makes the command carry no Lc
            // byte.
            get_challenge_command.Ne = 8;
            get_challenge_command.NoLc = true;
            CRApdu rapdu = SendApdu(get_challenge_command);
            if (rapdu.Sw1 != 0x90 || rapdu.Sw2 != 0x00)
            {
                throw new Exception("Status Word of GetChallenge response not 90 00: Status Word = " + rapdu.SW);
            }
            // NBBytes counts the data plus the two status bytes, so 8 data bytes give 10.
            if (rapdu.NBBytes != 8 + 2)
            {
                throw new Exception("GetChallenge response not correct: Expected 10 bytes, got " + rapdu.NBBytes + " bytes");
            }
            return rapdu.Data;
        }

        /// <summary>
        /// Send the MutualAuthenticate APDU and perform the associated Exception Handling.
        /// After a call to this function, it is guarantee that the buffer returned has 40 bytes.
        /// </summary>
        /// <param name="cmd_data">MutualAuthenticate command data. The command data has 40 bytes</param>
        /// <returns>The response buffer with 40 bytes</returns>
        /// <exception cref="System.Exception">
        /// If the Status Word returned is not equal to 0x9000.
        /// or
        /// If the response buffer returned is not 40 bytes.
        /// </exception>
        private byte[] SendMutualAuthenticate(byte[] cmd_data)
        {
            // 40 bytes = 32-byte cipher text + 8-byte MAC, both in the command and in the expected
            // response.
            int datalenght = 40;

            CMutualAuthenticate mutual_auth_command = new CMutualAuthenticate(cmd_data, datalenght);
            CRApdu rapdu = SendApdu(mutual_auth_command);
            if (rapdu.Sw1 != 0x90 || rapdu.Sw2 != 0x00)
            {
                throw new Exception("Status Word of MutualAuthenticate response not 90 00: Status Word = " + rapdu.SW);
            }
            // 40 data bytes + 2 status bytes = 42. The message reports the total count including
            // the status bytes.
            if (rapdu.NBBytes != datalenght + 2)
            {
                throw new Exception("MutualAuthenticate response not correct: Expected 40 bytes, got " + rapdu.NBBytes + " bytes");
            }
            return rapdu.Data;
        }

        /// <summary>
        /// Computes the encryption keys (Kenc_a, Kenc_b) and authentication keys (Kmac_a, Kmac_b)
        /// from the KSeed variable passed as a parameter.
        /// The results will be stored in the properties Kenc_a, Kenc_b, Kmac_a and Kmac_b in the CBac class that has been passed as a parameter.
        /// </summary>
        /// <param name="KSeed">The K Seed (buffer of 16 bytes)</param>
        /// <param name="bac">The class CBac that must not be null</param>
        /// <param name="sessionKeys"></param>
        /// <exception cref="System.ArgumentNullException">
        /// If the CBac passed in parameter is null.
        /// </exception>
        private void Get_ka_and_kb(byte[] KSeed, CBac bac, bool sessionKeys)
        {
            // The key arrays are filled in place by Array.Copy. The selected CBac properties must
            // therefore already hold arrays of at least 8 bytes.
            if (bac == null)
            {
                throw new ArgumentNullException("bac");
            }
            byte[] dKSeedC = new byte[20];
            byte[] HashKSeedC = new byte[20];
            byte[] key_a, key_b, key_c, key_d;
            string prefix_key_a, prefix_key_b, prefix_key_c, prefix_key_d;

            // Writes either the session keys or the basic access keys into the same CBac.
            if (sessionKeys == true)
            {
                key_a = bac.KSenc_a;
                key_b = bac.KSenc_b;
                key_c = bac.KSmac_a;
                key_d = bac.KSmac_b;
                prefix_key_a = "KSenc_a";
                prefix_key_b = "KSenc_b";
                prefix_key_c = "KSmac_a";
                prefix_key_d = "KSmac_b";
            }
            else
            {
                key_a = bac.Kenc_a;
                key_b = bac.Kenc_b;
                key_c = bac.Kmac_a;
                key_d = bac.Kmac_b;
                prefix_key_a = "Kenc_a";
                prefix_key_b = "Kenc_b";
                prefix_key_c = "Kmac_a";
                prefix_key_d = "Kmac_b";
            }

            // Concat KSeed with C = "00000001"
            System.Array.Copy(KSeed, dKSeedC, 16);
            // Counter 00 00 00 01 derives the encryption keys, and 00 00 00 02 below derives the
            // MAC keys from the same 16-byte seed.
            dKSeedC[16] = 0;
            dKSeedC[17] = 0;
            dKSeedC[18] = 0;
            dKSeedC[19] = 1;
            // Hash (KSeed || 00000001)
            HashKSeedC = CHash.HashDataSHA_1(dKSeedC);
            Debug_WriteBytesInConsole(HashKSeedC, "Denc_hash");

            #region Get Kenc_a and Kenc_b
            // Of the 20-byte hash, bytes 0..7 become key a and bytes 8..15 become key b. Bytes
            // 16..19 are not used.
            System.Array.Copy(HashKSeedC, key_a, 8);
            System.Array.Copy(HashKSeedC, 8, key_b, 0, 8);

            // Sets the DES parity bit of each key byte. It must run after the copy, because the
            // copy overwrites the bytes.
            DALDETIA.SmartCard.ePassport.CAbstractProtectionProtocol.AdjustParity(key_a);
            DALDETIA.SmartCard.ePassport.CAbstractProtectionProtocol.AdjustParity(key_b);

            Debug_WriteBytesInConsole(key_a, prefix_key_a);
            Debug_WriteBytesInConsole(key_b, prefix_key_b);
            #endregion

            #region Get Kmac_a and Kmac_b
            // Concat KSeed with C = "00000002"
            System.Array.Copy(KSeed, dKSeedC, 16);
            dKSeedC[16] = 0;
            dKSeedC[17] = 0;
            dKSeedC[18] = 0;
            dKSeedC[19] = 2;
            // Hash (KSeed || 00000002)
            HashKSeedC = CHash.HashDataSHA_1(dKSeedC);
            Debug_WriteBytesInConsole(HashKSeedC, "Dmac_hash");

            System.Array.Copy(HashKSeedC, key_c, 8);
            System.Array.Copy(HashKSeedC, 8, key_d, 0, 8);

            DALDETIA.SmartCard.ePassport.CAbstractProtectionProtocol.AdjustParity(key_c);
            DALDETIA.SmartCard.ePassport.CAbstractProtectionProtocol.AdjustParity(key_d);

            Debug_WriteBytesInConsole(key_c, prefix_key_c);
            Debug_WriteBytesInConsole(key_d, prefix_key_d);
            #endregion
        }

        /// <summary>
        /// Authenticate the data Eicc and Micc
        /// </summary>
        /// <param name="Eicc"></param>
        /// <param name="Micc"></param>
        /// <returns></returns>
        protected bool AuthenticateData(byte[] Eicc, byte[] Micc)
        {
            bool val = true;
            //we first compute the correct MAC for Eicc
            //and after we compare the 64 bits with the ones received from the chip
            byte[] concat_padded_bytes = m_bac.AddPadding(Eicc, 32, ENCRYPT); // Data is Eicc padded with Method 2 => 32 bytes

            byte[] calculated_mac = m_bac.CalculateMAC(concat_padded_bytes, false);

            // Only the first Micc.Length bytes of the computed MAC are compared. A null MAC counts
            // as a failed check.
            val = calculated_mac != null && calculated_mac.Take(Micc.Length).SequenceEqual(Micc);

            return val;
        }

        /// <summary>
        /// Find RND.IFD and K.ifd.
        /// The RND.IFD and K.ifd are random.
        /// </summary>
        /// <param name="rnd_ifd"></param>
        /// <param name="kifd"></param>
        protected virtual void FindRndIfdAndKifd(out byte[] rnd_ifd, out byte[] kifd)
        {
            // Sizes match the layout of S: 8 random bytes for RND.IFD and 16 for Kifd.
            rnd_ifd = new byte[8];
            kifd = new byte[16];
            // A cryptographic generator is used because Kifd becomes half of the session key seed.
            using (RNGCryptoServiceProvider rnd_generator = new RNGCryptoServiceProvider())
            {
                rnd_generator.GetBytes(rnd_ifd);
                rnd_generator.GetBytes(kifd);
            }
        }
        #endregion

        #region Debug function
        /// <summary>
        /// Write C-APDU and R-APDU in the Console.
        /// </summary>
        /// <param name="capdu">C-APDU Command apdu</param>
        /// <param name="rapdu">R-APDU Response apdu</param>
        private void Debug_WriteAPDUExchangeInConsole(CCApdu capdu, CRApdu rapdu)
        {
        }

        /// <summary>
        /// Writes the bytes in parameter in the console with a specific prefix
        /// Used for debug purpose
        /// </summary>
        /// <param name="data"></param>
        /// <param name="prefix"></param>
        private void Debug_WriteBytesInConsole(byte[] data, string prefix)
        {
        }
        #endregion
    }
    #endregion
}
