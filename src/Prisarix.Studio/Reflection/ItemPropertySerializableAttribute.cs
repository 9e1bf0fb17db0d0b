using System;

namespace Prisarix.Studio.Reflection
{
    /// <summary>
    /// Помечает свойство, сохраняемое сериализатором элементов.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ItemPropertySerializableAttribute : Attribute;
}
