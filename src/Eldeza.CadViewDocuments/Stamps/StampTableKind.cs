using System.Reflection;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Тип заполняемой таблицы штампа листа.
/// </summary>
public sealed record StampTableKind
{
    /// <summary>
    /// Создаёт тип таблицы штампа листа.
    /// </summary>
    /// <param name="storageKey">Ключ слота таблицы.</param>
    /// <param name="frameMarkerTag">Атрибут маркер-блока, идентифицирующий таблицу рамки.</param>
    /// <param name="anchorCorner">Угол листа, к которому привязана таблица.</param>
    private StampTableKind(
        string storageKey,
        string frameMarkerTag,
        StampTableAnchorCorner anchorCorner)
    {
        StorageKey = storageKey;
        FrameMarkerTag = frameMarkerTag;
        AnchorCorner = anchorCorner;
    }

    /// <summary>
    /// Таблица основной надписи первого листа документа.
    /// </summary>
    public static readonly StampTableKind Title = new(
        "TITLE",
        "MAIN_STAMP",
        StampTableAnchorCorner.BottomRight);

    /// <summary>
    /// Основная надпись по форме 3.
    /// </summary>
    public static readonly StampTableKind MainForm3 = new(
        "FORM3",
        "MAIN_STAMP",
        StampTableAnchorCorner.BottomRight);

    /// <summary>
    /// Основная надпись по форме 5.
    /// </summary>
    public static readonly StampTableKind MainForm5 = new(
        "FORM5",
        "MAIN_STAMP",
        StampTableAnchorCorner.BottomRight);

    /// <summary>
    /// Основная надпись по форме 6.
    /// </summary>
    public static readonly StampTableKind MainForm6 = new(
        "FORM6",
        "MAIN_STAMP",
        StampTableAnchorCorner.BottomRight);

    /// <summary>
    /// Таблица ведомости.
    /// </summary>
    public static readonly StampTableKind Inventory = new(
        "INVENTORY",
        "INVENTORY_STAMP",
        StampTableAnchorCorner.BottomLeft);

    /// <summary>
    /// Таблица согласования.
    /// </summary>
    public static readonly StampTableKind Approval = new(
        "APPROVAL",
        "APPROVAL_STAMP",
        StampTableAnchorCorner.BottomLeft);

    /// <summary>
    /// Таблица второго согласования.
    /// </summary>
    public static readonly StampTableKind SecondApproval = new(
        "SECOND_APPROVAL",
        "APPROVAL_STAMP_2",
        StampTableAnchorCorner.BottomLeft);

    /// <summary>
    /// Таблица третьего согласования.
    /// </summary>
    public static readonly StampTableKind ThirdApproval = new(
        "THIRD_APPROVAL",
        "APPROVAL_STAMP_3",
        StampTableAnchorCorner.BottomLeft);

    /// <summary>
    /// Таблица нумерации листа.
    /// </summary>
    public static readonly StampTableKind PageNumbering = new(
        "PAGE_NUMBERING",
        "PAGE",
        StampTableAnchorCorner.TopRight);

    /// <summary>
    /// Все известные таблицы штампа листа.
    /// </summary>
    public static ConstantList<StampTableKind> All => AllTables.Value;

    /// <summary>
    /// Ключ слота таблицы.
    /// </summary>
    public string StorageKey { get; }

    /// <summary>
    /// Атрибут маркер-блока, идентифицирующий таблицу рамки.
    /// </summary>
    public string FrameMarkerTag { get; }

    /// <summary>
    /// Угол листа, к которому привязана таблица.
    /// </summary>
    public StampTableAnchorCorner AnchorCorner { get; }

    /// <summary>
    /// Выбирает слот выбранного шаблона, соответствующий таблице и виду документа.
    /// </summary>
    /// <param name="templates">Выбранные шаблоны документа по слотам.</param>
    /// <param name="sheetSubtype">Вид проектного документа листа, определяющий первый лист основной надписи.</param>
    /// <returns>Текущие данные выбранного для вида слота, включая шаблон и запись атрибутов.</returns>
    public StampTemplateSlotEntries SelectSlot(
        DocumentationSetStampTemplateEntries templates,
        DocumentationSubtype sheetSubtype)
    {
        Guard.ThrowIf.Argument.IsNull(templates, nameof(templates));

        // Dispatch is by the storage key string, so a new instance needs its own case here or
        // selection throws.
        return StorageKey switch
        {
            "TITLE" => SelectTitleSlot(templates, sheetSubtype),
            "FORM3" => templates.Form3,
            "FORM5" => templates.Form5,
            "FORM6" => templates.Form6,
            "INVENTORY" => templates.Inventory,
            "APPROVAL" => templates.Approval,
            "SECOND_APPROVAL" => templates.SecondApproval,
            "THIRD_APPROVAL" => templates.ThirdApproval,
            "PAGE_NUMBERING" => templates.PageNumbering,
            _ => throw new InvalidOperationException(StorageKey)
        };
    }

    /// <summary>
    /// Возвращает выбранный шаблон первого листа основной надписи.
    /// </summary>
    /// <param name="templates">Текущие данные выбранных шаблонов штампов первого листа документа.</param>
    /// <param name="sheetSubtype">Вид проектного документа листа с основной надписью.</param>
    /// <returns>Слот шаблона основной надписи титульного листа.</returns>
    private static StampTemplateSlotEntries SelectTitleSlot(
        DocumentationSetStampTemplateEntries templates,
        DocumentationSubtype sheetSubtype)
    {
        // The title table alone depends on the sheet subtype: the sheets take the main set title slot,
        // and the three document subtypes share the document title slot.
        return sheetSubtype switch
        {
            DocumentationSubtype.Generic or DocumentationSubtype.MainSetSheet => templates.MainSetTitle,
            DocumentationSubtype.MainSetDocument or
            DocumentationSubtype.AttachedDocument or
            DocumentationSubtype.ReferenceDocument => templates.DocumentTitle,
            _ => throw new ArgumentOutOfRangeException(nameof(sheetSubtype), sheetSubtype, null)
        };
    }

    /// <summary>
    /// Собирает постоянные таблицы через отражение, чтобы новый именованный экземпляр не требовал ручного списка.
    /// </summary>
    private static class AllTables
    {
        /// <summary>
        /// The nested class delays reflection until All is first read, after the outer static
        /// fields are set.
        /// </summary>
        public static readonly ConstantList<StampTableKind> Value = Collect();

        private static ConstantList<StampTableKind> Collect()
        {
            var tables = ConstantList.CreateBuilder<StampTableKind>();
            // Every public static field of this type is taken, in the order reflection returns
            // them; a public static field of this type added for another purpose would join the
            // list.
            foreach (FieldInfo field in typeof(StampTableKind).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                // The pattern test skips fields that hold null.
                if (field.GetValue(null) is StampTableKind table)
                    tables.Add(table);
            }

            return tables.MoveToConstant();
        }
    }
}
