#nullable enable

namespace System.Runtime.CompilerServices
{
    // A copy of the C# compiler's representation of the default nullable context.
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableContextAttribute : Attribute
    {
        // Default nullable flag for the annotated member.
        public readonly byte Flag;

        // Initialize with the default nullable context for the containing type/module.
        public NullableContextAttribute(byte flag) => Flag = flag;
    }
}
