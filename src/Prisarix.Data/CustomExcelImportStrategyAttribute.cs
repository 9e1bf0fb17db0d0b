using System;

namespace Prisarix.Data
{
    /// <summary>
    /// Задаёт особый порядок импорта записей типа из Excel.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public sealed class CustomExcelImportStrategyAttribute : Attribute
    {
        /// <summary>
        /// Создаёт атрибут.
        /// </summary>
        public CustomExcelImportStrategyAttribute(Type strategyType)
        {
            this.StrategyType = strategyType;
        }

        /// <summary>
        /// Тип порядка импорта
        /// </summary>
        public Type StrategyType { get; }
    }
}
