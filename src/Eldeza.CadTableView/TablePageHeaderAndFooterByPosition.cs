namespace Eldeza.CadTableView;

using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.TableView.Render;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Шапки и подвалы ЧТЗ, выбранные по положению страниц: определяются доступностью общих
/// классифицированных разделов и собственных разделов страниц.
/// </summary>
/// <param name="First">Первая страница: собственные шапка и подвал, при их отсутствии общие.</param>
/// <param name="Middle">Средняя страница: общие шапка и подвал.</param>
/// <param name="Last">Последняя страница: собственные шапка и подвал, при их отсутствии общие.</param>
internal sealed record TablePageHeaderAndFooterByPosition(
    TablePageHeaderAndFooter First,
    TablePageHeaderAndFooter Middle,
    TablePageHeaderAndFooter Last)
{
    /// <summary>
    /// Шапка и подвал для фрагмента, вмещающегося на одной странице: шапка и подвал первой страницы,
    /// а при отсутствии каждого из них — соответствующая часть последней страницы.
    /// </summary>
    public TablePageHeaderAndFooter Only => new TablePageHeaderAndFooter(
        this.First.Header ?? this.Last.Header,
        this.First.Footer ?? this.Last.Footer);

    /// <summary>
    /// Создаёт выборку шапок и подвалов из разделов области данных ЧТЗ и таблицы высот их строк.
    /// </summary>
    /// <param name="sections">Разделы области данных ЧТЗ.</param>
    /// <param name="rowHeights">Высоты строк по разделам; состав и
    /// порядок внутренних списков совпадает с составом и порядком строк области данных ЧТЗ.</param>
    /// <returns>Шапки и подвалы ЧТЗ по положению страниц.</returns>
    public static TablePageHeaderAndFooterByPosition Create(
        ConstantList<TableRenderSection> sections,
        ConstantList<ConstantList<Distance>> rowHeights)
    {
        // The row height table is indexed by section number, so it must hold one inner list per
        // section in the same order; a shorter table throws when a selected section has no entry.
        Guard.ThrowIf.Argument.IsStructNotInitialized(sections.IsValid, nameof(sections));
        Guard.ThrowIf.Argument.IsStructNotInitialized(rowHeights.IsValid, nameof(rowHeights));

        // Both common header kinds are pooled here and serve the middle page and any page without
        // its own header. The result is tagged CommonHeaderOnFirstPage whatever kinds were
        // gathered.
        var commonHeaderSectionIndexes = IndexesOf(
            sections,
            TableSectionKind.CommonHeaderOnFirstPage,
            TableSectionKind.CommonHeaderOnEveryPage);
        var commonFooterSectionIndexes = IndexesOf(
            sections,
            TableSectionKind.CommonFooter,
            TableSectionKind.CommonFooterOnEveryPage);
        // A page's own sections replace the common ones wholesale rather than adding to them. With
        // one FirstPageHeader and two common headers, the first page gets only the one own
        // section.
        var firstHeaderSectionIndexes = OwnOrCommon(
            IndexesOf(sections, TableSectionKind.FirstPageHeader),
            commonHeaderSectionIndexes);
        var firstFooterSectionIndexes = OwnOrCommon(
            IndexesOf(sections, TableSectionKind.FirstPageFooter),
            commonFooterSectionIndexes);
        var lastHeaderSectionIndexes = OwnOrCommon(
            IndexesOf(sections, TableSectionKind.LastPageHeader),
            commonHeaderSectionIndexes);
        var lastFooterSectionIndexes = OwnOrCommon(
            IndexesOf(sections, TableSectionKind.LastPageFooter),
            commonFooterSectionIndexes);

        // The middle page never looks at own sections, so a document with only FirstPageHeader
        // sections has no header on middle pages.
        return new TablePageHeaderAndFooterByPosition(
            new TablePageHeaderAndFooter(
                PageSectionOf(sections, rowHeights, firstHeaderSectionIndexes, TableSectionKind.CommonHeaderOnFirstPage),
                PageSectionOf(sections, rowHeights, firstFooterSectionIndexes, TableSectionKind.CommonFooter)),
            new TablePageHeaderAndFooter(
                PageSectionOf(sections, rowHeights, commonHeaderSectionIndexes, TableSectionKind.CommonHeaderOnFirstPage),
                PageSectionOf(sections, rowHeights, commonFooterSectionIndexes, TableSectionKind.CommonFooter)),
            new TablePageHeaderAndFooter(
                PageSectionOf(sections, rowHeights, lastHeaderSectionIndexes, TableSectionKind.CommonHeaderOnFirstPage),
                PageSectionOf(sections, rowHeights, lastFooterSectionIndexes, TableSectionKind.CommonFooter)));
    }

    /// <summary>
    /// Собственные разделы страницы, при их отсутствии общие классифицированные разделы.
    /// </summary>
    private static ConstantList<int> OwnOrCommon(
        ConstantList<int> own,
        ConstantList<int> common) => own.Count > 0 ? own : common;

    /// <summary>
    /// Порядковые номера разделов заданного вида.
    /// </summary>
    private static ConstantList<int> IndexesOf(
        ConstantList<TableRenderSection> sections,
        TableSectionKind kind)
    {
        // Passing the same kind twice makes the two-kind search match exactly one kind without a
        // separate loop.
        return IndexesOf(sections, kind, kind);
    }

    /// <summary>
    /// Порядковые номера разделов видов <paramref name="kind"/> и <paramref name="otherKind"/>,
    /// в порядке прохождения разделов структуры.
    /// </summary>
    private static ConstantList<int> IndexesOf(
        ConstantList<TableRenderSection> sections,
        TableSectionKind kind,
        TableSectionKind otherKind)
    {
        var builder = ConstantList.CreateBuilder<int>(0);

        for (var sectionIndex = 0; sectionIndex < sections.Count; sectionIndex++)
        {
            var sectionKind = sections[sectionIndex].Kind;
            // Indexes come out ascending because sections are scanned in order, so joined content
            // keeps the structure's top-to-bottom order.
            if (sectionKind == kind || sectionKind == otherKind)
            {
                builder.Add(sectionIndex);
            }
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Раздел страницы по номерам разделов структуры, переносимым в него в порядке прохождения:
    /// содержимое разделов таблицы сливается в один раздел в исходном порядке, их высоты складываются.
    /// </summary>
    /// <returns>Раздел страницы; <see langword="null"/>, если раздел не выбран.</returns>
    private static TablePageSection? PageSectionOf(
        ConstantList<TableRenderSection> sections,
        ConstantList<ConstantList<Distance>> rowHeights,
        ConstantList<int> sectionIndexes,
        TableSectionKind kind)
    {
        // An empty selection means the page has no such part, and the null makes
        // TablePageHeaderAndFooter.Height count it as zero.
        if (sectionIndexes.Count == 0)
        {
            return null;
        }

        return new TablePageSection(
            TablePageSectionJoiner.Join(sections, sectionIndexes, kind),
            SectionsHeight(rowHeights, sectionIndexes));
    }

    /// <summary>
    /// Суммарная высота выбранных разделов по высотам их строк.
    /// </summary>
    private static Distance SectionsHeight(
        ConstantList<ConstantList<Distance>> rowHeights,
        ConstantList<int> sectionIndexes)
    {
        var result = Distance.Zero;
        foreach (var sectionIndex in sectionIndexes)
        {
            // Sums every row of every chosen section. Sections 0 and 2 with rows of 5 and 3 and of
            // 4 give 12.
            result += SectionHeight(rowHeights[sectionIndex]);
        }

        return result;
    }

    /// <summary>
    /// Высота раздела по высотам его строк.
    /// </summary>
    private static Distance SectionHeight(ConstantList<Distance> rowHeights)
    {
        var result = Distance.Zero;
        foreach (var height in rowHeights)
        {
            result += height;
        }

        return result;
    }
}
