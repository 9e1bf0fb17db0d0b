/*
 * Attribute carrying nullability metadata as a byte array, for the target kinds listed in its
 * AttributeUsage.
 */
namespace System.Runtime.CompilerServices;
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
internal sealed class NullableAttribute : System.Attribute
{
    public readonly byte[] NullableFlags;

    /// <summary>
    /// A single byte is wrapped in a one-element array, so NullableFlags is always an array.
    /// </summary>
    public NullableAttribute(byte i)
    {
        this.NullableFlags = new[] { i };
    }

    /// <summary>
    /// Stores the given array reference as it is, without copying.
    /// </summary>
    public NullableAttribute(byte[] i)
    {
        this.NullableFlags = i;
    }
}
