/*
 * Attribute that stores nullable reference annotations as byte flags in NullableFlags. The
 * single-byte constructor wraps its value in a one-element array. The array constructor stores the
 * given array reference itself, without copying it.
 */
namespace System.Runtime.CompilerServices
{
    using global::System;


    [AttributeUsage(
        AttributeTargets.Class |
        AttributeTargets.Property |
        AttributeTargets.Field |
        AttributeTargets.Event |
        AttributeTargets.Parameter |
        AttributeTargets.ReturnValue |
        AttributeTargets.GenericParameter,
        AllowMultiple = false,
        Inherited = false)]
    internal sealed partial class NullableAttribute : Attribute
    {
        public NullableAttribute(byte b)
        {
            NullableFlags = new byte[] { b };
        }

        public NullableAttribute(byte[] b)
        {
            NullableFlags = b;
        }
    }
}
