using System;

namespace Prisarix.Data.Forms.CustomControlServices
{
    /// <summary>
    /// Фильтр вывода записей в дереве базы: показывает записи заданного типа данных.
    /// </summary>
    public abstract class ShowTreeControlFilter
    {
        /// <summary>
        /// Создаёт фильтр для записей заданного типа.
        /// </summary>
        protected ShowTreeControlFilter(Type dataType)
        {
            Guard.ThrowIf.Argument.IsNull(dataType, nameof(dataType));
            this.DataType = dataType;
        }

        /// <summary>
        /// Тип записей, которые показывает фильтр
        /// </summary>
        public Type DataType { get; }

        /// <summary>
        /// Показывать ли запись в дереве.
        /// </summary>
        public virtual bool IsShow(object dbObject) => this.DataType.IsInstanceOfType(dbObject);
    }
}
