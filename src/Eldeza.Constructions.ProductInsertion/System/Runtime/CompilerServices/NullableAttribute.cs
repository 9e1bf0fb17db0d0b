/*
 * Attribute that stores nullable-annotation flags as a byte array on classes, members, parameters,
 * return values and generic parameters; it is limited to one per target and is not inherited.
 */
namespace System.Runtime.CompilerServices;

[global::System.AttributeUsage(
    global::System.AttributeTargets.Class
  | global::System.AttributeTargets.Property
  | global::System.AttributeTargets.Field
  | global::System.AttributeTargets.Event
  | global::System.AttributeTargets.Parameter
  | global::System.AttributeTargets.ReturnValue
  | global::System.AttributeTargets.GenericParameter,
    AllowMultiple = false,
    Inherited = false)]
sealed internal class NullableAttribute : global::System.Attribute
{
    public readonly byte[] NullableFlags;

    /// <summary>
    /// A single byte is stored as a one-element array.
    /// </summary>
    public NullableAttribute(byte value) => NullableFlags = new[] { value };

    /// <summary>
    /// The given array is stored as it is.
    /// </summary>
    public NullableAttribute(byte[] value) => NullableFlags = value;
}
