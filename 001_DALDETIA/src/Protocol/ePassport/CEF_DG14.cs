/*
 * Reads EF.DG14 from an ePassport chip over a contactless interface and parses its chip
 * authentication public key into either an ECDH or a DH parameter object. GetCompleteData selects
 * the file, reads a 5-byte header to learn the total TLV size, reads the rest in chunks of at most
 * 64 bytes, and then calls GetRelevantInformation. That parser walks the DER structure downward
 * (SET, a chosen SEQUENCE, the OID, SubjectPublicKeyInfo, AlgorithmIdentifier, domain parameters,
 * public key), and each Read method fills fields of the object that m_algorithm selects. Every
 * APDU goes through SendCommand, which wraps it with the protection protocol given to the
 * constructor. ChipAuthentication returns null until GetCompleteData has parsed the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALDETIA.SmartCard.ePassport;
using DALDETIA.SmartCard.P7816_4;
using MPModel.Exceptions;
using DALDETIA.Tools;
using DALDETIA.Protocol.ePassport.Enums;

namespace DALDETIA.Protocol.ePassport
{
    /// <summary>
    /// Holds the state of one DG14 read: the accumulated file bytes, the detected algorithm and the
    /// parameter object that goes with it, all replaced on the next GetCompleteData call.
    /// </summary>
    public class CEF_DG14 : AbstractEf, IPassportEFFile
    {
        #region Attributes

        /// <summary>
        /// File Name.
        /// </summary>
        private const string  FILE_NAME = "EF.DG14";

        /// <summary>
        /// Protection Protocol.
        /// </summary>
        private IProtectionProtocol m_protectionProtocol;

        /// <summary>
        /// Contactless protocol interface.
        /// </summary>
        private IR14443 m_protocolInterface;

        /// <summary>
        /// EF.DG14 data object.
        /// </summary>
        private CDataObjectTLV m_efDG14Do;

        /// <summary>
        /// Algorithm used.
        /// </summary>
        private ECAAlgorithm m_algorithm;

        /// <summary>
        /// ECDH in case ECDH was used.
        /// </summary>
        private CChipAuthenticationECDH m_ecdh;

        /// <summary>
        /// DH in case DH was used.
        /// </summary>
        private CChipAuthenticationDH m_dh;

        #endregion

        #region Events

        /// <summary>
        /// Event when a log progress message is raised.
        /// </summary>
        public event CLogProgressEventArgs.LogProgressEventHandler LogProgress;

        /// <summary>
        /// Do log progress handle.
        /// </summary>
        /// <param name="e">Log progress event arguments.</param>
        public void OnLogProgress(CLogProgressEventArgs e)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            CLogProgressEventArgs.LogProgressEventHandler handler = LogProgress;
            if (handler != null) handler(this, e);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Contructor.
        ///  - Set all references to NULL. 
        /// </summary>
        public CEF_DG14()
        {
            // The two-argument constructor chains here first and then assigns the real references;
            // SendCommand dereferences both interfaces, so they must be set before any card
            // command is sent.
            m_protectionProtocol = null;
            m_protocolInterface = null;
            m_efDG14Do = null;

            m_ecdh = null;
            m_dh = null;
        }

        /// <summary>
        /// Constructor.
        ///  - Call default constructor.
        ///  - Set all references to corresponding arguments.
        /// </summary>
        /// <param name="protectionProtocol">Protection protocol.</param>
        /// <param name="protocolInterface">Contactless protocol interface.</param>
        public CEF_DG14(IProtectionProtocol protectionProtocol, IR14443 protocolInterface)
            : this()
        {
            // protocolInterface is checked first, so when both arguments are null the exception
            // names protocolInterface.
            if (protocolInterface == null)
            {
                throw new ArgumentNullException("protocolInterface");
            }

            if (protectionProtocol == null)
            {
                throw new ArgumentNullException("protectionProtocol");
            }

            m_protectionProtocol = protectionProtocol;
            m_protocolInterface = protocolInterface;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Chip Authentication to run.
        /// </summary>
        public CEACAuthentication ChipAuthentication
        {
            get
            {
                // Picks the parameter object by the algorithm detected in GetRelevantInformation;
                // ReadPrimePField writes through this property, so m_algorithm and the matching
                // object must be set before it is used.
                if (m_algorithm == ECAAlgorithm.ECDH)
                {
                    return m_ecdh;
                }
                else
                {
                    return m_dh;
                }
            }
        }

        /// <summary>
        /// Get complete data of file.
        /// </summary>
        /// <returns>Complete data of file.</returns>
        public byte[] GetCompleteData()
        {
            // A fresh TLV container on each call keeps a second read from appending to the bytes
            // of the first.
            m_efDG14Do = new CDataObjectTLV();

            // --------------------------------------------
            // - Select File
            // --------------------------------------------
            byte ins = 0xB0;
            // READ BINARY (INS 0xB0) starts at offset 0 when the select succeeds; P1 may be
            // replaced below if the select is refused.
            byte p1 = 0x00;
            byte p2 = 0x00;
            // Only five bytes are requested, so the outer tag and its length field must fit in
            // them for GetDOList to report the full file size.
            int ne = 5;

            // Counts APDUs for the ActionOnApdu events: 1 for the select, 2 for the header read,
            // then one per data chunk; it is incremented even if the select fails.
            int step = 0;

            try
            {
                step++;
                RaiseEvent(new ActionOnApduEventArgs(step));
                SelectFile();
            }
            catch (CStatusWordException)
            {
                // Per ISO 7816-4, a READ BINARY P1 with its high bit set carries a short file
                // identifier in its low bits, here taken from FID[1]. Only status-word errors fall
                // back this way; other exceptions propagate.
                p1 = (byte)(0x80 + FID[1]);
            }

            // --------------------------------------------
            // - Read Binary Header
            // --------------------------------------------
            OnLogProgress(new CLogProgressEventArgs("Read EF.DG14 Header"));
            step++;
            RaiseEvent(new ActionOnApduEventArgs(step));
            // The header response is only used to size the file; its bytes are not stored, because
            // the loop rereads from offset 0.
            CEPassportSecureMessagingResponse apduRsp = SendCommand(ins, p1, p2, null, ne);

            // Any status other than 9000 aborts the read.
            if (apduRsp.Sw1 != 0x90 || apduRsp.Sw2 != 0x00)
            {
                throw new CStatusWordException(apduRsp.Sw1, apduRsp.Sw2, "SW Error in response to Read EF.DG14 (4 first bytes)");
            }

            if (apduRsp.DataOut == null)
            {
                throw new Exception("No data got from the card in response to Read EF.DG14 (4 first bytes)");
            }

            List<CDataObjectTLV> doTagList = CDataObjectTLV.GetDOList(apduRsp.DataOut);


            if (doTagList.Count == 0)
            {
                throw new Exception("No data got from the card in response to Read EF.DG14 (4 first bytes)");
            }

            // --------------------------------------------
            // - Calculate length of data (file)
            // --------------------------------------------
            int lenToRead = doTagList[0].TagLength + doTagList[0].LengthSize + doTagList[0].LengthValue;
            int iBytes = 0;

            OnLogProgress(new CLogProgressEventArgs("\nHeader correctly read, read EF.DG14 completely (" + lenToRead + " bytes)\n"));

            // --------------------------------------------
            // - Read Binary other bytes
            // --------------------------------------------
            while (iBytes < lenToRead)
            {
                // Chunks are 64 bytes except the last. For lenToRead 150: offsets 0 and 64 read 64
                // bytes each, offset 128 reads 22, then iBytes becomes 192 and the loop ends.
                if (iBytes + 64 < lenToRead)
                {
                    ne = 64;
                }
                else
                {
                    ne = lenToRead - iBytes;
                }

                // The offset is split across P1 (high byte) and P2 (low byte), e.g. iBytes 320
                // gives P1 0x01 and P2 0x40.
                p1 = (byte)(iBytes / 256);
                p2 = (byte)(CMathConvert.MathMod(iBytes, 256));

                OnLogProgress(new CLogProgressEventArgs("Read EF.DG14 data (Bytes " + iBytes + " to " + (iBytes + ne) + ")"));
                step++;
                RaiseEvent(new ActionOnApduEventArgs(step));
                apduRsp = SendCommand(ins, p1, p2, null, ne);

                if (apduRsp.Sw1 != 0x90 || apduRsp.Sw2 != 0x00)
                {
                    throw new CStatusWordException(apduRsp.Sw1, apduRsp.Sw2, "SW Error in response to Read EF.DG14 (Bytes " + iBytes + " to " + (iBytes + ne) + ")");
                }

                // Empty or missing response data is skipped rather than treated as an error.
                if (apduRsp.DataOut != null && apduRsp.DataOut.Length > 0)
                {
                    m_efDG14Do.AddBytesList(apduRsp.DataOut);
                }

                // Always advances by 64 even when the last chunk was shorter; this pushes iBytes
                // past lenToRead and ends the loop.
                iBytes += 64;
            }

            // Set Relevant Information
            GetRelevantInformation();

            // Bytes are returned only after parsing has succeeded; any parse exception leaves the
            // caller with no data.
            return m_efDG14Do.Value;
        }

        /// <summary>
        /// Select file.
        /// </summary>
        public void SelectFile()
        {
            // SELECT (INS 0xA4) by file identifier; P2 0x0C asks for no response data, which is
            // why Ne is 0 below.
            byte ins = 0xA4;
            byte p1 = 0x02;
            byte p2 = 0x0C;

            CEPassportSecureMessagingResponse apduRsp = SendCommand(ins, p1, p2, FID, 0);

            if (apduRsp.Sw1 != 0x90 || apduRsp.Sw2 != 0x00)
            {
                throw new CStatusWordException(apduRsp.Sw1, apduRsp.Sw2, "SW Error in response to Select EF.DG14");
            }
        }

        /// <summary>
        /// Send a command.
        /// </summary>
        /// <param name="ins">INS code.</param>
        /// <param name="p1">P1 code.</param>
        /// <param name="p2">P2 code.</param>
        /// <param name="data">Data in the data field.</param>
        /// <param name="ne">Length of expected data.</param>
        /// <returns>Response APDU.</returns>
        public CEPassportSecureMessagingResponse SendCommand(byte ins, byte p1, byte p2, byte[] data, int ne)
        {
            // SM
            CEPassportSecureMessaging sm = new CEPassportSecureMessaging(m_protectionProtocol, ins, p1, p2, data, ne);

            // Send command on contactless protocol
            CRApdu apduRsp = m_protocolInterface.SendAPDU(sm);

            // Create response
            CEPassportSecureMessagingResponse smRsp = new CEPassportSecureMessagingResponse(m_protectionProtocol, apduRsp.DataOut, apduRsp.Sw1, apduRsp.Sw2);

            // Status words are passed back unchanged; callers check for 9000 themselves, as
            // SelectFile and GetCompleteData do.
            return smRsp;
        }

        /// <summary>
        /// Get Relevant Information.
        /// </summary>
        private void GetRelevantInformation()
        {
            byte[] info = null;

            List<CDataObjectTLV> objectList = CDataObjectTLV.GetDOList(m_efDG14Do.Value);

            // The file content must start with a SET (tag 0x31) whose elements are SEQUENCEs (tag
            // 0x30).
            if (objectList == null || objectList.Count == 0 || !objectList[0].TagEquals(new byte[] { 0x31 }))
            {
                throw new Exception("Tag 0x31 not present in EF.DG14");
            }

            objectList = CDataObjectTLV.GetDOList(objectList[0].Value);

            if (objectList == null || objectList.Count == 0 || !objectList[0].TagEquals(new byte[] { 0x30 }))
            {
                throw new Exception("Tag 0x30 not present in EF.DG14");
            }

            CDataObjectTLV chipAuthenticationInfoTlv = null;
            foreach (CDataObjectTLV tlvSet in objectList)
            {
                // Takes the first element whose complete encoding is at least 50 bytes; shorter
                // entries of the set are skipped and never parsed.
                if (tlvSet.CompleteTagLength >= 50)
                {
                    chipAuthenticationInfoTlv = tlvSet;
                    break;
                }
            }

            if (chipAuthenticationInfoTlv == null)
            {
                throw new Exception("Tag 0x30 not present in EF.DG14");
            }

            objectList = CDataObjectTLV.GetDOList(chipAuthenticationInfoTlv.Value);
            if (objectList == null || objectList.Count == 0 || !objectList[0].TagEquals(new byte[] { 0x06 }))
            {
                throw new Exception("Tag 0x06 (OBJECT IDENTIFIER) not present in EF.DG14");
            }

            // The chosen SEQUENCE must start with an OBJECT IDENTIFIER of exactly 9 bytes.
            info = objectList[0].Value;
            if (info == null || info.Length != 9)
            {
                throw new Exception("Tag 0x06 (OBJECT IDENTIFIER) invalid length: length should be 9 bytes, it is only "
                    + info.Length + " bytes");
            }

            // The last OID byte decides the algorithm: 2 selects ECDH, any other value selects DH.
            // The matching parameter object is created here, before any Read method writes to it.
            if (info[8] == 2)   // ECDH
            {
                m_algorithm = ECAAlgorithm.ECDH;
                m_ecdh = new CChipAuthenticationECDH();
            }
            else   // DH
            {
                m_algorithm = ECAAlgorithm.DH;
                m_dh = new CChipAuthenticationDH();
            }

            // The second element of the chosen SEQUENCE must be the SubjectPublicKeyInfo SEQUENCE.
            if (objectList.Count == 1 || !objectList[1].TagEquals(new byte[] { 0x30 }))
            {
                throw new Exception("Tag 0x30 (SubjectPublicKeyInfo) not present in EF.DG14");
            }

            ReadSubjectPublicKeyInfo(objectList[1]);
        }

        /// <summary>
        /// Read SubjectPublicKeyInfo.
        /// </summary>
        /// <param name="pkTlv">Tlv containing SubjectPublicKeyInfo.</param>
        private void ReadSubjectPublicKeyInfo(CDataObjectTLV pkTlv)
        {
            // --- Loop to find DoTag list in the data field

            List<CDataObjectTLV> doTagList = CDataObjectTLV.GetDOList(pkTlv.Value);

            // index walks the SubjectPublicKeyInfo elements in order: AlgorithmIdentifier,
            // optional version for DH, then the BIT STRING.
            int index = 0;

            // Check if Algorithm Identifier present
            if (doTagList == null || doTagList.Count == index || !doTagList[index].TagEquals(new byte[] { 0x30 }))
            {
                throw new Exception("Tag 0x30 (AlgorithmIdentifier) not present in EF.DG14");
            }

            ReadAlgorithmIdentifier(doTagList[index]);
            index++;

            // Check if version present
            if (m_algorithm == ECAAlgorithm.DH && doTagList != null && doTagList.Count > index)
            {
                if (doTagList[index].TagEquals(new byte[] { 0x02 }))
                {
                    index++;
                }
            }

            if (doTagList == null || doTagList.Count == index || !doTagList[index].TagEquals(new byte[] { 0x03 }))
            {
                throw new Exception("Tag 0x03 (BIT STRING - Encoded public key) not present in EF.DG14");
            }

            CDataObjectTLV encodedTlv = null;

            if (m_algorithm == ECAAlgorithm.DH)
            {
                // The first byte of a DER BIT STRING value is its unused-bits count; dropping it
                // leaves the DER INTEGER that holds the DH public key.
                byte[] pkValBytes = new byte[doTagList[index].LengthValue - 1];
                Buffer.BlockCopy(doTagList[index].Value, 1, pkValBytes, 0, doTagList[index].LengthValue - 1);

                List<CDataObjectTLV> lstTlvs = CDataObjectTLV.GetDOList(pkValBytes);

                if (lstTlvs == null || lstTlvs.Count == 0 || !lstTlvs[0].TagEquals(new byte[] { 0x02 }))
                {
                    throw new Exception("Tag 0x02 (INTEGER - Public key pk) not present in EF.DG14");
                }

                encodedTlv = lstTlvs[0];
            }
            else
            {
                // For ECDH the whole BIT STRING is passed on, with its unused-bits byte still in
                // front; ReadEncodedPublicKey skips it.
                encodedTlv = doTagList[index];
            }


            ReadEncodedPublicKey(encodedTlv);
        }

        /// <summary>
        /// Read AlgorithmIdentifier.
        /// </summary>
        /// <param name="algoIdTlv">TLV object containing AlgorithmIdentifier.</param>
        private void ReadAlgorithmIdentifier(CDataObjectTLV algoIdTlv)
        {
            // The AlgorithmIdentifier must hold an OID followed by a domain-parameter SEQUENCE.
            List<CDataObjectTLV> doTagList = CDataObjectTLV.GetDOList(algoIdTlv.Value);

            if (m_algorithm == ECAAlgorithm.ECDH)
            {
                if (doTagList == null || doTagList.Count == 0 || !doTagList[0].TagEquals(new byte[] { 0x06 }))
                {
                    throw new Exception("Tag 0x06 (OBJECT IDENTIFIER - Elliptic Curve Public Key) not present in EF.DG14");
                }

                // The OID must match ELLIPTIC_CURVE_PUBLIC_KEY byte for byte; the DH branch does
                // the same against DH_PUBLIC_KEY with 9 bytes.
                if (doTagList[0].LengthValue != 7 || !ELLIPTIC_CURVE_PUBLIC_KEY.SequenceEqual<byte>(doTagList[0].Value))
                {
                    throw new Exception("Tag 0x06 is not the Elliptic Curve Public Key");
                }
            }
            else
            {
                if (doTagList.Count == 0 || !doTagList[0].TagEquals(new byte[] { 0x06 }))
                {
                    throw new Exception("Tag 0x06 (OBJECT IDENTIFIER - DH Public Key) not present in EF.DG14");
                }

                if (doTagList[0].LengthValue != 9 || !DH_PUBLIC_KEY.SequenceEqual<byte>(doTagList[0].Value))
                {
                    throw new Exception("Tag 0x06 is not the DH Public Key");
                }
            }

            // Domain Parameter
            if (doTagList.Count == 1 || !doTagList[1].TagEquals(new byte[] { 0x30 }))
            {
                throw new Exception("Tag 0x30 (Domain parameter) not present in EF.DG14");
            }

            // The second AlgorithmIdentifier element must be a SEQUENCE; its layout is read
            // according to m_algorithm.
            ReadDomainParameter(doTagList[1]);
        }

        private void ReadDomainParameter(CDataObjectTLV domainTlv)
        {
            List<CDataObjectTLV> doTagList = CDataObjectTLV.GetDOList(domainTlv.Value);

            // In the ECDH branch, index ends at 3 (the generator); in the DH branch it ends at 1.
            int index = 0;
            if (m_algorithm == ECAAlgorithm.ECDH)
            {
                if (doTagList == null || doTagList.Count == index || !doTagList[index].TagEquals(new byte[] { 0x02 }))
                {
                    throw new Exception("Tag 0x02 (INTEGER - Version) not present in EF.DG14");
                }

                // The ECDH parameters must start with the single-byte INTEGER version 1.
                if (doTagList[index].LengthValue != 1 || !new byte[] { 0x01 }.SequenceEqual<byte>(doTagList[0].Value))
                {
                    throw new Exception("ECDH is not version 1");
                }

                index++;
            
                if (doTagList == null || doTagList.Count == index || !doTagList[index].TagEquals(new byte[] { 0x30 }))
                {
                    throw new Exception("Tag 0x30 (SEQUENCE - Underlying field) not present in EF.DG14");
                }

                // The field SEQUENCE sets P and P_Size through ChipAuthentication, then the curve
                // SEQUENCE sets A and B.
                ReadUnderlyingField(doTagList[index]);
                index++;

                if (doTagList == null || doTagList.Count == index || !doTagList[index].TagEquals(new byte[] { 0x30 }))
                {
                    throw new Exception("Tag 0x30 (SEQUENCE - Curve Equation) not present in EF.DG14");
                }

                ReadCurveEquation(doTagList[index]);
                index++;

                // The generator G is an OCTET STRING at position 3; ReadGroupParameterG below
                // splits it into coordinates.
                if (doTagList == null || doTagList.Count == index || !doTagList[index].TagEquals(new byte[] { 0x04 }))
                {
                    throw new Exception("Tag 0x04 (OCTET STRING - Group Generator G) not present in EF.DG14");
                }
            }
            else
            {
                // For DH, the prime p comes first; its INTEGER tag is checked inside
                // ReadPrimePField.
                if (doTagList.Count == index)
                {
                    throw new Exception("Tag 0x02 (INTEGER - Prime p) not present in EF.DG14");
                }

                ReadPrimePField(doTagList[index]);
                index++;

                if (doTagList == null || doTagList.Count == index || !doTagList[index].TagEquals(new byte[] { 0x02 }))
                {
                    throw new Exception("Tag 0x04 (OCTET STRING - Group Generator G) not present in EF.DG14");
                }
            }

            // Shared step for both algorithms: the ECDH OCTET STRING or the DH INTEGER at the
            // current index.
            ReadGroupParameterG(doTagList[index]);
            index++;

            // Get algorithm parameters
            if (m_algorithm == ECAAlgorithm.ECDH)
            {
                // Positions 4 and 5 match the ECDH index after the generator: order n, then an
                // optional INTEGER.
                if (doTagList == null || doTagList.Count == 4 || !doTagList[4].TagEquals(new byte[] { 0x02 }))
                {
                    throw new Exception("Tag 0x02 (INTEGER - Group Order n) not present in EF.DG14");
                }

                m_ecdh.N = doTagList[4].Value;
                
                // When the element at position 5 is missing or is not an INTEGER, F defaults to
                // the single byte 0x01.
                if (doTagList == null || doTagList.Count == 5 || !doTagList[5].TagEquals(new byte[] { 0x02 }))
                {
                    m_ecdh.F = new byte[] { 0x01 };
                    return;
                }

                m_ecdh.F = doTagList[5].Value;
            }
        }

        private void ReadUnderlyingField(CDataObjectTLV underFieldTlv)
        {
            List<CDataObjectTLV> doTagList = CDataObjectTLV.GetDOList(underFieldTlv.Value);

            if (doTagList == null || doTagList.Count == 0 || !doTagList[0].TagEquals(new byte[] { 0x06 }))
            {
                throw new Exception("Tag 0x06 (OBJECT IDENTIFIER) not present in EF.DG14");
            }

            // The field OID must match PRIME_FIELD byte for byte, and the prime INTEGER must
            // follow it.
            if (doTagList[0].LengthValue != 7 || !PRIME_FIELD.SequenceEqual<byte>(doTagList[0].Value))
            {
                throw new Exception("Tag 0x06 Prime Field invalid");
            }

            if (doTagList.Count == 1)
            {
                throw new Exception("Tag 0x02 (INTEGER - Prime p) not present in EF.DG14");
            }

            ReadPrimePField(doTagList[1]);
        }

        private void ReadPrimePField(CDataObjectTLV primePTlv)
        {
            if (!primePTlv.TagEquals(new byte[] { 0x02 }))
            {
                throw new Exception("Tag 0x02 (INTEGER - Prime p) not present in EF.DG14");
            }

            // Goes through ChipAuthentication so one method serves both algorithms; m_algorithm
            // must already be set.
            ChipAuthentication.P = primePTlv.Value;
            // P_Size counts the bytes after any leading zero bytes of the INTEGER value.
            ChipAuthentication.P_Size = GetFieldSize(ChipAuthentication.P);
        }

        private void ReadCurveEquation(CDataObjectTLV curveEquationTlv)
        {
            List<CDataObjectTLV> doTagList = CDataObjectTLV.GetDOList(curveEquationTlv.Value);

            if (doTagList == null || doTagList.Count == 0 || !doTagList[0].TagEquals(new byte[] { 0x04 }))
            {
                throw new Exception("Tag 0x04 (OCTET STRING - Parameter a) not present in EF.DG14");
            }

            // Curve coefficients A and B are stored as the raw OCTET STRING contents, in that
            // order.
            m_ecdh.A = doTagList[0].Value;

            if (doTagList == null || doTagList.Count == 1 || !doTagList[1].TagEquals(new byte[] { 0x04 }))
            {
                throw new Exception("Tag 0x04 (OCTET STRING - Parameter b) not present in EF.DG14");
            }

            m_ecdh.B = doTagList[1].Value;
        }

        private void ReadGroupParameterG(CDataObjectTLV groupParamG)
        {
            byte[] groupParam = groupParamG.Value;

            if (m_algorithm == ECAAlgorithm.ECDH)
            {
                // The value must be a leading 0x04 byte followed by X and Y of equal length, so
                // its total length is odd; e.g. 65 bytes give 32-byte G_X and 32-byte G_Y.
                if (groupParam == null || groupParam.Length == 0 || groupParam[0] != 0x04 || groupParam.Length % 2 != 1)
                {
                    throw new Exception("Invalid Group parameter G");
                }

                byte[] gx_gy = new byte[groupParam.Length - 1];

                m_ecdh.G_X = new byte[gx_gy.Length / 2];
                m_ecdh.G_Y = new byte[gx_gy.Length / 2];

                for (int i = 1; i < groupParam.Length; i++)
                {
                    gx_gy[i - 1] = groupParam[i];
                }

                // The first half of the remaining bytes goes to X and the second half to Y.
                for (int i = 0; i < gx_gy.Length; i++)
                {
                    if (i < (gx_gy.Length / 2))
                    {
                        m_ecdh.G_X[i] = gx_gy[i];
                    }
                    else
                    {
                        m_ecdh.G_Y[i - (gx_gy.Length / 2)] = gx_gy[i];
                    }
                }
            }
            else
            {
                // For DH the generator is kept as the raw INTEGER value bytes.
                m_dh.G = groupParam;
            }
        }

        private void ReadEncodedPublicKey(CDataObjectTLV pkTlv)
        {
            byte[] pkVal = pkTlv.Value;

            if (m_algorithm == ECAAlgorithm.ECDH)
            {
                // The value must be the unused-bits byte, the 0x04 byte, then X and Y of equal
                // length, so its total length is even; e.g. 66 bytes yield 32-byte X and 32-byte Y
                // after the first two bytes are skipped.
                if (pkVal == null || pkVal.Length == 0 || pkVal[1] != 0x04 || pkVal.Length % 2 != 0)
                {
                    throw new Exception("Invalid Group parameter G");
                }

                byte[] pkx_pky = new byte[pkVal.Length - 2];

                m_ecdh.PublicKey_X = new byte[pkx_pky.Length / 2];
                m_ecdh.PublicKey_Y = new byte[pkx_pky.Length / 2];

                for (int i = 2; i < pkVal.Length; i++)
                {
                    pkx_pky[i - 2] = pkVal[i];
                }

                for (int i = 0; i < pkx_pky.Length; i++)
                {
                    if (i < (pkx_pky.Length / 2))
                    {
                        m_ecdh.PublicKey_X[i] = pkx_pky[i];
                    }
                    else
                    {
                        m_ecdh.PublicKey_Y[i - (pkx_pky.Length / 2)] = pkx_pky[i];
                    }
                }
            }
            else
            {
                // For DH the key is the INTEGER value extracted from the BIT STRING in
                // ReadSubjectPublicKeyInfo.
                m_dh.PublicKey = pkVal;
            }
        }

        private int GetFieldSize(byte[] field)
        {
            // Counts leading zero bytes and subtracts them, e.g. {0x00, 0xFF, 0x01} gives 2; an
            // empty or all-zero array gives 0.
            int ctr = 0;

            for (int i = 0; i < field.Length; i++)
            {
                if (field[i] != 0x00)
                {
                    break;
                }

                ctr++;
            }

            return field.Length - ctr;
        }

        #endregion

        #region Private Statics
        /// <summary>
        /// Expected OID contents, compared byte for byte with SequenceEqual in
        /// ReadAlgorithmIdentifier and ReadUnderlyingField.
        /// </summary>
        private static byte[] ELLIPTIC_CURVE_PUBLIC_KEY = new byte[] { 0x2A, 0x86, 0x48, 0xCE, 0x3D, 0x02, 0x01 };
        private static byte[] DH_PUBLIC_KEY = new byte[] { 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x03, 0x01};
        private static byte[] PRIME_FIELD = new byte[] { 0x2A, 0x86, 0x48, 0xCE, 0x3D, 0x01, 0x01 };

        /// <summary>
        /// Sent as the SELECT data field; its second byte also serves as the READ BINARY fallback
        /// identifier when the select is refused.
        /// </summary>
        private static byte[] FID = new byte[] { 0x01, 0x0E };
        #endregion
    }
}
