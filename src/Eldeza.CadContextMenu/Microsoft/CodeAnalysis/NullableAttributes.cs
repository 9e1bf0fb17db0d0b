/*
 * Declares internal attribute types that C# uses to record nullable annotations in metadata, plus
 * an empty marker attribute. Warnings are suppressed and nullable annotations enabled for the
 * file's code, and both are restored at the end. NullableAttribute keeps a byte array of flags,
 * and NullableContextAttribute keeps a single byte. Because every type is internal, these copies
 * are visible only within this assembly.
 */
#pragma warning disable
#nullable enable

namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : global::System.Attribute
    {
    }
}

namespace System.Runtime.CompilerServices
{
    [global::System.AttributeUsage(global::System.AttributeTargets.Class | global::System.AttributeTargets.Property | global::System.AttributeTargets.Field | global::System.AttributeTargets.Event | global::System.AttributeTargets.Parameter | global::System.AttributeTargets.ReturnValue | global::System.AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableAttribute : global::System.Attribute
    {
        /// <summary>
        /// Holds one flag per annotated position. The single-byte constructor still produces an
        /// array, so readers always see an array.
        /// </summary>
        public readonly byte[] NullableFlags;

        public NullableAttribute(byte i)
        {
            // Wraps the byte in a one-element array so both constructors fill the same field.
            NullableFlags = new[] { i };
        }
        public NullableAttribute(byte[] i)
        {
            // The array reference is stored as given, so later changes by the caller show through.
            NullableFlags = i;
        }
    }
    
    [global::System.AttributeUsage(global::System.AttributeTargets.Class | global::System.AttributeTargets.Struct | global::System.AttributeTargets.Method | global::System.AttributeTargets.Interface | global::System.AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableContextAttribute : global::System.Attribute
    {
        /// <summary>
        /// One flag applied as the default for everything inside the annotated class, struct,
        /// method, interface or delegate.
        /// </summary>
        public readonly byte Flag;

        public NullableContextAttribute(byte i)
        {
            Flag = i;
        }
    }

}
#pragma warning restore
#nullable disable
