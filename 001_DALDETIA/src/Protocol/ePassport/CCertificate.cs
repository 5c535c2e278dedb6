using System;
using System.Collections.Generic;
using System.Linq;

using Alphaleonis.Win32.Filesystem;
using DALDETIA.SmartCard.P7816_4;
using DALDETIA.Protocol.ePassport.Enums;

namespace DALDETIA.Protocol.ePassport
{
    /// <summary>
    /// Represents a certificate as defined in the "Common Terminal Interface Technical specification"
    /// http://www.csca-germany.de/fileadmin/content/dateien_neuerungen/cvcaterminalpasen.pdf
    /// </summary>
    public class CCertificate : IPassportFile
    {
        #region Private Fields

        /// <summary>
        /// Certificate's File Name
        /// </summary>
        private string m_fileName;

        /// <summary>
        /// Certificate's File Path
        /// </summary>
        private string m_fullPath;

        /// <summary>
        /// Certificate's List of DO that composed the whole Data
        /// </summary>
        private List<CDataObjectTLV> m_certDo;

        /// <summary>
        /// The certificate body as an array of bytes
        /// </summary>
        private byte[] m_certBody;

        /// <summary>
        /// <para>CAR (Certificate Authority Reference): links the signature in the certificate to the public key in the previous certificate. </para>
        /// <para>The CAR of cert_n-1 (link with dv_signature) should have the same value as the CAR of cert_n (dv_body).</para>
        /// </summary>
        private byte[] m_car;

        /// <summary>
        /// TA Algorithm used for this certificate
        /// </summary>
        private ETAAlgorithm m_taAlgoUsed;

        /// <summary>
        /// Hashing Algorithm used for this certificate
        /// </summary>
        private ESHAAlgorithm m_taShaUsed;

        /// <summary>
        /// EDDSA Public Key as an array of bytes
        /// </summary>
        private byte[] m_ecdsa_pk;

        /// <summary>
        /// EDSSA Public Key X Coordinate as an array of bytes
        /// </summary>
        private byte[] m_ecdsa_pk_x;

        /// <summary>
        /// EDSSA Public Key Y Coordinate as an array of bytes
        /// </summary>
        private byte[] m_ecdsa_pk_y;

        /// <summary>
        /// RSA modulus as an array of bytes
        /// </summary>
        private byte[] m_rsa_n;

        /// <summary>
        /// RSA exponent e as an array of bytes
        /// </summary>
        private byte[] m_rsa_e;

        /// <summary>
        /// CHR (Certificate Holder Reference): links the signature in the certificate to the public key in the next certificate.
        /// The CHR of cert_n-1 (link with public key) should have the same value as the CHR of cert_n.
        /// </summary>
        private byte[] m_chr;

        /// <summary>
        /// The certificate signature as an array of bytes
        /// </summary>
        private byte[] m_cert_sig;
        #endregion

        #region Constructors
        /// <summary>
        /// By default, the Certificate Path is empty
        /// </summary>
        public CCertificate()
        {
            // Parsed fields stay null until GetCompleteData succeeds. The file name is left null
            // unless the second constructor sets it.
            m_fullPath = String.Empty;
            m_certDo = null;
            m_certBody = null;
            m_ecdsa_pk = null;
            m_ecdsa_pk_x = null;
            m_ecdsa_pk_y = null;
            m_rsa_n = null;
            m_rsa_e = null;
            m_chr = null;
            m_cert_sig = null;
        }

