using System.Globalization;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic;

/// <summary>
/// Хэлпер для <see cref="CultureInfo"/>.
/// </summary>
internal static class CultureInfoHelper
{
    /// <summary>
    /// Проверяет: имя разделителя десятичных цифр дефолтное, либо нет.
    /// </summary>
    /// <remarks>
    /// Результат этого метода зависит от установленной в системе культуры.
    /// Если в системе сменить культуру, мы получим другой результат. Мы не можем на это
    /// рассчитывать, так как, даже если мы подменим показатели культуры у нашего потока, в том же
    /// потоке работают плагины, часть API и резолвляторы NuGet-пакетов, которые будут нас подводить.
    /// </remarks>
    internal static bool IsDefaultNumberDecimalSeparator()
    {
        // With useUserOverride false this reads the built-in en-US separator; the other instance
        // includes user overrides, so the result is false only when the user changed the
        // separator.
        var defaultDecimalSeparator = new CultureInfo("en-US", false).NumberFormat.NumberDecimalSeparator;
        return new CultureInfo("en-US").NumberFormat.NumberDecimalSeparator.Equals(
            defaultDecimalSeparator,
            StringComparison.Ordinal);
    }
}
