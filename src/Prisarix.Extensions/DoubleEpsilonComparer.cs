using System;
using System.Collections.Generic;

namespace Prisarix.Extensions
{
    /// <summary>
    /// Сравнивает числа с точностью: числа, отличающиеся меньше чем на точность, равны.
    /// </summary>
    public sealed class DoubleEpsilonComparer : IComparer<double>
    {
        /// <summary>
        /// Создаёт сравнение с заданной точностью (по умолчанию — <see cref="PrisarixLibraryDoubleExtensions.Epsilon"/>).
        /// </summary>
        public DoubleEpsilonComparer(double epsilon = PrisarixLibraryDoubleExtensions.Epsilon)
        {
            this._epsilon = epsilon;
        }

        /// <inheritdoc />
        public int Compare(double x, double y) => Math.Abs(x - y) < this._epsilon ? 0 : x.CompareTo(y);

        private readonly double _epsilon;
    }
}
