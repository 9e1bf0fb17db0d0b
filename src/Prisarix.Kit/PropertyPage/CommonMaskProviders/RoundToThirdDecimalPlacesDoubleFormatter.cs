using System;
using System.Globalization;

namespace Prisarix.Kit.PropertyPage.CommonMaskProviders
{
    /// <summary>
    /// Показывает число, округлённое до трёх знаков после запятой.
    /// </summary>
    public sealed class RoundToThirdDecimalPlacesDoubleFormatter
    {
        /// <summary>
        /// Текст числа с не более чем тремя знаками после запятой.
        /// </summary>
        public string Format(double value, IFormatProvider? provider) =>
            Math.Round(value, 3).ToString("0.###", provider ?? CultureInfo.CurrentCulture);
    }
}
