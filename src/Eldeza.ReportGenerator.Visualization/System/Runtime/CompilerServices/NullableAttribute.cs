namespace System.Runtime.CompilerServices;

/// <summary>
/// Indicates that reference types are to be interpreted as nullable-aware
/// </summary>
[AttributeUsage(
    AttributeTargets.Class |
    AttributeTargets.Property |
    AttributeTargets.Field |
    AttributeTargets.Event |
    AttributeTargets.Parameter |
    AttributeTargets.ReturnValue |
    AttributeTargets.GenericParameter,
    AllowMultiple = false,
    Inherited = false
   )]
internal sealed class NullableAttribute : Attribute
{
    /// <summary>
    /// Flags
    /// </summary>
    public readonly byte[] NullableFlags;

    /// <summary>
    /// Init
    /// </summary>
    /// <param name="flag">Flag</param>
    public NullableAttribute(byte flag)
    {
        // A single flag is wrapped in a one-element array so both constructors expose the same
        // field shape.
        NullableFlags = new byte[] { flag };
    }

    /// <summary>
    /// Init
    /// </summary>
    /// <param name="flag">Flag</param>
    public NullableAttribute(byte[] flag)
    {
        // The array is stored as given, not copied, so changes made to it later by the caller show
        // through this field.
        NullableFlags = flag;
    }
}
