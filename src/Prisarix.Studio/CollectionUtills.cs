using System;
using System.Collections.Generic;

namespace Prisarix.Studio
{
    /// <summary>
    /// Вспомогательные методы для коллекций.
    /// </summary>
    public static class CollectionUtills
    {
        /// <summary>
        /// Устойчиво сортирует список вставками по возрастанию (на месте).
        /// </summary>
        public static void InsertionSort<T>(List<T> list) where T : IComparable
        {
            Guard.ThrowIf.Argument.IsNull(list, nameof(list));
            for (int i = 1; i < list.Count; i++)
            {
                T current = list[i];
                int j = i - 1;
                while (j >= 0 && list[j].CompareTo(current) > 0)
                {
                    list[j + 1] = list[j];
                    j--;
                }
                list[j + 1] = current;
            }
        }
    }
}
