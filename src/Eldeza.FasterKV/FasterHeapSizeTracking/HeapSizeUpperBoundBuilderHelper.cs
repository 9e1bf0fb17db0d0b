/*
 * Size estimates for byte arrays and strings take the content bytes plus the 48-byte reference
 * overhead; a string counts two UTF-16 bytes per character, so "abc" gives 6 + 48 = 54.
 */
namespace Eldeza.FasterKV.FasterHeapSizeTracking
{
    using System.Text;
    using Prisarix.Common.Guard;

    public static class HeapSizeUpperBoundBuilderHelper
    {
        public static HeapSizeUpperBoundBuilder ByteArraySizeBuilder(byte[] arr)
        {
            ThrowIf.Argument.IsNull(arr);

            return HeapSizeUpperBoundBuilder.ForReferenceType<byte[]>(arr.Length);
        }

        public static HeapSizeUpperBoundBuilder StringSizeBuilder(string str)
        {
            ThrowIf.Argument.IsNull(str);

            return HeapSizeUpperBoundBuilder.ForReferenceType<string>((long)Encoding.Unicode.GetByteCount(str));
        }
    }
}
