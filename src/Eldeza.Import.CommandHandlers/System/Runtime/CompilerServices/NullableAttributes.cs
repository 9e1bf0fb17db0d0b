#nullable enable

namespace System.Runtime.CompilerServices;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
sealed partial class NullableAttribute : Attribute
{
    /// <summary>
    /// NullableAttribute constructor.
    /// </summary>
    public NullableAttribute(byte flag)
    {
        // A single flag is stored as a one-element array, so readers handle both constructors the
        // same way.
        NullableFlags = new byte[] { flag };
    }

    /// <summary>
    /// NullableAttribute constructor.
    /// </summary>
    public NullableAttribute(byte[] flags)
    {
        // The array is stored as given, without copying.
        NullableFlags = flags;
    }
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate,
                AllowMultiple = false, Inherited = false)]
sealed partial class NullableContextAttribute : Attribute
{
    /// <summary>Construct the instance.</summary>
    /// <param name="flag">
    /// The flag is specifies the default nullable context used for the body of a method, its parameter types, and its return type. It can be overridden
    /// for nested constructs via annotations (for example, "?" and "!"), but those don't affect the metadata.
    /// </param>
    public NullableContextAttribute(byte flag)
    {
        // The flag is the default nullability for members without their own annotation.
        Flag = flag;
    }
}
