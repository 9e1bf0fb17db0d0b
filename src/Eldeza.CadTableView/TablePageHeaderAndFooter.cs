namespace Eldeza.CadTableView;

using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Шапка и подвал ЧТЗ для одной страницы.
/// </summary>
/// <param name="Header">Шапка страницы; <see langword="null"/>, если на ней нет шапки.</param>
/// <param name="Footer">Подвал страницы; <see langword="null"/>, если на ней нет подвала.</param>
internal readonly record struct TablePageHeaderAndFooter(
    TablePageSection? Header,
    TablePageSection? Footer)
{
    /// <summary>
    /// Суммарная высота шапки и подвала страницы: для отсутствующей части высота равна нулю.
    /// </summary>
    public Distance Height => (Header?.Height ?? Distance.Zero) + (Footer?.Height ?? Distance.Zero);
}
