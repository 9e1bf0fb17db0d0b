using System;

namespace Prisarix.Data
{
    /// <summary>
    /// Задаёт конвертер (IDbConverter), который обновляет записи типа при переходе базы на новую версию.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = true)]
    public sealed class DbConverterAttribute : Attribute
    {
        /// <summary>
        /// Создаёт атрибут.
        /// </summary>
        public DbConverterAttribute(Type converterType)
        {
            this.ConverterType = converterType;
        }

        /// <summary>
        /// Тип конвертера
        /// </summary>
        public Type ConverterType { get; }
    }
}
