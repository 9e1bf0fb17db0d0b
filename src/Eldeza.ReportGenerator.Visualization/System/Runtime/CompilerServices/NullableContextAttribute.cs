namespace System.Runtime.CompilerServices;

/// <summary>
/// Indicates that reference types are to be interpreted as nullable or not
/// </summary>
[AttributeUsage(
    AttributeTargets.Class |
    AttributeTargets.Struct |
    AttributeTargets.Method |
    AttributeTargets.Interface |
    AttributeTargets.Delegate,
        AllowMultiple = false,
        Inherited = false
       )]
internal sealed class NullableContextAttribute : Attribute
{
    /// <summary>
    /// Flag
    /// </summary>
    public readonly byte Flag;

    /// <summary>
    /// Init
    /// </summary>
    /// <param name="flag">Flag</param>
    public NullableContextAttribute(byte flag)
    {
        // Only one byte is kept here, one flag for everything the attribute is applied to.
        Flag = flag;
    }
}
