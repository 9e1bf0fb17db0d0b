/*
 * Declares internal attribute types in well-known namespaces. One is an empty marker attribute,
 * and the others carry nullability flags as raw bytes that are stored without interpretation.
 * Being internal, they apply only within this assembly.
 */
namespace Microsoft.CodeAnalysis
{
    using System;

    internal sealed class EmbeddedAttribute : Attribute
    {
        public EmbeddedAttribute() { }
    }
}

namespace System.Runtime.CompilerServices
{
    using System;

    /// <summary>
    /// The attribute may be applied only once per target and is not inherited by derived types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableAttribute : Attribute
    {
        public readonly byte[] NullableFlags;

        public NullableAttribute(byte flag)
        {
            // A single flag is stored as a one-element array, so NullableFlags has the same shape
            // whichever constructor is used.
            NullableFlags = new[] { flag };
        }
        public NullableAttribute(byte[] flags)
        {
            // The array passed in is stored as given, not copied.
            NullableFlags = flags;
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// A single byte applied to a whole type, method or delegate.
        /// </summary>
        public readonly byte Flag;

        public NullableContextAttribute(byte flag)
        {
            Flag = flag;
        }
    }
}
