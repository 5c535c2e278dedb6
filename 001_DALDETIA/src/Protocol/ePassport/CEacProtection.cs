namespace DALDETIA.Protocol.ePassport
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Numerics;
    using System.Text;
    using DALDETIA.Protocol.ePassport.Enums;
    using DALDETIA.SmartCard;
    using DALDETIA.SmartCard.P7816_4;
    using DALDETIA.SmartCard.ePassport;
    using DALDETIA.Tools;
    using EAlgorithm = DALDETIA.Protocol.ePassport.Enums.ETAAlgorithm;

    /// <summary>
    /// This class implement the EAC Protection mechanism ( Chip Authentication and Terminal Authentication) to be performed on an ePassport. This class
    /// holds all required logic, and call all required subroutine.  The EAC mechanism is made of the  Chip Authentication and the Terminal Authentication
    /// 
    /// The EAC Chip Authentication allow defending against passport replay attack (data retrieved from passport without the user.) 
    /// DH or ECDH key exchange is used based upon EF.DG14 information
    /// The EAC Terminal Authentication allow defending against unauthorized user attempting to read data. PKI infrastructure is used to authenticate the terminal
    /// </summary>
    public class CEacProtection : CAbstractProtectionProtocol
    {
        private const bool ENCRYPT = true;
        private const bool DECRYPT = false;

        // Original interface through the passport is connected
        private IR14443 m_protocolInterface;
        // Protocol Protection Interface (BAC, PACE, EAC, No)
        private IProtectionProtocol m_protectionProtocol;

        // Elementary File DG1 : used to build MRZ
        private CEF_DG1 m_efDG1;
        // Elementary File DG14 : contains info for EAC protocol
        private CEF_DG14 m_efDG14;
        // Elementary File CVCA : contains info for ePassport CSCA
        private CEF_CVCA m_efCVCA;
        // File Certificate : contains DV certificate
        private CCertificate m_dvCertificate;
        // File Certificate : contains IS certificate
        private CCertificate m_isCertificate;
        // File Certificate : contains PrivateKey for IS
        private CPrivateKeyFile m_privateKeyFile;

        private string m_dvCertificateFullPath;
        private string m_isCertificateFullPath;
        private string m_privateKeyFullPath;
        private string m_mrzInformation;

        private CEac m_eac;

        private int m_currenApduIndex;

        /// <summary>
        /// Gets the EAC protection protocol object.
        /// </summary>
        /// <value>The protection protocol.</value>
        public override IProtectionProtocol ProtectionProtocol
        {
            get
            {
                // This stays null until PerformProtection has created the CEac object. After that
                // it returns the object that owns the EAC session keys.
                return m_eac;
            }
        }

        /// <summary>
        /// Start EAC protection (Chip Authentication followed by Terminal Authentication)
        /// </summary>
        /// <param name="protocolInterface">Composition of <see cref="IStructApdu"/> and <see cref="IStructAtr"/></param>
        /// <param name="args">Parameter object type. In our cas, this is a object specific to EAC or DAC.</param>
        /// <exception cref="System.ArgumentException">EacArgs must be set, and the first access already done</exception>
        /// <exception cref="Exception">No Data got from card in response to Read xxx</exception>
        public override void PerformProtection(IR14443 protocolInterface, CAbstractProtectionArgs args)
        {
            // A caller passing any other args subtype gets null from the cast and ends up with
            // ArgumentNullException rather than an invalid-cast error.
            CEacProtectionArgs eacArgs = args as CEacProtectionArgs;
            if (eacArgs == null)
            {
                throw new ArgumentNullException("eacArgs");
            }

            // The first-access object must already hold live session keys. Chip Authentication
            // sends its first command under those keys and derives the new EAC keys from them.
            if (eacArgs.FirstAccessAlgorithm == null)
            {
                throw new ArgumentException("The FirstAccessAlgorithm class must be set, and the protection already done", "eacArgs");
            }

            m_protocolInterface = protocolInterface;
            m_protectionProtocol = eacArgs.FirstAccessAlgorithm;
            m_dvCertificateFullPath = eacArgs.DVCertificateFullPath;
            m_isCertificateFullPath = eacArgs.ISCertificateFullPath;
            m_privateKeyFullPath = eacArgs.PrivateKeyFullPath;
            m_mrzInformation = eacArgs.MrzInformation;

            // Raise events. Used in Proxy to send Progress text
            m_currenApduIndex = 0;

            // A new CEac is created on every call, so keys from an earlier run are never reused.
            m_eac = new CEac();

            // Read some data files resulting from first access : EF.DG1 & EF.DG14 & EF.CVCA
            GetEF_DG1();
            // The chip authentication parameters come from DG14, so DG14 must be read before
            // PerformChipAuthentication.
            GetEF_DG14();
            GetEF_CVCA();

            // Read terminal information and keys
            GetDVCertificate();
            // Both certificates must be loaded before the private key. GetPrivateKey reads the
            // algorithm from the DV certificate and the ECDSA point from the IS certificate.
            GetISCertificate();
            GetPrivateKey();

            // Checking some data
            CheckCVCA_CAR();
            // All file and certificate checks run before the first EAC command. Mismatched files
            // therefore fail without changing the chip's security state.
            CheckDV_CHR();
            CheckISKeys();

            CEACAuthentication chipAuth = m_efDG14.ChipAuthentication;
            CEACAuthentication terminalAuth = m_privateKeyFile.TerminalAuthentication;
            // Both authentication objects are converted before any key generation or signing uses
            // them.
            chipAuth.TransformValuesInBigNumber();
            terminalAuth.TransformValuesInBigNumber();

            // Chip Authentication (CA)
                // Sending relevant data, including optional public key part of ephemeral keyset for the generation of the shared secret
                // Receiving relevant data, including the public key part of the keyset of the chip for the generation of the shared secret
                // Generating the shared secret on the basis of its own keyset of private and public key and the received public key and system parameters
                // Reconstruct session keys from shared secret

            PerformChipAuthentication(chipAuth);
                                    
            // Terminal Authentication (TA)
                // PCD sends certificate(s) of a set of domain parameters (MSE-Set-DST) and current certification authority (PSO-Verify Certificate)
                // PCD sends certificate(s) of intermediate CVCs (MSE-Set-DST followed by PSO-Verify Certificate), if there is any, via the ISO 7816 secure messaging of the CA protocol
                // PCD sends requested access rights of its terminal certificate (MSE-Set-AT) to chip. If the key reference is already selected via the CA procedure this reference is confirmed by MSE-Set-AT
                // Chip sends a nonce with GetChallenge command based on the sent and accessible chip authentication data
                // PCD sends the signed authentication token using this nonce based on the sent and accessible chip authentication data via the ISO 7816 external authenticate command

            PerformTerminalAuthentication(chipAuth, terminalAuth);
        }

        /// <summary>
        /// Read relevant data from Passport to EF.DG1
        /// </summary>
        private void GetEF_DG1()
        {
            m_efDG1 = new CEF_DG1(m_protectionProtocol, m_protocolInterface);
            // Every command the file reader sends goes through RaiseActionBeforeSendApdu. This
            // keeps the progress index continuous with the EAC commands that follow.
            m_efDG1.ActionBeforeSendApdu = new EventHandler<ActionOnApduEventArgs>(RaiseActionBeforeSendApdu);
            m_efDG1.GetCompleteData();
        }

        /// <summary>
        /// Read relevant data from Passport to EF.DG14
        /// </summary>
        private void GetEF_DG14()
        {
            m_efDG14 = new CEF_DG14(m_protectionProtocol, m_protocolInterface);
            m_efDG14.ActionBeforeSendApdu = new EventHandler<ActionOnApduEventArgs>(RaiseActionBeforeSendApdu);
            m_efDG14.GetCompleteData();
        }

        /// <summary>
        /// Read relevant data from Passport to EF.CVCA
        /// </summary>
        private void GetEF_CVCA()
        {
            m_efCVCA = new CEF_CVCA(m_protectionProtocol, m_protocolInterface);
            m_efCVCA.ActionBeforeSendApdu = new EventHandler<ActionOnApduEventArgs>(RaiseActionBeforeSendApdu);
            m_efCVCA.GetCompleteData();
        }

        /// <summary>
        /// Load and parse DV terminal certificate
        /// </summary>
        private void GetDVCertificate()
        {
            m_dvCertificate = new CCertificate(m_dvCertificateFullPath, "DV Certificate");
            m_dvCertificate.GetCompleteData();
        }

        /// <summary>
        /// Load and parse IS terminal certificate
        /// </summary>
        private void GetISCertificate()
        {
            m_isCertificate = new CCertificate(m_isCertificateFullPath, "IS Certificate");
            m_isCertificate.GetCompleteData();
        }

        /// <summary>
        /// Load and parse terminal private key
        /// ECDSA public key X and Y are not stored in the private key file, so load them from IS certificate
        /// </summary>
        private void GetPrivateKey()
        {
            // The DV certificate's algorithm decides how the key file is parsed, so the DV
            // certificate must be loaded first.
            m_privateKeyFile = new CPrivateKeyFile(m_privateKeyFullPath, m_dvCertificate.TAAlgorithm);
            m_privateKeyFile.GetCompleteData();

            // An ECDSA key file has no public point, so X and Y are copied from the IS
            // certificate. The copy is skipped when the key object is not the ECDSA type.
            if (m_isCertificate.TAAlgorithm == EAlgorithm.ECDSA)
            {
                CTerminalAuthenticationECDSA ecdsa = m_privateKeyFile.TerminalAuthentication as CTerminalAuthenticationECDSA;
                if (ecdsa != null)
                {
                    ecdsa.PrivateKey_X = m_isCertificate.ECDSA_PK_X; 
                    ecdsa.PrivateKey_Y = m_isCertificate.ECDSA_PK_Y;
                }
            }
        }

        /// <summary>
        /// Compare DV_CAR from DV certificate and CVCA_CAR from EF.CVCA.
        /// Raise an Exception if there are different.
        /// This avoids using systematically Country CVCA Link certificate
        /// </summary>
        private void CheckCVCA_CAR()
        {
            // The comparison is byte by byte, so the lengths must match too. SequenceEqual throws
            // if either CAR is null.
            if (!m_dvCertificate.CAR.SequenceEqual(m_efCVCA.CAR))
            {
                throw new Exception("CVCA_CAR (in EF.CVCA) is different than DV_CAR (in DV file)");
            }
        }

        /// <summary>
        /// Compare DV_CHR from DV certificate and IS_CAR from IS certificate.
        /// Raise an Exception if there are different.
        /// </summary>
        private void CheckDV_CHR()
        {
            // This ties the IS certificate to the DV certificate that will be verified just before
            // it on the chip.
            if (!m_dvCertificate.CHR.SequenceEqual(m_isCertificate.CAR))
            {
                throw new Exception("DV_CHR (in DV file) is different than IS_CAR (in IS file)");
            }
        }

        /// <summary>
        /// Compare Public Key extracted from IS certificate and from private key file.
        /// RSA: Compare RSA Modulus n and RSA Exponent e.
        /// ECDSA: No check.
        /// </summary>
        private void CheckISKeys()
        {
            // Any algorithm other than ECDSA is handled as RSA here, and both the modulus and the
            // exponent must match.
            if (m_dvCertificate.TAAlgorithm != EAlgorithm.ECDSA)
            {
                if (!m_eac.CompareBigNumber(m_isCertificate.RSA_N, m_privateKeyFile.RSA_N))
                {
                    throw new Exception("RSA Modulus n in IS file is different than RSA Modulus n in Private Key file");
                }

                if (!m_eac.CompareBigNumber(m_isCertificate.RSA_E, m_privateKeyFile.RSA_E))
                {
                    throw new Exception("RSA Exponent e in IS file is different than RSA Exponent e in Private Key file");
                }
            }
        }

        /// <summary>
        /// Performe the Chip Authentication. 
        /// </summary>
        /// <param name="chipAuth">Object containing data read relative to Chip Authentication protocol.</param>
        private void PerformChipAuthentication(CEACAuthentication chipAuth)
        {            
            // Sending relevant data, including optional public key part of ephemeral keyset for the generation of the shared secret
            // Receiving relevant data, including the public key part of the keyset of the chip for the generation of the shared secret
            // Generating the shared secret on the basis of its own keyset of private and public key and the received public key and system parameters
            // Reconstruct session keys from shared secret

            // Generate the Ephemeral (temporary) Key
            chipAuth.GenerateEphemeralKey();

            // Inform the chip that we'll use the AES and New Keys (MSE : Set KAT command)
            this.SendMSE_SetKat(chipAuth);

            // Generate the Shared Secret
            byte[] sharedSecret = chipAuth.GenerateSharedSecret();

            // Compute new Encryption and MAC Session Keys
            m_eac.EacComputeSessionKeys(m_protectionProtocol.SessionKeys, sharedSecret);
        }

        /// <summary>
        /// Performe the Terminal Authentication. 
        /// </summary>
        /// <param name="chipAuth">Object containing data read relative to Chip Authentication protocol.</param>
        /// <param name="terminalAuth">Object containing the terminal private key file retrieved and terminal certificate extracted.</param>
        private void PerformTerminalAuthentication(CEACAuthentication chipAuth, CEACAuthentication terminalAuth)
        {
            // PCD sends certificate(s) of a set of domain parameters (MSE-Set-DST) and current certification authority (PSO-Verify Certificate)
            // PCD sends certificate(s) of intermediate CVCs (MSE-Set-DST followed by PSO-Verify Certificate), if there is any, via the ISO 7816 secure messaging of the CA protocol
            // PCD sends requested access rights of its terminal certificate (MSE-Set-AT) to chip. If the key reference is already selected via the CA procedure this reference is confirmed by MSE-Set-AT
            // Chip sends a nonce with GetChallenge command based on the sent and accessible chip authentication data
            // PCD sends the signed authentication token using this nonce based on the sent and accessible chip authentication data via the ISO 7816 external authenticate command

            // Inform Passport of the CVCA Public Key for Domain Terminal (MSE: Set DST)
            this.SendMSE_SetDST(false);

            // Verify the CVCA (loaded from country certificate link) with his Public Key (which MUST be on passport) (PSO: Verify Certificate)
            this.SendPSO_VerifyCertificate(false);

            // Inform Passport of the DV Public Key for Domain Terminal (MSE: Set DST)
            this.SendMSE_SetDST(true);

            // Verify the DV (loaded from either DV Certificate) with his Public Key (which MUST be on passport via CVCA) (PSO: Verify Certificate)
            this.SendPSO_VerifyCertificate(true);

            // Set internally  in the passport the authorization to access restricted files (due to Protection Terminal)
            this.SendMSE_SetAT();

            // Terminal Authentication (needs a challenge from the passport)
            byte[] rnd_picc = this.SendGetChallenge();

            // Terminal generates a signature (terminal private key)
            byte[] signature_pcd = this.GenerateSignature(chipAuth, terminalAuth, rnd_picc);

            // Terminal sends signature to Passport to verify it with CVCA or DV Terminal Public Key
            this.SendExternalAuthenticate(signature_pcd);
        }

        /// <summary>
        /// Sends the command to read passport DG3 and NEED TO HAVE IS CERTIFICATE
        /// </summary>
        private void SendEFDG3()
        {
            byte[] EF_DG3 = new byte[] { 0x01, 0x03 };

            CEPassportSecureMessaging send = new CEPassportSecureMessaging(m_eac, CPluginProtocol.INS_SELECT, 0x02, 0x0C, EF_DG3, 0x10000);
            CRApdu recv = m_protocolInterface.SendAPDU(send);

            CEPassportSecureMessagingResponse res = new CEPassportSecureMessagingResponse(m_eac, recv.DataOut, recv.Sw1, recv.Sw2);
        }

        /// <summary>
        /// Sends an External Authenticate command to the passport with the signature of the challenge.
        /// </summary>
        /// <param name="signature">Signature to verfiy.</param>
        private void SendExternalAuthenticate(byte[] signature)
        {
            byte[] commandData = signature;

            CEPassportSecureMessaging send = new CEPassportSecureMessaging(m_eac, CPluginProtocol.INS_EXTERNAL_AUTHENTICATE, 0x00, 0x00, commandData, 0);
            // The index is incremented before the event is raised, so listeners see numbers
            // starting at 1 and shared with the file reads.
            m_currenApduIndex++;
            RaiseEvent(new ActionOnApduEventArgs(m_currenApduIndex));
            CRApdu recv = m_protocolInterface.SendAPDU(send);
            CEPassportSecureMessagingResponse res = new CEPassportSecureMessagingResponse(m_eac, recv.DataOut, recv.Sw1, recv.Sw2);

            // Any status other than exactly 90 00 throws, including warning statuses.
            if (res.Sw1 != CPluginProtocol.SW1_OPERATION_OK || res.Sw2 != 0)
            {
                throw new Exception("Status Word of ExternalAuthenticate response not 90 00: Status Word = " + res.SW);
            }
        }

        /// <summary>
        /// Sends the MSE (Set KAT) command to the passport with the OID of the KeyAgreement Algorithm (DH / ECDH).
        /// </summary>
        /// <param name="chipAuth">The object containg data of the Chip Authentication protocol.</param>
        private void SendMSE_SetKat(CEACAuthentication chipAuth)
        {
            byte[] commandData = chipAuth.GetSetKatData();

            // MSE Set KAT is still wrapped with the first-access keys because the EAC keys do not
            // exist yet. Every later command uses m_eac.
            CEPassportSecureMessaging send = new CEPassportSecureMessaging(m_protectionProtocol, CPluginProtocol.INS_MANAGE_SECURITY_ENVIRONMENT, 0x41, 0xA6, commandData, 0);
            m_currenApduIndex++;
            RaiseEvent(new ActionOnApduEventArgs(m_currenApduIndex));
            CRApdu recv = m_protocolInterface.SendAPDU(send);
            CEPassportSecureMessagingResponse res = new CEPassportSecureMessagingResponse(m_protectionProtocol, recv.DataOut, recv.Sw1, recv.Sw2);

            if (res.Sw1 != CPluginProtocol.SW1_OPERATION_OK || res.Sw2 != 0)
            {
                throw new Exception("Status Word of ManageSecurityEnvironment (Set KAT) response not 90 00: Status Word = " + res.SW);
            }
        }

        /// <summary>
        /// Send the MSE (Set DST) command to the passport with the Compressed Facultative Authorization (CAR) of the CVCE or DV Certificate
        /// </summary>
        /// <param name="is_cert">True: DV Certificate, False: CVCA Certificate from country certificate link.</param>
        private void SendMSE_SetDST(bool is_cert)
        {
            // False sends the DV certificate's CAR, which names the CVCA key. True sends the IS
            // certificate's CAR, which was checked equal to the DV CHR.
            int car_length = 0;
            string datafile = string.Empty;

            if (!is_cert)
            {
                car_length = m_dvCertificate.CAR.Length;
                datafile = "(DV)";
            }
            else
            {
                car_length = m_isCertificate.CAR.Length;
                datafile = "(IS)";
            }

            // Layout is tag 0x83, one length byte, then the CAR. For example, a 16-byte CAR gives
            // 83 10 followed by 16 bytes, 18 bytes in total.
            byte[] commandData = new byte[car_length + 2];
            commandData[0] = 0x83;
            commandData[1] = (byte)car_length;

            for (int j = 0; j < car_length; j++)
            {
                if (!is_cert)
                {
                    commandData[2 + j] = m_dvCertificate.CAR[j];
                }
                else
                {
                    commandData[2 + j] = m_isCertificate.CAR[j];
                }
            }

            // P1 0x81 with P2 0xB6 selects the key that will verify the next certificate. Each
            // call must come directly before the matching PSO Verify Certificate.
            CEPassportSecureMessaging send = new CEPassportSecureMessaging(m_eac, CPluginProtocol.INS_MANAGE_SECURITY_ENVIRONMENT, 0x81, 0xB6, commandData, 0);
            m_currenApduIndex++;
            RaiseEvent(new ActionOnApduEventArgs(m_currenApduIndex));
            CRApdu recv = m_protocolInterface.SendAPDU(send);
            CEPassportSecureMessagingResponse res = new CEPassportSecureMessagingResponse(m_eac, recv.DataOut, recv.Sw1, recv.Sw2);

            if (res.Sw1 != CPluginProtocol.SW1_OPERATION_OK || res.Sw2 != 0)
            {
                throw new Exception("Status Word of ManageSecurityEnvironment (Set DST " + datafile + ") response not 90 00: Status Word = " + res.SW);
            }
        }

        /// <summary>
        /// Sends the Verification of the Certificate for CVCA or DV.
        /// </summary>
        /// <param name="is_cert">True: DV Certificate, False: CVCA Certificate from country certificate link.</param>
        private void SendPSO_VerifyCertificate(bool is_cert)
        {
            int body_length = 0;
            int sign_length = 0;
            string datafile = string.Empty;

            if (!is_cert)
            {
                body_length = m_dvCertificate.CertificatBody.Length;
                sign_length = m_dvCertificate.CertificatSignature.Length;
                datafile = "(DV)";
            }
            else
            {
                body_length = m_isCertificate.CertificatBody.Length;
                sign_length = m_isCertificate.CertificatSignature.Length;
                datafile = "(IS)";
            }

            // The certificate body is followed directly by its signature. For example, a 200-byte
            // body and a 64-byte signature give 264 bytes of command data.
            byte[] commandData = new byte[body_length + sign_length];

            for (int j = 0; j < body_length; j++)
            {
                if (!is_cert)
                {
                    commandData[j] = m_dvCertificate.CertificatBody[j];
                }
                else
                {
                    commandData[j] = m_isCertificate.CertificatBody[j];
                }
            }

            for (int j = 0; j < sign_length; j++)
            {
                if (!is_cert)
                {
                    commandData[body_length + j] = m_dvCertificate.CertificatSignature[j];
                }
                else
                {
                    commandData[body_length + j] = m_isCertificate.CertificatSignature[j];
                }
            }

            // P2 0xBE is Verify Certificate. It must follow the Set DST that named the key this
            // certificate was signed with.
            CEPassportSecureMessaging send = new CEPassportSecureMessaging(m_eac, CPluginProtocol.INS_PERFORM_SECURITY_OPERATION, 0x00, 0xBE, commandData, 0);
            m_currenApduIndex++;
            RaiseEvent(new ActionOnApduEventArgs(m_currenApduIndex));
            CRApdu recv = m_protocolInterface.SendAPDU(send);
            CEPassportSecureMessagingResponse res = new CEPassportSecureMessagingResponse(m_eac, recv.DataOut, recv.Sw1, recv.Sw2);

            if (res.Sw1 != CPluginProtocol.SW1_OPERATION_OK || res.Sw2 != 0)
            {
                throw new Exception("Status Word of ManageSecurityEnvironment (Set Verify Certificate " + datafile + ") response not 90 00: Status Word = " + res.SW);
            }
        }

        /// <summary>
        /// Sends the MSE (Set AT) command to the passport with the Compressed Facultative Authorization (CHR) of the IS Certificate.
        /// Changes the security on internal passport to access restricted files.
        /// </summary>
        private void SendMSE_SetAT()
        {
            // Same 0x83 length-value layout as Set DST, but carrying the IS CHR. P2 0xA4 sets the
            // authentication template for the coming External Authenticate.
            byte[] commandData = new byte[m_isCertificate.CHR.Length + 2];
            commandData[0] = 0x83;
            commandData[1] = (byte)m_isCertificate.CHR.Length;
            System.Buffer.BlockCopy(m_isCertificate.CHR, 0, commandData, 2, m_isCertificate.CHR.Length);

            CEPassportSecureMessaging send = new CEPassportSecureMessaging(m_eac, CPluginProtocol.INS_MANAGE_SECURITY_ENVIRONMENT, 0x81, 0xA4, commandData, 0);
            m_currenApduIndex++;
            RaiseEvent(new ActionOnApduEventArgs(m_currenApduIndex));
            CRApdu recv = m_protocolInterface.SendAPDU(send);
            CEPassportSecureMessagingResponse res = new CEPassportSecureMessagingResponse(m_eac, recv.DataOut, recv.Sw1, recv.Sw2);

            if (res.Sw1 != CPluginProtocol.SW1_OPERATION_OK || res.Sw2 != 0)
            {
                throw new Exception("Status Word of ManageSecurityEnvironment (Set Verify Certificate) response not 90 00: Status Word = " + res.SW);
            }
        }

        /// <summary>
        /// Launches the Get Challenge command and generates a 10 bytes Challenge Nonce for the protection terminal authentication.
        /// </summary>
        /// <returns>The 10 bytes Nonce.</returns>
        private byte[] SendGetChallenge()
        {
            CGetChallenge getChallenge = new CGetChallenge();
            getChallenge.Ne = 8;
            getChallenge.NoLc = true;

            CEPassportSecureMessaging send = new CEPassportSecureMessaging(m_eac, getChallenge.Ins, getChallenge.P1, getChallenge.P2, getChallenge.Command, getChallenge.Ne);
            m_currenApduIndex++;
            RaiseEvent(new ActionOnApduEventArgs(m_currenApduIndex));
            CRApdu recv = m_protocolInterface.SendAPDU(send);
            CEPassportSecureMessagingResponse res = new CEPassportSecureMessagingResponse(m_eac, recv.DataOut, recv.Sw1, recv.Sw2);

            if (res.Sw1 != CPluginProtocol.SW1_OPERATION_OK || res.Sw2 != 0)
            {
                throw new Exception("Status Word of GetChallenge response not 90 00: Status Word = " + res.SW);
            }

            // Only a response of exactly 10 bytes is accepted; any other length throws.
            if (res.NBBytes != 10)
            {
                throw new Exception("GetChallenge response not correct: Expected 10 bytes, got " + res.NBBytes + " bytes");
            }

            return res.DataOut;
        }

        /// <summary>
        /// Generates a Signature for the challenge that will be sent to the passport.
        /// </summary>
        /// <param name="chipAuth">Object containing data read relative to Chip Authentication protocol.</param>
        /// <param name="terminalAuth">Object containing the terminal private key file retrieved and terminal certificate extracted.</param>
        /// <param name="rnd_picc">The 10 bytes challenge nonce extracted from a get challenge call to the passport</param>
        /// <returns>The signature result to be send in the external authentication process.</returns>
        private byte[] GenerateSignature(CEACAuthentication chipAuth, CEACAuthentication terminalAuth, byte[] rnd_picc)
        {            
            ASCIIEncoding mrzASCIIEncoding = new ASCIIEncoding();
            // ASCII encoding maps each MRZ character to one byte.
            byte[] mrzBytes = mrzASCIIEncoding.GetBytes(m_mrzInformation);

            List<byte> valToHash = new List<byte>();

            byte[] hashedBytes = null;

            byte[] hashedValToHash;

            int sizeHashDataSHA;

            // Add MRZ (10 bytes)
            for (int j = 0; j < 10; j++)
            {
                // Only the first 10 MRZ bytes are used. A shorter MRZ string throws an index
                // exception here.
                valToHash.Add(mrzBytes[j]);
            }

            // Add Challenge (10 bytes)
            valToHash.AddRange(rnd_picc);

            // Add Ephemeral Hash (depending of CA algorithm. 20 to 40 bytes)
            valToHash.AddRange(chipAuth.HashPCD_Ephemeral);

            /////// Terminal Side
            // Hash Mrz and Challenge
            if (m_dvCertificate.SHAAlgorithm == ESHAAlgorithm.SHA_1)
            {
                // The DV certificate selects the hash: SHA-1 gives 20 bytes, SHA-224 gives 28 and
                // SHA-256 gives 32. Any other value throws before signing.
                hashedBytes = CHash.HashDataSHA_1(valToHash.ToArray());
                sizeHashDataSHA = 20;
            }
            else if (m_dvCertificate.SHAAlgorithm == ESHAAlgorithm.SHA_224)
            {
                hashedBytes = CHash.HashDataSHA_224(valToHash.ToArray());
                sizeHashDataSHA = 28;
            }
            else if (m_dvCertificate.SHAAlgorithm == ESHAAlgorithm.SHA_256)
            {
                hashedBytes = CHash.HashDataSHA_256(valToHash.ToArray());
                sizeHashDataSHA = 32;
            }
            else
            {
                throw new Exception("Hash algorithm invalid");
            }

            hashedValToHash = new byte[sizeHashDataSHA];
            System.Buffer.BlockCopy(hashedBytes, 0, hashedValToHash, 0, sizeHashDataSHA);

            // Crypt The hash with IS Private Key
            byte[] dstAT = terminalAuth.GetSignature(hashedBytes);

            return dstAT;
        }

        #region Eventing
        private void RaiseActionBeforeSendApdu(object sender, ActionOnApduEventArgs actionOnApduEventArgs)
        {
            // Progress events raised inside the file readers share this counter with the EAC
            // commands.
            m_currenApduIndex++;
            RaiseEvent(new ActionOnApduEventArgs(m_currenApduIndex));
        }
        #endregion
    }
}
