namespace Eldeza.CadTableView;

using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.TableView.Render;
using Prisarix.Collections.WriteProtected.Constant.List;

/// <summary>
/// Сборка раздела страницы из нескольких разделов структуры ЧТЗ: содержимое разделов таблицы сливается
/// в один раздел в порядке их переноса.
/// </summary>
internal static class TablePageSectionJoiner
{
    /// <summary>
    /// Собирает раздел страницы из разделов структуры, выбранных по порядковым номерам
    /// <paramref name="sectionIndexes"/>: их содержимое и объединения их ячеек переносятся в результат
    /// в порядке прохождения номеров; вид результата задаётся отдельно. При единственном выбранном разделе
    /// его порядок строк не затрагивается, только задаётся вид <paramref name="kind"/>.
    /// </summary>
    /// <param name="sections">Разделы структуры ЧТЗ.</param>
    /// <param name="sectionIndexes">Порядковые номера разделов структуры.</param>
    /// <param name="kind">Классификация полученного раздела.</param>
    /// <returns>Раздел страницы.</returns>
    public static TableRenderSection Join(
        ConstantList<TableRenderSection> sections,
        ConstantList<int> sectionIndexes,
        TableSectionKind kind)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(sections.IsValid, nameof(sections));
        Guard.ThrowIf.Argument.IsStructNotInitialized(sectionIndexes.IsValid, nameof(sectionIndexes));

        // A single section is reused as is with only its kind replaced, which keeps its rows and
        // merged regions untouched.
        if (sectionIndexes.Count == 1)
        {
            return sections[sectionIndexes[0]] with
            {
                Kind = kind,
            };
        }

        var rows = ConstantList.CreateBuilder<TableRenderRow>(0);
        var mergedRegions = ConstantList.CreateBuilder<TableRenderMergedRegion>(0);

        foreach (var sectionIndex in sectionIndexes)
        {
            var section = sections[sectionIndex];
            // Rows already collected set the offset for this section's merged regions. With three
            // rows joined before, a region on row 0 of this section moves to row 3.
            var rowOffset = rows.Count;
            foreach (var row in section.Rows)
            {
                rows.Add(row);
            }

            foreach (var region in section.MergedRegions)
            {
                // Regions must be shifted after the earlier rows are counted and before the next
                // section adds rows, or they would point into the wrong section's rows.
                mergedRegions.Add(region.ShiftRows(rowOffset));
            }
        }

        // An empty index list gives a section with no rows and no regions, though PageSectionOf
        // never passes one.
        return new TableRenderSection(kind, rows.MoveToConstant(), mergedRegions.MoveToConstant());
    }
}
