/*
 * Loads a DER-encoded private key file for terminal authentication and walks its TLV tree into
 * either an ECDSA or an RSA key object, chosen by the ETAAlgorithm given at construction.
 * GetCompleteData is the entry point: it reads the file, then GetRelevantInformation checks the
 * outer PrivateKeyInfo layout and hands the algorithm identifier and the key octet string to the
 * Read helpers. Each helper checks tags, lengths and fixed values in a set order and throws on the
 * first mismatch, writing parsed byte arrays into m_ecdsa or m_rsa as it goes.
 * TerminalAuthentication, RSA_N and RSA_E then expose those results, so they only carry parsed
 * data after a successful GetCompleteData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alphaleonis.Win32.Filesystem;
using DALDETIA.Protocol.ePassport.Enums;
using DALDETIA.SmartCard.ePassport;
using DALDETIA.SmartCard.P7816_4;

namespace DALDETIA.Protocol.ePassport
{
    public class CPrivateKeyFile : IPassportFile
    {
        private const string FILE_NAME = "Private Key file";
        /// <summary>
        /// Path read by GetCompleteData; it can be changed through CertificateFullPath between
        /// calls.
        /// </summary>
        private string m_fullPath;

        /// <summary>
        /// Outer TLV built from the whole file; it is replaced on each GetCompleteData call, and
        /// its Value is what that method returns.
        /// </summary>
        private CDataObjectTLV m_pkDo;
        /// <summary>
        /// Selects the parse branch: ECDSA takes the elliptic-curve path, and any other value is
        /// parsed as RSA.
        /// </summary>
        private ETAAlgorithm m_etaAlgo;

        /// <summary>
        /// Both key objects exist from construction, so a parse only fills fields of the one
        /// matching m_etaAlgo while the other keeps its prior contents.
        /// </summary>
        private CTerminalAuthenticationECDSA m_ecdsa;
        private CTerminalAuthenticationRSA m_rsa;

        /// <summary>
        /// Expected OBJECT IDENTIFIER content bytes, without tag and length, compared with
        /// SequenceEqual against parsed values; their lengths of 7, 7 and 9 are also checked
        /// explicitly before the comparison.
        /// </summary>
        private static byte[] ELLIPTIC_CURVE_PUBLIC_KEY = new byte[] { 0x2A, 0x86, 0x48, 0xCE, 0x3D, 0x02, 0x01 };
        private static byte[] PRIME_FIELD = new byte[] { 0x2A, 0x86, 0x48, 0xCE, 0x3D, 0x01, 0x01 };

        private static byte[] RSA_PUBLIC_KEY = new byte[] { 0x2A, 0x86, 0x48, 0x86, 0xF7,
                                                            0x0D, 0x01, 0x01, 0x01 };

        /// <summary>
        /// m_etaAlgo is left at its enum default and nothing else here sets it, so an object built
        /// only through this constructor parses with that default branch.
        /// </summary>
        public CPrivateKeyFile()
        {
            m_fullPath = string.Empty;
            m_pkDo = null;
            m_ecdsa = new CTerminalAuthenticationECDSA();
            m_rsa = new CTerminalAuthenticationRSA();
        }

        /// <summary>
        /// Chains to the parameterless constructor first so both key objects exist before the path
        /// and algorithm are stored.
        /// </summary>
        public CPrivateKeyFile(string fullPath, ETAAlgorithm algo)
            : this()
        {
            m_fullPath = fullPath;
            m_etaAlgo = algo;

        }

        #region IPassportFile Members

        public string CertificateFullPath
        {
            get
            {
                return m_fullPath;
            }
            set
            {
                m_fullPath = value;
            }
        }

        /// <summary>
        /// Throws on a null or empty path before touching the disk, and throws
        /// FileNotFoundException when the file is absent; parse failures from
        /// GetRelevantInformation propagate as Exception with a message naming the element that
        /// failed.
        /// </summary>
        public byte[] GetCompleteData()
        {
            if (String.IsNullOrEmpty(m_fullPath))
                throw new Exception("Private Key file path is empty");

            if (!File.Exists(m_fullPath))
                throw new System.IO.FileNotFoundException(
                    "Private Key file path not found",
                    m_fullPath);

            // A fresh TLV on each call keeps bytes from an earlier file from mixing with the new
            // one.
            m_pkDo = new CDataObjectTLV();
            m_pkDo.AddBytesList(File.ReadAllBytes(m_fullPath));

            // If parsing throws, m_pkDo already holds the new file, and key fields set before the
            // failing check stay updated.
            GetRelevantInformation();

            // Returns the outer element's Value, the same bytes whose child objects were just
            // parsed.
            return m_pkDo.Value;
        }

        #endregion

        /// <summary>
        /// Holds the modulus only after a parse on the RSA branch, since only ReadPrivateKey sets
        /// it.
        /// </summary>
        public byte[] RSA_N
        {
            get
            {
                if (m_rsa != null)
                    return m_rsa.N;
                else
                    return null;
            }
        }

        public byte[] RSA_E
        {
            get
            {
                if (m_rsa != null)
                    return m_rsa.E;
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns the ECDSA object only when m_etaAlgo is ECDSA and the RSA object for every other
        /// value; the cast gives both operands the common CEACAuthentication type.
        /// </summary>
        public CEACAuthentication TerminalAuthentication
        {
            get
            {
                return (m_etaAlgo == ETAAlgorithm.ECDSA) ? m_ecdsa : (CEACAuthentication)m_rsa;
            }
        }

        private void GetRelevantInformation()
        {
            // Start from PrivateKeyInfo (tag 0x30)
            // Version
            // AlgorithmIdentifier
            // PK

            List<CDataObjectTLV> dos = CDataObjectTLV.GetDOList(m_pkDo.Value);
            // Index into the children of the outer SEQUENCE; each check tests dos.Count == iDo
            // first, so a truncated file throws the element-specific message instead of indexing
            // past the list.
            int iDo = 0;

            // Private Key Info (tag 0x30)
            if (!m_pkDo.TagEquals(0x30))
                throw new Exception("PrivateKeyInfo tag (0x30) not present in Private Key file");


            //  Version
            if (dos == null || dos.Count == iDo || !dos[iDo].TagEquals(0x02))
                throw new Exception("INTEGER tag (0x02) - Version - not present in Private Key file");

            // The version must be the single byte 0x00; a value of 0x01, or a two-byte 0x00 0x00,
            // is rejected.
            if (dos[iDo].LengthValue != 1 || dos[iDo].Value[0] != 0x00)
                throw new Exception("Version tag must be 1 byte long and must be equal to 0");

            iDo++;

            // AlgorithmIdentifier
            if ((dos.Count == iDo) || (!dos[iDo].TagEquals(0x30)))
                throw new Exception("SEQUENCE tag (0x30) - AlgorithmIdentifier - not present in Private Key file");

            ReadAlgorithmIdentifier(dos[iDo]);

            iDo++;

            // PrivateKey
            if (dos.Count == iDo || !dos[iDo].TagEquals(0x04))
                throw new Exception("OCTET STRING (tag 0x04) - Private Key - not present in Private Key file");

            // Any elements after the key octet string are not read.
            ReadPrivateKey(dos[iDo]);
        }

        /// <summary>
        /// On the RSA branch only the OID is checked, and anything after it in the identifier is
        /// ignored. On the ECDSA branch the second child must be the explicit domain-parameter
        /// SEQUENCE, which fills the curve fields of m_ecdsa.
        /// </summary>
        private void ReadAlgorithmIdentifier(CDataObjectTLV algoIdTlv)
        {
            List<CDataObjectTLV> dos = CDataObjectTLV.GetDOList(algoIdTlv.Value);

            // Object Identifier
            if (m_etaAlgo == ETAAlgorithm.ECDSA)
            {
                if (dos == null || dos.Count == 0 || !dos[0].TagEquals(0x06))  // Object Identifier (tag 0x06)
                    throw new Exception("OBJECT IDENTIFIER (tag 0x06) - Elliptic Curve Private Key - not present in Private Key file");

                if (dos[0].LengthValue != 7 ||
                    !dos[0].Value.SequenceEqual(ELLIPTIC_CURVE_PUBLIC_KEY))  // id-ecPublicKey (1.2.840.10045.2.1) 
                    throw new Exception("Tag 0x06 is not the Elliptic Curve Public Key");

                // Domain Parameters
                if (dos.Count == 1 || !dos[1].TagEquals(0x30)) // SEQUENCE Domain parameter 
                    throw new Exception("SEQUENCE (tag 0x30) - Domain parameter - not present in Private Key file");

                ReadDomainParameter(dos[1]);
            }

            else
            {
                if (dos == null || dos.Count == 0 || !dos[0].TagEquals(0x06))  // Object Identifier (tag 0x06)
                    throw new Exception("OBJECT IDENTIFIER (tag 0x06) - RSA Private Key - not present in Private Key file");

                if (dos[0].LengthValue != 9 ||
                    !dos[0].Value.SequenceEqual(RSA_PUBLIC_KEY))  // rsaEncryption (1.2.840.113549.1.1.1)
                    throw new Exception("Tag 0x06 is not the RSA Public Key");
            }
        }

        /// <summary>
        /// Reads the explicit curve description in a fixed order: version 1, underlying field with
        /// prime p, curve coefficients a and b, generator G, order n, then an optional cofactor,
        /// writing each into m_ecdsa.
        /// </summary>
        private void ReadDomainParameter(CDataObjectTLV domainParamTlv)
        {
            List<CDataObjectTLV> dos = CDataObjectTLV.GetDOList(domainParamTlv.Value);

            int iDo = 0;

            // Version
            if (dos == null || dos.Count == iDo || !dos[iDo].TagEquals(0x02))
                throw new Exception("OBJECT IDENTIFIER (tag 0x02) - Version - not present int Private Key file");

            if (dos[iDo].LengthValue != 1 || dos[iDo].Value[0] != 0x01)
                throw new Exception("Version of Domain Parameter must be equal to 1");

            iDo++;

            // Underlying Field
            if (dos.Count == 1 || !dos[iDo].TagEquals(0x30))
                throw new Exception("SEQUENCE (tag 0x30) - Underlying field - not present in Private Key file");

            ReadUnderlyingField(dos[iDo]);
            
            iDo++;

            // Curve Equation
            if (dos.Count == iDo || !dos[iDo].TagEquals(0x30))
                throw new Exception("Tag 0x30 (SEQUENCE - Curve Equation) not present in Private Key file");

            ReadCurveEquation(dos[iDo]);

            iDo++;


            // Group Generator
            if (dos.Count == iDo || !dos[iDo].TagEquals(0x04))
                throw new Exception("Tag 0x04 (OCTET STRING - Group Generator G) not present in Private Key file");

            ReadGroupParameterG(dos[iDo]);

            iDo++;

            // Group Order
            if (dos.Count == iDo || !dos[iDo].TagEquals(0x02))
                throw new Exception("Tag 0x02 (INTEGER - Group Order n) not present in Private Key file");

            // The group order is stored as raw INTEGER bytes and may keep a leading 0x00 sign
            // byte; unlike P, no size is derived for it.
            m_ecdsa.N = dos[iDo].Value;

            iDo++;

            // Cofactor
            if (dos == null || dos.Count == iDo || !dos[iDo].TagEquals(0x02))
            {
                // 1 by default
                m_ecdsa.F = new byte[] { 0x01 };
                return;
            }

            // Any elements after the cofactor are not read.
            m_ecdsa.F = dos[iDo].Value;
        }

        /// <summary>
        /// The field must be the prime-field OID followed by p, which ReadPrimePField turns into P
        /// and P_Size.
        /// </summary>
        private void ReadUnderlyingField(CDataObjectTLV underlyingFieldTlv)
        {
            List<CDataObjectTLV> dos = CDataObjectTLV.GetDOList(underlyingFieldTlv.Value);

            // Field Type - prime field (1.2.840.10045.1.1)
            if(dos==null||dos.Count == 0 || !dos[0].TagEquals(0x06))
                throw new Exception("Tag 0x06 (OBJECT IDENTIFIER) not present in Private Key file");

            if (dos[0].LengthValue != 7 ||
                !dos[0].Value.SequenceEqual(PRIME_FIELD))
                throw new Exception("Tag 0x06 Prime Field invalid");

            // Prime p
            if(dos.Count==1)
                throw new Exception("Tag 0x02 (INTEGER - Prime p) not present in Private Key file");

            ReadPrimePField(dos[1]);
            
        }

        private void ReadPrimePField(CDataObjectTLV primePTlv)
        {
            if (!primePTlv.TagEquals(0x02))
                throw new Exception("Tag 0x02 (INTEGER - Prime p) not present in Private Key file");

            m_ecdsa.P = primePTlv.Value;
            // P_Size counts bytes after leading zeros are stripped, so a 33-byte INTEGER starting
            // with 0x00 for a 256-bit prime gives 32.
            m_ecdsa.P_Size = GetFieldSize(m_ecdsa.P);
        }
        

        /// <summary>
        /// Takes a and b as raw octet-string values, strictly as the first and second children of
        /// the sequence.
        /// </summary>
        private void ReadCurveEquation(CDataObjectTLV curveEquationTlv)
        {
            List<CDataObjectTLV> dos = CDataObjectTLV.GetDOList(curveEquationTlv.Value);

            // Parameter a
            if (dos == null || dos.Count == 0 || !dos[0].TagEquals(0x04))
                throw new Exception("Tag 0x04 (OCTET STRING - Parameter a) not present in Private Key file");

            m_ecdsa.A = dos[0].Value;

            // Parameter b
            if (dos == null || dos.Count == 1 || !dos[1].TagEquals(0x04))
                throw new Exception("Tag 0x04 (OCTET STRING - Parameter b) not present in Private Key file");

            m_ecdsa.B = dos[1].Value;
        }

        /// <summary>
        /// Splits an uncompressed point into X and Y: after the leading 0x04 the rest must divide
        /// evenly, which is why the total length has to be odd. For a 65-byte value, g is 64 bytes,
        /// G_X gets input bytes 1 to 32 and G_Y bytes 33 to 64.
        /// </summary>
        private void ReadGroupParameterG(CDataObjectTLV groupParamG)
        {
            byte[] g_encoded = groupParamG.Value;

            if (g_encoded == null ||
                g_encoded.Length == 0 ||
                g_encoded[0] != 0x04 ||
                (g_encoded.Length % 2) != 1)
            {
                throw new Exception("Invalid Group parameter G");
            }

            // A value of length 1, the prefix byte alone, passes the check and yields empty X and
            // Y arrays.
            byte[] g = new byte[g_encoded.Length - 1];
            m_ecdsa.G_X = new byte[g.Length / 2];
            m_ecdsa.G_Y = new byte[g.Length / 2];

            // remove uncompressed first byte
            for (int i = 1; i < g_encoded.Length; i++)
                g[i - 1] = g_encoded[i];

            for(int i = 0; i<g.Length; i++)
            {
                if (i < (g.Length / 2))
                    m_ecdsa.G_X[i] = g[i];
                else
                    m_ecdsa.G_Y[i - (g.Length / 2)] = g[i];
            }
        }

        /// <summary>
        /// The key octet string wraps a SEQUENCE, so its first child is unwrapped before the
        /// version and key fields are read. ECDSA expects version 1 and one OCTET STRING key. RSA
        /// expects version 0, then eight INTEGERs in the fixed order n, e, d, p, q, dmp1, dmq1,
        /// iqmp.
        /// </summary>
        private void ReadPrivateKey(CDataObjectTLV privateKeyTlv)
        {
            List<CDataObjectTLV> dos = CDataObjectTLV.GetDOList(privateKeyTlv.Value);

            // First Object is sequence
            if (dos == null || dos.Count == 0 || !dos[0].TagEquals(0x30))
                throw new Exception("No SEQUENCE (tag 0x30) found in Private Key file");


            // Replaces dos with the children of that inner SEQUENCE; anything after the first
            // child of the octet string is ignored.
            dos = CDataObjectTLV.GetDOList(dos[0].Value);
            int iDo = 0;

            // Version
            if (dos == null || dos.Count == iDo || !dos[iDo].TagEquals(0x02))
                throw new Exception("No INTEGER (tag 0x02) - Version - found in Private Key file");

            if (m_etaAlgo == ETAAlgorithm.ECDSA)
            {
                if (dos[iDo].LengthValue != 1 || dos[iDo].Value[0] != 0x01)
                    throw new Exception("Version of Private Key must be equal to 1");

                iDo++;


                // EC Private Key
                if (dos.Count == iDo || !dos[iDo].TagEquals(0x04))
                    throw new Exception("No OCTET STRING (tag 0x04) - EC private key - found in Private Key file");

                // Only the raw secret value is taken; any further elements of the inner sequence
                // are not read.
                m_ecdsa.SK = dos[iDo].Value;

                iDo++;
            }
            else
            {
                // RSA
                if (dos[iDo].LengthValue != 1 || dos[iDo].Value[0] != 0x00)
                    throw new Exception("Version of Private Key must be equal to 0");

                iDo++;

                // N
                if (dos.Count == iDo || !dos[iDo].TagEquals(0x02))
                    throw new Exception("No INTEGER (tag 0x02) - Modulus n - found in Private Key file");

                m_rsa.N = dos[iDo].Value;
                // N_FieldSize is the modulus length without leading zero bytes; a 257-byte INTEGER
                // that starts with 0x00 gives 256.
                m_rsa.N_FieldSize = GetFieldSize(m_rsa.N);
                
                iDo++;

                // E
                if (dos.Count == iDo || !dos[iDo].TagEquals(0x02))
                    throw new Exception("No INTEGER (tag 0x02) - Public Exponent e - found in Private Key file");

                m_rsa.E = dos[iDo].Value;

                iDo++;

                // D
                if (dos.Count == iDo || !dos[iDo].TagEquals(0x02))
                    throw new Exception("No INTEGER (tag 0x02) - Private Exponent d - found in Private Key file");

                m_rsa.D = dos[iDo].Value;

                iDo++;

                // P
                if (dos.Count == iDo || !dos[iDo].TagEquals(0x02))
                    throw new Exception("No INTEGER (tag 0x02) - Prime1 p - found in Private Key file");

                m_rsa.P = dos[iDo].Value;

                iDo++;

                // Q
                if (dos.Count == iDo || !dos[iDo].TagEquals(0x02))
                    throw new Exception("No INTEGER (tag 0x02) - Prime2 q - found in Private Key file");

                m_rsa.Q = dos[iDo].Value;

                iDo++;

                // DMP1
                if (dos.Count == iDo || !dos[iDo].TagEquals(0x02))
                    throw new Exception("No INTEGER (tag 0x02) - Exponent 1 - found in Private Key file");

                m_rsa.Dmp1 = dos[iDo].Value;

                iDo++;

                // dmq1
                if (dos.Count == iDo || !dos[iDo].TagEquals(0x02))
                    throw new Exception("No INTEGER (tag 0x02) - Exponent 2 - found in Private Key file");

                m_rsa.Dmq1 = dos[iDo].Value;

                iDo++;

                // iqmp
                if (dos.Count == iDo || !dos[iDo].TagEquals(0x02))
                    throw new Exception("No INTEGER (tag 0x02) - Coefficient - found in Private Key file");

                m_rsa.Iqmp = dos[iDo].Value;

                iDo++;
            }
        }

        /// <summary>
        /// Counts leading zero bytes and subtracts them from the length: {0x00, 0x00, 0x81} gives
        /// 1, an all-zero or empty array gives 0, and a null array throws.
        /// </summary>
        private int GetFieldSize(byte[] field)
        {
            int fieldSize = 0;
            for (int i = 0; i < field.Length; i++)
            {
                if (field[i] != 0)
                    break;
                ++fieldSize;
            }

            return field.Length - fieldSize;
        }
    }
}
