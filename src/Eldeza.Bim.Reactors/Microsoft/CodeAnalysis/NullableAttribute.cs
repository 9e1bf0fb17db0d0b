/*
 * Declares the nullable metadata attribute types as internal classes inside this assembly, each
 * marked with EmbeddedAttribute, with warnings disabled for the file.
 */
#pragma warning disable
// ReSharper disable once CheckNamespace
namespace Microsoft.CodeAnalysis
{
    using System;

    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}

// ReSharper disable once CheckNamespace
namespace System.Runtime.CompilerServices
{
    using System;
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    [Microsoft.CodeAnalysis.EmbeddedAttribute]
    internal sealed class NullableAttribute : Attribute
    {
        /// <summary>
        /// Holds one flag per type position; the single-byte constructor wraps its value in a
        /// one-element array.
        /// </summary>
        public readonly byte[] NullableFlags;

        public NullableAttribute(byte b)
        {
            NullableFlags = new[] { b };
        }

        public NullableAttribute(byte[] b)
        {
            // Stores the caller's array reference as given, without copying it.
            NullableFlags = b;
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    [Microsoft.CodeAnalysis.EmbeddedAttribute]
    internal sealed class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// Single flag that applies as the default across the annotated member or type.
        /// </summary>
        public readonly byte Flag;

        public NullableContextAttribute(byte b)
        {
            Flag = b;
        }
    }
}
