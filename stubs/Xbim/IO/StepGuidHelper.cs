// Stand-in for Xbim.IO.Step21.StepGuidHelper (Xbim toolkit, not served): the 22-character
// compressed GUID form IFC uses for GlobalId (ISO 10303-21 / IFC GlobalId encoding).
using System;

namespace Xbim.IO.Step21
{
    public static class StepGuidHelper
    {
        private const string Alphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_$";

        /// <summary>
        /// Encodes the 128 bits of the GUID (in its textual byte order) as 22 base-64 digits: the
        /// first digit carries 2 bits, each following digit 6 bits.
        /// </summary>
        public static string ConvertToBase64(Guid guid)
        {
            byte[] bytes = Convert.FromHexString(guid.ToString("N"));
            var result = new char[22];
            result[0] = Alphabet[bytes[0] >> 6];
            int bitBuffer = bytes[0] & 0x3F;
            int bitCount = 6;
            int byteIndex = 1;
            for (var i = 1; i < 22; i++)
            {
                // Feed whole bytes until six bits are ready.
                while (bitCount < 6)
                {
                    bitBuffer = (bitBuffer << 8) | bytes[byteIndex++];
                    bitCount += 8;
                }
                bitCount -= 6;
                result[i] = Alphabet[(bitBuffer >> bitCount) & 0x3F];
                bitBuffer &= (1 << bitCount) - 1;
            }
            return new string(result);
        }
    }
}
