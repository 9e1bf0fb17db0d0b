using System;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Базовый атрибут описания элемента (класса или свойства) модели данных.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
    public abstract class ItemAttribute : Attribute;
}
