#nullable enable

namespace System.Runtime.CompilerServices
{
    // A copy of the C# compiler's representation of nullable reference types.
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableAttribute : Attribute
    {
        // A list of flags which specify which nullable annotations are
        // present for types constructed from the annotated type.
        public readonly byte[] NullableFlags;

        // Initialize with a single byte flag, used for most types.
        public NullableAttribute(byte flag) => NullableFlags = new byte[] { flag };

        // Initialize with an array of flags.
        public NullableAttribute(byte[] flags) => NullableFlags = flags;
    }
}
