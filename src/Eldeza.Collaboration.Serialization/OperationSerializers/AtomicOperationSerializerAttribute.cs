using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Collaboration.Serialization.OperationSerializers
{
  /// <summary>
  /// Атрибут для обозначения отдельного сериализатора атомарной операции
  /// </summary>
  [System.AttributeUsage(System.AttributeTargets.Class, Inherited = false)]
  [ReflectionCollectedContract("EldezaApi")]
  internal sealed class AtomicOperationSerializerAttribute : System.Attribute
  {
  }
}
