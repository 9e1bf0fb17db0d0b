using System;
using System.Collections.Generic;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Порядок категорий в окне свойств: пары «категория, порядковый номер».
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CategoryOrdersAttribute : Attribute
    {
        /// <summary>
        /// Создаёт атрибут из пар «категория, порядковый номер».
        /// </summary>
        public CategoryOrdersAttribute(params object[] categoryOrderPairs)
        {
            Guard.ThrowIf.Argument.IsNull(categoryOrderPairs, nameof(categoryOrderPairs));
            if (categoryOrderPairs.Length % 2 != 0)
            {
                throw new ArgumentException("Категории и порядковые номера задаются парами.", nameof(categoryOrderPairs));
            }
            var orders = new Dictionary<object, int>();
            for (int i = 0; i < categoryOrderPairs.Length; i += 2)
            {
                orders[categoryOrderPairs[i]] = Convert.ToInt32(categoryOrderPairs[i + 1]);
            }
            this.Orders = orders;
        }

        /// <summary>
        /// Порядковые номера категорий
        /// </summary>
        public IReadOnlyDictionary<object, int> Orders { get; }
    }
}
