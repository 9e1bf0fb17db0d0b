/*
 * Turns kvs and diameter into a local resistance coefficient: Factor times diameter⁴ over kvs²,
 * rounded to one decimal.
 */
using System;
using Prisarix.Extensions;

namespace Prisarix.WS.DbObjects;

internal class KvsForLocalResistanceCoefficientCalculator
{
    #region Поля

    private static readonly double Factor = 200 * Math.Pow (10, -12) * Math.Pow (Math.Pow (10, 3) * 3.6 * Math.PI, 2) / 16.0;

    #endregion Поля

    #region Методы

    internal static double CalculateLocalResistanceCoefficientByKvs (double kvs, double diameter)
    {
        // For example, kvs 5 and diameter 15 give about 3.2.
        return kvs.NegativeOrZero () ? 0 : Math.Round (Factor * Math.Pow (diameter, 4) / Math.Pow (kvs, 2), 1);
    }

    #endregion Методы
}
