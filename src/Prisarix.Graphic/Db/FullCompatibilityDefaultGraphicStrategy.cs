using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Graphic.Db
{
    /// <summary>
    /// Выбор графики по умолчанию для новой записи: графику даёт первая полностью совместимая
    /// с исходной запись того же типа.
    /// </summary>
    /// <typeparam name="T">Тип записей</typeparam>
    public abstract class FullCompatibilityDefaultGraphicStrategy<T> where T : class
    {
        /// <summary>
        /// Первая совместимая с исходной запись или null.
        /// </summary>
        public T? FindCompatible(T source, IEnumerable<T> candidates)
        {
            Guard.ThrowIf.Argument.IsNull(candidates, nameof(candidates));
            return candidates.FirstOrDefault(c => !ReferenceEquals(c, source) && this.IsCompatible(source, c));
        }

        /// <summary>
        /// Совместима ли запись <paramref name="defObj"/> с исходной записью <paramref name="srcObj"/>.
        /// </summary>
        protected abstract bool IsCompatible(T srcObj, T defObj);
    }
}
