using System;

namespace Prisarix.Studio.Attributes
{
    /// <summary>
    /// Помечает свойство, сохраняемое при сериализации.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class SerializeAttribute : Attribute;
}
