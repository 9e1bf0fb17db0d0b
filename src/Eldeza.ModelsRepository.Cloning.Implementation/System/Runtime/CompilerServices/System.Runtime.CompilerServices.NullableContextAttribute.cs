/*
 * Attribute carrying a single nullability flag byte for a class, struct, method, interface or
 * delegate.
 */
namespace System.Runtime.CompilerServices;
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
internal sealed class NullableContextAttribute : System.Attribute
{
    public readonly byte Flag;

    public NullableContextAttribute(byte i)
    {
        Flag = i;
    }
}