        /// <summary>
        /// Constructor with a Certificate Path name in parameter.
        /// </summary>
        /// <param name="fullPath"></param>
        /// <param name="name"></param>
        public CCertificate(string fullPath, string name)
            : this()
        {
            // Only stores the path. The file is not read until GetCompleteData is called.
            m_fullPath = fullPath;
            this.m_fileName = name;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the certificate's path.
        /// </summary>
        /// <value>
        /// The certificate's path.
        /// </value>
        public string CertificateFullPath
        {
            get { return m_fullPath; }
            set { m_fullPath = value; }
        }

        /// <summary>
        /// Gets the TA Algorithm used for this certificate 
        /// </summary>
        public ETAAlgorithm TAAlgorithm
        {
            get { return m_taAlgoUsed; }
        }

        /// <summary>
        /// Gets the Hashing Algorithm used for this certificate 
        /// </summary>
        public ESHAAlgorithm SHAAlgorithm
        {
            get { return m_taShaUsed; }
        }

        /// <summary>
        /// <para>CAR (Certificate Authority Reference): links the signature in the certificate to the public key in the previous certificate.</para>
        /// <para> The CAR of cert_n-1 (link with dv_signature) should have the same value as the CAR of cert_n (dv_body).</para>
        /// </summary>
        /// <value>
        /// The CAR.
        /// </value>
        public byte[] CAR { get { return this.m_car; } }

        /// <summary>
        /// CHR (Certificate Holder Reference): links the signature in the certificate to the public key in the next certificate.
        /// The CHR of cert_n-1 (link with public key) should have the same value as the CHR of cert_n.
        /// </summary>
        /// <value>
        /// The CHR.
        /// </value>
        public byte[] CHR { get { return this.m_chr; } }

        /// <summary>
        /// Gets the RSA modulus as an array of bytes
        /// </summary>
        public byte[] RSA_N { get { return this.m_rsa_n; } }

        /// <summary>
        /// Gets the RSA Exponent e as an array of bytes
        /// </summary>
        public byte[] RSA_E { get { return this.m_rsa_e; } }

        /// <summary>
        /// Gets the ECDSA Public Key X Coordinate as an array of bytes
        /// </summary>
        public byte[] ECDSA_PK_X { get { return this.m_ecdsa_pk_x; } }

        /// <summary>
        /// Gets the ECDSA public Key Y Coordinate as an array of bytes
        /// </summary>
        public byte[] ECDSA_PK_Y { get { return this.m_ecdsa_pk_y; } }

        /// <summary>
        /// Gets the certificate body as an array of bytes
        /// </summary>
        public byte[] CertificatBody { get { return this.m_certBody; } }

        /// <summary>
        /// Gets the certificate signature as an array of bytes.
        /// </summary>
        public byte[] CertificatSignature { get { return this.m_cert_sig; } }
        #endregion

        #region Public Methods

        /// <summary>
        /// Read the certificate file (In the ePassport or the Path of the certificate) and retrieves all the data objects within.
        /// Then it parses these IDO structures to retrieve the certificate body, the holder reference (CHR), the authorities reference (CAR) and the certificate signature
        /// </summary>
        /// <returns>The content of the certificate</returns>
        public byte[] GetCompleteData()
        {
            if (String.IsNullOrEmpty(m_fullPath))
            {
                throw new Exception(m_fileName + " path is empty");
            }
            if (!File.Exists(m_fullPath))
            {
                throw new System.IO.FileNotFoundException(m_fileName + " path not found", m_fullPath);
            }

            // The whole file is parsed on every call. The parsed fields are overwritten as each
            // element is read.
            byte[] data = File.ReadAllBytes(m_fullPath);
            m_certDo = CDataObjectTLV.GetDOList(data);

            // Throws on the first element that is missing or out of order, so a certificate that
            // fails may leave some fields filled from this parse.
            GetAllRelevantInformation();

            return data;
        }
        #endregion Public Methods

        /// <summary>
        /// EAC for eMRTD OID on 9 bytes
        /// </summary>
        private static byte[] EAC_E_PASSPORT = new byte[] { 0x04, 0x00, 0x7f, 0x00, 0x07, 0x03, 0x01, 0x02, 0x01 };

        #region Private Methods

        /// <summary>
        /// Decompose the certificate into all its component.
        /// </summary>
        private void GetAllRelevantInformation()
        {
            List<CDataObjectTLV> allDo = null;
            // A single top-level element must be the 0x7F21 wrapper, and its contents are parsed.
            // Any other count is taken as an already unwrapped list of body followed by signature.
            if (m_certDo.Count == 1)
            {
                if (!m_certDo[0].TagEquals(new byte[] { 0x7F, 0x21 }))
                {
                    throw new Exception("Certificate specific tag (0x7F21) is not present");
                }
                allDo = CDataObjectTLV.GetDOList(m_certDo[0].Value);
                if (allDo.Count == 0)
                {
                    throw new Exception("No DO found in first tag");
                }
            }
            else
            {
                allDo = m_certDo;
            }
            // Certificate body
            ReadCertificateBody(allDo[0]);
            // Certificate signature
            if ((allDo.Count == 1) || (!allDo[1].TagEquals(new byte[] { 0x5F, 0x37 })))
            {
                throw new Exception("Certificate Signature (tag 0x5F37) not present in " + m_fileName);
            }                
            // The signature is stored as the whole element, including its tag and length bytes,
            // not just its value.
            this.m_cert_sig = allDo[1].GetCompleteDataObject();
        }

        /// <summary>
        /// Parses the certificatBody DO first structure and retrieves all its component (OID, public key, CAR, CHR, ...)
        /// </summary>
        /// <param name="bodyTlv">The certificate body.</param>
        /// <exception cref="System.Exception"></exception>
        private void ReadCertificateBody(CDataObjectTLV bodyTlv)
        {
            // Check specific body tag
            if (!bodyTlv.TagEquals(new byte[] { 0x7F, 0x4E }))
            {
                throw new Exception("Certificate Body tag (0x7F4E) is not present");
            }

            // Get the whole body
            this.m_certBody = bodyTlv.GetCompleteDataObject();

            // Get All Certificate body components
            List<CDataObjectTLV> certBodyDos = CDataObjectTLV.GetDOList(bodyTlv.Value);
            // Need to check the certificate Profile Identifier == 0
            if ((certBodyDos == null) || (certBodyDos.Count == 0) || !certBodyDos[0].TagEquals(new byte[] { 0x5F, 0x29 }))
            {
                throw new Exception("Certificate Profile Identifier (0x5F29) not present in " + m_fileName);
            }
            else
            {
                // The profile identifier must be exactly the single byte 00.
                if ((certBodyDos[0].LengthValue != 1) || (certBodyDos[0].Value[0] != 0x00))
                {
                    throw new Exception("DO'0x5F29 must be 1 byte length and the value must be equal to 0");
                }
            }
            // Get the CAR
            if ((certBodyDos.Count == 1) || (!certBodyDos[1].TagEquals(new byte[] { 0x42 })))
            {
                throw new Exception("CAR tag (0x42) not present in " + m_fileName);
            }
            this.m_car = certBodyDos[1].Value;
            // Get the Public key
            if ((certBodyDos.Count == 2) || (!certBodyDos[2].TagEquals(new byte[] { 0x7F, 0x49 })))
            {
                throw new Exception("Public Key (0x7F49) not present in " + m_fileName);
            }
            // ReadPublicKey sets the algorithm and key fields. It runs before the CHR is read, so
            // a bad key stops parsing early.
            ReadPublicKey(certBodyDos[2]);

            int i = 3;
            // Get the CHR
            if ((certBodyDos.Count == i) || (!certBodyDos[i].TagEquals(new byte[] { 0x5F, 0x20 })))
            {
                throw new Exception("CHR tag (tag 0x5F20) not present in " + m_fileName);
            }
            this.m_chr = certBodyDos[i].Value;

            i++;
            // CVCHat Template
            if ((certBodyDos.Count == i) || (!certBodyDos[i].TagEquals(new byte[] { 0x7F, 0x4C })))
            {
                throw new Exception("Check Certificate Holder Authorization Template tag (tag 0x7F4C) not present in " + m_fileName);
            }
            ReadCertificateHolderAuthorizationTemplate(certBodyDos[i]);

            i++;
            // Certificate Effective date: not used
            if ((certBodyDos.Count == i) || (!certBodyDos[i].TagEquals(new byte[] { 0x5F, 0x25 })))
            {
                throw new Exception("Check Certificate Effective Date (tag 0x5F25) not present in " + m_fileName);
            }
            // Both dates are only checked for their 6-byte length. Their values are not stored.
            if (certBodyDos[i].LengthValue != 6)
            {
                throw new Exception("Certificate Effective Date length invalid: it must be 6 bytes long");
            }

            i++;
            // Certificate Expiration Date: not used
            if ((certBodyDos.Count == i) || (!certBodyDos[i].TagEquals(new byte[] { 0x5F, 0x24 })))
            {
                throw new Exception("Check Certificate Expiration Date (tag 0x5F24) not present in " + m_fileName);
            }
            if (certBodyDos[i].LengthValue != 6)
            {
                throw new Exception("Certificate Expiration Date length invalid: it must be 6 bytes long");
            }

            i++;
        }

        /// <summary>
        /// Parses the certificateHolderAuthrizationTemplate DO and retrieves the OID and role terminal.
        /// </summary>
        /// <param name="certAuthTlV">The certificate holder authorization template tag.</param>
        /// <exception cref="System.Exception"></exception>
        private void ReadCertificateHolderAuthorizationTemplate(CDataObjectTLV certAuthTlV)
        {
            List<CDataObjectTLV> certAuthDos = CDataObjectTLV.GetDOList(certAuthTlV.Value);
            int i = 0;
            // Check certifacte Object Identifier: tag 06
            if ((certAuthDos == null) || (certAuthDos.Count == i) || (!certAuthDos[i].TagEquals(new byte[] { 0x06 })))
            {
                throw new Exception("Check OBJECT_IDENTIFIER tag (tag 0x06) not present in " + m_fileName);
            }
            // Check OID value: it must be EAC_E_PASSPORT
            if (!certAuthDos[i].Value.SequenceEqual(EAC_E_PASSPORT))
            {
                throw new Exception("OBJECT_IDENTIFIER invalid, it must be Extended Access Control for ePassports");
            }
            i++;
            if ((certAuthDos.Count == i) || (!certAuthDos[i].TagEquals(new byte[] { 0x53 })))
            {
                throw new Exception("Check Certificate role tag (tag 0x53) not present in " + m_fileName);
            }
            if (certAuthDos[i].LengthValue != 1)
            {
                throw new Exception("Certificate role length invalid: it must be 1 byte long");
            }
            i++;
        }

        /// <summary>
        /// Parses the publicKey DO structure and retrieves the TA algorithm, ECDSA public key coordinate or the RSA modulus and exponent e.
        /// </summary>
        /// <param name="publicKeyTlv">The public key structure.</param>
        /// <exception cref="System.Exception"></exception>
        private void ReadPublicKey(CDataObjectTLV publicKeyTlv)
        {
            List<CDataObjectTLV> publicKeyDos = CDataObjectTLV.GetDOList(publicKeyTlv.Value);
            // The algorithm OID must come first. Its value decides whether the ECDSA or the RSA
            // layout is parsed after it.
            if ((publicKeyDos == null) || (publicKeyDos.Count == 0) || (!publicKeyDos[0].TagEquals(new byte[] { 0x06 })))
            {
                throw new Exception("OBJECT IDENTIFIER - TA algorithms (0x06) not present in " + m_fileName);
            }
            byte[] ta_algo_id = publicKeyDos[0].Value;
            GetTAAlgorithm(ta_algo_id);
            
            if (publicKeyDos.Count == 1) 
            {
                throw new Exception("No more tags after TA algorithms in Public Key DO");
            }

            int i = 1;
            if (m_taAlgoUsed == ETAAlgorithm.ECDSA)
            {
                // Domain parameters 0x81..0x85 are each optional but, when present, must appear in
                // ascending order. They are skipped without being stored.
                if (publicKeyDos[i].TagEquals(new byte[] { 0x81 }))
                {
                    i++;
                }
                if (publicKeyDos.Count > i)
                {
                    if (publicKeyDos[i].TagEquals(new byte[] { 0x82 }))
                    {
                        i++;
                    }
                }
                if (publicKeyDos.Count > i)
                {
                    if (publicKeyDos[i].TagEquals(new byte[] { 0x83 }))
                    {
                        i++;
                    }
                }
                if (publicKeyDos.Count > i)
                {
                    if (publicKeyDos[i].TagEquals(new byte[] { 0x84 }))
                    {
                        i++;
                    }
                }
                if (publicKeyDos.Count > i)
                {
                    if (publicKeyDos[i].TagEquals(new byte[] { 0x85 }))
                    {
                        i++;
                    }
                }
                // The public point 0x86 is the only required ECDSA element. An optional 0x87 may
                // follow it.
                if ((publicKeyDos.Count == i) || (!publicKeyDos[i].TagEquals(new byte[] { 0x86 })))
                {
                    throw new Exception("Check public point Y (0x06) not present in " + m_fileName);
                }
                this.m_ecdsa_pk = publicKeyDos[i].Value;
                ConstructXYCoordinates(m_ecdsa_pk);

                i++;
                if (publicKeyDos.Count > i)
                {
                    if (publicKeyDos[i].TagEquals(new byte[] { 0x87 }))
                    {
                        i++;
                    }
                }
            }
            else
            {
                // The RSA layout requires the modulus 0x81 followed directly by the exponent 0x82.
                if ((publicKeyDos.Count == i) || (!publicKeyDos[i].TagEquals(new byte[] { 0x81 })))
                {
                    throw new Exception("Check Composite modulus n (tag 0x81) not present in " + m_fileName);
                }
                this.m_rsa_n = publicKeyDos[i].Value;

                i++;
                if ((publicKeyDos.Count == i) || (!publicKeyDos[i].TagEquals(new byte[] { 0x82 })))
                {
                    throw new Exception("Check Exponent e (tag 0x82) not present in " + m_fileName);
                }
                this.m_rsa_e = publicKeyDos[i].Value;

                i++;
            }
        }

        /// <summary>
        /// The ECDSA Public key is actually the concatenation of the public key X coordinate and Y coordinate.
        /// This function constructs each public key coordinate.
        /// </summary>
        /// <param name="dvEdsaPk"></param>
        private void ConstructXYCoordinates(byte[] dvEdsaPk)
        {
            // Check that the public key is a buffer that contains the coordinates X and Y where 
            // dvEdsaPk[0] = 0x04 and dvEdsaPk.Length is odd
            if ((dvEdsaPk == null) || (dvEdsaPk.Length == 0) || (dvEdsaPk[0] != 0x04) || (dvEdsaPk.Length % 2 != 1))
            {
                throw new Exception("Invalid DV EDSA Public Key");
            }
            byte[] dvEdsaPkWithoutHeader = new byte[dvEdsaPk.Length - 1];
            this.m_ecdsa_pk_x = new byte[dvEdsaPkWithoutHeader.Length / 2];
            this.m_ecdsa_pk_y = new byte[dvEdsaPkWithoutHeader.Length / 2];
            // Strips the 0x04 byte. The first half of the remaining bytes becomes X and the second
            // half becomes Y.
            for (int i = 1; i < dvEdsaPk.Length; i++)
            {
                dvEdsaPkWithoutHeader[i - 1] = dvEdsaPk[i];
            }
            for (int i = 0; i < dvEdsaPkWithoutHeader.Length; i++)
            {
                if (i < dvEdsaPkWithoutHeader.Length / 2)
                {
                    this.m_ecdsa_pk_x[i] = dvEdsaPkWithoutHeader[i];
                }
                else
                {
                    this.m_ecdsa_pk_y[i - (dvEdsaPkWithoutHeader.Length / 2)] = dvEdsaPkWithoutHeader[i];
                }
            }
        }

        /// <summary>
        /// Gets the TA algorithm and the hashing algorithm used between the terminal and the ePassport
        /// </summary>
        /// <param name="ta_algo_id">The TA Algorithm ID.</param>
        /// <exception cref="System.Exception">
        /// </exception>
        private void GetTAAlgorithm(byte[] ta_algo_id)
        {
            // Only a 10-byte OID is accepted. Byte 8 selects the signature family and byte 9
            // selects the hash.
            if (ta_algo_id.Length != 10)
            {
                throw new Exception("TA Algorithm id length invalid, it should be 10 bytes long");
            }
            // Byte 8 value 2 means ECDSA and value 1 means RSA. Any other value is rejected.
            if (ta_algo_id[8] == 2)
            {
                // Signature algorithm = ECDSA
                this.m_taAlgoUsed = ETAAlgorithm.ECDSA;
            }
            else if (ta_algo_id[8] == 1)
            {
                // Signature algorithm = RSA
                this.m_taAlgoUsed = ETAAlgorithm.RSA;
            }
            else
            {
                throw new Exception("Unknown TA algorithm");
            }
            if (ta_algo_id[9] == 1)
            {
                // Hash Algorithm = SHA-1
                this.m_taShaUsed = ESHAAlgorithm.SHA_1;
            }
            else if (ta_algo_id[9] == 2)
            {
                // Hash Algorithm = SHA-256 for RSA, SHA-224 for ECDSA
                this.m_taShaUsed = (this.m_taAlgoUsed == ETAAlgorithm.RSA) ? ESHAAlgorithm.SHA_256 : ESHAAlgorithm.SHA_224;
            }
            else if (ta_algo_id[9] == 3)
            {
                // Hash value 3 is accepted only together with ECDSA. With RSA it is rejected.
                if (this.m_taAlgoUsed == ETAAlgorithm.ECDSA)
                {
                    // Hash Algorithm = SHA-256
                    this.m_taShaUsed = ESHAAlgorithm.SHA_256;
                }
                else
                {
                    throw new Exception("Unknown TA hash algorithm");
                }
            }
            else
            {
                throw new Exception("Unknown TA hash algorithm");
            }
        }

        #endregion
    }
}
