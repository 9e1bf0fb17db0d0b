using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Хранит последнее применённое состояние штампа и вычисляет только реально изменившиеся таблицы.
/// </summary>
internal sealed class StampTableFillState
{
    /// <summary>
    /// Вычисляет таблицы с новым заполнением и таблицы, для которых расчётный источник неполный.
    /// </summary>
    /// <param name="tables">Таблицы штампа листа.</param>
    /// <param name="sources">Источники расчёта штампа после загрузки данных.</param>
    /// <param name="stampTexts">Расчётные значения и маркеры штампа.</param>
    /// <returns>Запросы для каждой таблицы и таблицы без применимого расчётного заполнения.</returns>
    public StampTableRequests CollectChanges(
        ConstantList<StampTableKind> tables,
        DocumentationSheetStampSources sources,
        StampSourceTexts stampTexts)
    {
        // A list left at its default is rejected here rather than enumerated below.
        Guard.ThrowIf.Argument.IsStructNotInitialized(tables.IsValid, nameof(tables));

        var requests = ConstantList.CreateBuilder<StampTableRequest>(tables.Count);
        var missingTables = ConstantSet.CreateBuilder<StampTableKind>();
        // Read once for all tables: either every table gets a calculated fill attempt or none
        // does.
        CalculatedSources? calculatedSources = ReadCalculatedSources(sources, stampTexts);
        foreach (StampTableKind table in tables)
        {
            // While any source is still unloaded each table gets a request without a fill and is
            // not reported as missing, so an unfinished load never looks like an absent template.
            if (calculatedSources is null)
            {
                requests.Add(new StampTableRequest(table, null));
                continue;
            }

            StampTemplateSlotEntries? slot = table.SelectSlot(
                calculatedSources.Templates,
                calculatedSources.Subtype);
            // A slot without a selected template, or whose template data is not loaded, counts as
            // missing; the table still gets a request so the result has one entry per input table,
            // in input order.
            if (slot is null || !slot.Template.TryGetData(out TableTemplate? template))
            {
                missingTables.Add(table);
                requests.Add(new StampTableRequest(table, null));
                continue;
            }

            requests.Add(new StampTableRequest(
                table,
                CreateChangedFill(table, template!, slot, calculatedSources)));
        }

        return new StampTableRequests(requests.MoveToConstant(), missingTables.MoveToConstant());
    }

    /// <summary>
    /// Сохраняет заполнение только после успешной записи запрошенных таблиц.
    /// </summary>
    /// <param name="requests">Таблицы, заполнение которых фактически записано в документ.</param>
    public void MarkApplied(ConstantList<StampTableRequest> requests)
    {
        // Only requests that were actually written should be passed in; recording an unwritten
        // fill would make later identical fills look already applied and skip them.
        Guard.ThrowIf.Argument.IsStructNotInitialized(requests.IsValid, nameof(requests));

        foreach (StampTableRequest request in requests)
        {
            // Requests without a fill leave the remembered state of that table untouched.
            if (request.Fill is null)
                continue;

            // Overwrites the previous fill of the table, so only the latest written state is
            // compared against.
            _appliedFills[request.Table] = request.Fill;
        }
    }

    /// <summary>
    /// Читает обязательные расчётные источники и текстовые атрибуты самого штампа.
    /// </summary>
    /// <param name="sources">Коллекция источников штампа листа.</param>
    /// <param name="stampTexts">Расчётные значения и маркеры штампа.</param>
    /// <returns>Полные расчётные входные данные или <see langword="null"/>, если анализ ещё не закончен.</returns>
    private static CalculatedSources? ReadCalculatedSources(
        DocumentationSheetStampSources? sources,
        StampSourceTexts? stampTexts)
    {
        // Each source is checked in turn and any one still unloaded yields null, so a partial set
        // of texts never produces marker values.
        StampSourceTexts? sheetTexts = sources?.SheetTexts.GetData();
        if (sheetTexts is null)
            return null;

        StampSourceTexts? setTexts = sources!.SetTexts.GetData();
        if (setTexts is null)
            return null;

        StampSourceTexts? projectTexts = sources.ProjectTexts.GetData();
        if (projectTexts is null)
            return null;

        DocumentationSetStampTemplateEntries? templates = sources.Templates.GetData();
        if (templates is null || stampTexts is null)
            return null;

        return new CalculatedSources(
            sheetTexts,
            setTexts,
            projectTexts,
            templates,
            stampTexts,
            sources.Subtype);
    }

    /// <summary>
    /// Создаёт заполнение для одной таблицы, если оно отличается от уже применённого.
    /// </summary>
    /// <param name="table">Таблица штампа листа.</param>
    /// <param name="template">Текущий шаблон выбранного для вида слота.</param>
    /// <param name="slot">Текущий способ заполнения выбранного для вида слота.</param>
    /// <param name="sources">Полные расчётные источники анализа штампа.</param>
    /// <returns>Новое заполнение или <see langword="null"/>, если таблица не изменилась.</returns>
    private StampTableFill? CreateChangedFill(
        StampTableKind table,
        TableTemplate template,
        StampTemplateSlotEntries slot,
        CalculatedSources sources)
    {
        // Without a loaded marker map no fill is built, and the table is not reported as missing.
        if (!slot.MarkerMap.TryGetData(out StampMarkerMap? markerMap))
            return null;

        StampTableFill fill = new(
            template,
            StampMarkerValues.Collect(
                markerMap!,
                sources.SheetTexts,
                sources.SetTexts,
                sources.ProjectTexts,
                sources.StampTexts));
        // Returning null for an unchanged fill keeps the document from being rewritten with
        // identical values.
        return IsApplied(table, fill) ? null : fill;
    }

    /// <summary>
    /// Сравнивает способ заполнения с последним записанным значением.
    /// </summary>
    /// <param name="table">Таблица штампа листа.</param>
    /// <param name="fill">Способ заполнения, вычисленный на текущем приближении.</param>
    /// <returns><see langword="true"/>, если таблица уже совпадает с записанным состоянием.</returns>
    private bool IsApplied(StampTableKind table, StampTableFill fill)
    {
        // The template is compared by reference, so a template object reloaded with the same
        // content still counts as changed; the values are compared by their own equality.
        return _appliedFills.TryGetValue(table, out StampTableFill? appliedFill) &&
            ReferenceEquals(appliedFill.Template, fill.Template) &&
            appliedFill.Values.Equals(fill.Values);
    }

    /// <summary>
    /// Keyed by table kind, which is a record, so equality follows its three properties.
    /// </summary>
    private readonly Dictionary<StampTableKind, StampTableFill> _appliedFills = new();

    /// <summary>
    /// Минимальный набор входных данных, по которому строится способ заполнения таблицы штампа листа.
    /// </summary>
    private sealed record CalculatedSources(
        StampSourceTexts SheetTexts,
        StampSourceTexts SetTexts,
        StampSourceTexts ProjectTexts,
        DocumentationSetStampTemplateEntries Templates,
        StampSourceTexts StampTexts,
        DocumentationSubtype Subtype);
}
