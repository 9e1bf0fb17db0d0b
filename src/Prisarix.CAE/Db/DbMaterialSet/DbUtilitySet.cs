using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Data;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Db.DbMaterialSet
{
    /// <summary>
    /// Запись базы о наборе (комплекте) элементов, ссылающихся на записи других таблиц
    /// (<see cref="DbUtilityUnit"/>); каждый элемент показывается строкой вида (<see cref="ViewItem"/>).
    /// </summary>
    public abstract class DbUtilitySet : DbKit
    {
        /// <summary>
        /// Типы записей, которые можно добавить в набор.
        /// </summary>
        public abstract List<Type> GetUtilityTypes();

        /// <summary>
        /// Строки вида элементов набора
        /// </summary>
        public IEnumerable<ViewItem> Views => this.Children.Select(this.ViewOf);

        /// <summary>
        /// Строка вида для элемента набора; по умолчанию — сам элемент.
        /// </summary>
        protected virtual ViewItem ViewOf(IItem child) => new(child);
    }
}
