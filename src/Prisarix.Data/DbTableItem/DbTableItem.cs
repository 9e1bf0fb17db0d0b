using System.Collections.Generic;

namespace Prisarix.Data.DbTableItem
{
    /// <summary>
    /// Запись базы, хранящая таблицу строк одного вида.
    /// </summary>
    /// <typeparam name="TRow">Тип строки таблицы</typeparam>
    public abstract class DbTableItem<TRow> : DbObject where TRow : class
    {
        /// <summary>
        /// Изменяемый список строк таблицы
        /// </summary>
        [DataFieldList(Name = "Rows")]
        public List<TRow> List { get; set; } = new();

        /// <summary>
        /// Строки таблицы
        /// </summary>
        public IEnumerable<TRow> Rows => this.List;

        /// <inheritdoc />
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObject = emptyObject;
        }

        /// <summary>
        /// Пустая таблица этого вида
        /// </summary>
        public static IDbObject? EmptyObject { get; private set; }
    }
}
