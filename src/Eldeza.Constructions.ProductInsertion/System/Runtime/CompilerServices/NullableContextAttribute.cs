/*
 * Attribute that holds one nullable flag byte for a type, method or delegate; it is limited to one
 * per target and is not inherited.
 */
namespace System.Runtime.CompilerServices;

[AttributeUsage(
    AttributeTargets.Class
  | AttributeTargets.Struct
  | AttributeTargets.Method
  | AttributeTargets.Interface
  | AttributeTargets.Delegate,
    AllowMultiple = false,
    Inherited = false)]
sealed internal class NullableContextAttribute : Attribute
{
    public readonly byte Flag;

    public NullableContextAttribute(byte flag) => Flag = flag;
}
