using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Graphic.Db
{
    /// <summary>
    /// Выбор графики по умолчанию для новой записи: из записей того же типа, прошедших фильтр,
    /// берётся наиболее совместимая с исходной (наименьшая при сравнении), и её графика
    /// становится графикой исходной записи.
    /// </summary>
    /// <typeparam name="T">Тип записей</typeparam>
    public abstract class BestCompatibilityDefaultGraphicStrategy<T> where T : class
    {
        /// <summary>
        /// Запись, для которой выбирается графика
        /// </summary>
        protected T SourceObject { get; private set; } = null!;

        /// <summary>
        /// Находит запись, наиболее совместимую с исходной, или null, если подходящих нет.
        /// </summary>
        public T? FindBest(T source, IEnumerable<T> candidates)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));
            Guard.ThrowIf.Argument.IsNull(candidates, nameof(candidates));
            this.SourceObject = source;
            List<T> suitable = candidates.Where(c => !ReferenceEquals(c, source) && this.Filter(c)).ToList();
            if (suitable.Count == 0)
            {
                return null;
            }
            suitable.Sort(this.Compare);
            return suitable[0];
        }

        /// <summary>
        /// Подходит ли запись для выбора; по умолчанию подходит любая запись типа.
        /// </summary>
        protected virtual bool Filter(T arg) => arg is not null;

        /// <summary>
        /// Сравнивает совместимость двух записей с исходной: отрицательное — первая совместимее.
        /// </summary>
        protected abstract int Compare(T x, T y);
    }
}
