using System;

namespace Prisarix.Studio.Reflection
{
    /// <summary>
    /// Помечает свойство УГО, доступное для редактирования.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class UgoPropertyAttribute : Attribute
    {
        /// <summary>
        /// Вид свойства УГО
        /// </summary>
        public PropertyType PrpType { get; set; }
    }
}
