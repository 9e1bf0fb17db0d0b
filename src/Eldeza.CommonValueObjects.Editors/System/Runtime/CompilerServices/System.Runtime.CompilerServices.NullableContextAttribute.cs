/*
 * Attribute that stores a single byte in Flag. It may be applied once to a class, struct, method,
 * interface or delegate, and it is not inherited.
 */
namespace System.Runtime.CompilerServices
{
    using global::System;


    [AttributeUsage(
        AttributeTargets.Class |
        AttributeTargets.Struct |
        AttributeTargets.Method |
        AttributeTargets.Interface |
        AttributeTargets.Delegate,
        AllowMultiple = false,
        Inherited = false)]
    internal sealed partial class NullableContextAttribute : Attribute
    {
        public NullableContextAttribute(byte b)
        {
            Flag = b;
        }
    }
}
