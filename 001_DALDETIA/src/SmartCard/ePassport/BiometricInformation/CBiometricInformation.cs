using System;
using System.Collections.Generic;
using System.IO;
using DALDETIA.SmartCard.P7816_4;

namespace DALDETIA.SmartCard.ePassport.BiometricInformation
{
    /// <summary>
    /// Biometric Information Template of EF.DG2 / EF.DG3 (ICAO 9303 part 10, tag 7F60): the
    /// biometric header template (A1) and the biometric data block (5F2E or 7F2E), whose record
    /// (ISO 19794-5 face, ISO 19794-4 finger) holds the image, JPEG or JPEG 2000.
    /// </summary>
    public class CBiometricInformation
    {
        /// <summary>Start of a JPEG image (SOI marker).</summary>
        private static readonly byte[] JPEG_START = { 0xFF, 0xD8, 0xFF };
        /// <summary>Start of a JPEG 2000 file (signature box).</summary>
        private static readonly byte[] JP2_START = { 0x00, 0x00, 0x00, 0x0C, 0x6A, 0x50, 0x20, 0x20 };
        /// <summary>Start of a JPEG 2000 code stream (SOC and SIZ markers).</summary>
        private static readonly byte[] J2K_START = { 0xFF, 0x4F, 0xFF, 0x51 };

        /// <summary>Gets the biometric header template (value of A1).</summary>
        public byte[] BiometricHeaderTemplate { get; private set; }

        /// <summary>Gets the biometric data block (value of 5F2E or 7F2E).</summary>
        public byte[] BiometricDataBlock { get; private set; }

        /// <summary>Gets the image found in the data block; null when there is none.</summary>
        public byte[] Image { get; private set; }

        /// <summary>
        /// Reads the template.
        /// </summary>
        /// <param name="template">Value of the data object 7F60.</param>
        public void ConstructBiometricInformation(byte[] template)
        {
            foreach (CDataObjectTLV dataObject in CDataObjectTLV.GetDOList(template))
            {
                if (dataObject.TagEquals(0xA1))
                {
                    BiometricHeaderTemplate = dataObject.Value;
                }
                else if (dataObject.TagEquals(0x5F2E) || dataObject.TagEquals(0x7F2E))
                {
                    BiometricDataBlock = dataObject.Value;
                }
            }
            if (BiometricDataBlock == null)
            {
                throw new FormatException("No biometric data block (5F2E or 7F2E) in the biometric information template");
            }

            int start = Math.Min(Find(BiometricDataBlock, JPEG_START), Math.Min(Find(BiometricDataBlock, JP2_START), Find(BiometricDataBlock, J2K_START)));
            if (start < BiometricDataBlock.Length)
            {
                Image = new byte[BiometricDataBlock.Length - start];
                Array.Copy(BiometricDataBlock, start, Image, 0, Image.Length);
            }
        }

        /// <summary>
        /// Writes the image to a file.
        /// </summary>
        /// <param name="filePath">Path of the file to write.</param>
        public void SaveImageInFile(string filePath)
        {
            if (Image == null)
            {
                throw new InvalidOperationException("The biometric data block holds no JPEG or JPEG 2000 image");
            }
            File.WriteAllBytes(filePath, Image);
        }

        /// <summary>
        /// Returns the first position of pattern in data, or data.Length when absent.
        /// </summary>
        private static int Find(byte[] data, IList<byte> pattern)
        {
            for (int i = 0; i + pattern.Count <= data.Length; i++)
            {
                int j = 0;
                while (j < pattern.Count && data[i + j] == pattern[j])
                {
                    j++;
                }
                if (j == pattern.Count)
                {
                    return i;
                }
            }
            return data.Length;
        }
    }
}
