using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Идентификатор части табличной части штампа на конкретном виде листа.
/// Преобразуется в идентификатор семейства по шаблону и распознаётся из него.
/// </summary>
public sealed record StampPartId
{
    /// <summary>
    /// The table identifier is the element at this position of the context root path. Its generated
    /// id carries the part number.
    /// </summary>
    private const int TablePartIndex = 1;

    /// <summary>
    /// Номер части, занятый основным штампом.
    /// </summary>
    public const int OwnerStampPartNumber = 1;

    /// <summary>
    /// Минимальный номер части табличной части.
    /// </summary>
    public const int MinPartNumber = OwnerStampPartNumber + 1;

    private readonly FamilyId stampId;
    private readonly FamilyId tableId;
    private readonly int partNumber;
    private readonly ViewId viewId;

    private StampPartId(
        FamilyId stampId,
        FamilyId tableId,
        int partNumber,
        ViewId viewId)
    {
        this.stampId = stampId;
        this.tableId = tableId;
        this.partNumber = partNumber;
        this.viewId = viewId;
    }

    /// <summary>
    /// Семейство штампа.
    /// </summary>
    public FamilyId StampId
    {
        get => stampId;
    }

    /// <summary>
    /// Семейство табличной части.
    /// </summary>
    public FamilyId TableId
    {
        get => tableId;
    }

    /// <summary>
    /// Номер части.
    /// </summary>
    public int PartNumber
    {
        get => partNumber;
    }

    /// <summary>
    /// Вид листа, к которому принадлежит данная часть.
    /// </summary>
    public ViewId ViewId
    {
        get => viewId;
    }

    /// <summary>
    /// Преобразовать в <see cref="FamilyId"/> по шаблону.
    /// </summary>
    public FamilyId ToFamilyId()
    {
        // The part number is stored as the generated id of the table identifier. It is never
        // negative, because OfTable starts at MinPartNumber and TryParse rejects values below it.
        return FamilyByTemplateIdProvider.CreateFamilyIdByTableStampPart(StampId, TableId.DataObjectId.WithGeneratedId((uint)PartNumber), ViewId);
    }

    /// <summary>
    /// Распознать идентификатор семейства как идентификатор части.
    /// </summary>
    /// <param name="familyId">Идентификатор семейства.</param>
    /// <param name="stampPartId">Идентификатор части.</param>
    /// <returns><c>true</c> в случае успеха, иначе <c>false</c>.</returns>
    public static bool TryParse(FamilyId familyId, [NotNullWhen(true)] out StampPartId? stampPartId)
    {
        var isFamilyByTableStampPart = FamilyByTemplateIdProvider.IsFamilyByTableStampPart(familyId);
        if (!isFamilyByTableStampPart)
        {
            stampPartId = null;
            return false;
        }

        var tableId = familyId.ContextId.RootPathId.At(TablePartIndex);

        // Отсутствующий номер части или номер вне допустимого диапазона означают, что это не часть.
        var optionPartNumber = tableId.GeneratedId;

        // The range check rejects part 1, which belongs to the owning stamp. It also rejects
        // values too large for int, so the cast below cannot overflow.
        if (optionPartNumber is not (>= MinPartNumber and <= int.MaxValue))
        {
            stampPartId = null;
            return false;
        }

        // The stored table identifier has its generated id removed, so it equals the plain table
        // family passed to OfTable.
        stampPartId = new StampPartId(
            new FamilyId(familyId.DataObjectId),
            new FamilyId(tableId.WithoutGeneratedId()),
            (int)optionPartNumber.Value,
            FamilyByTemplateIdProvider.GetCurrentViewId(familyId));
        return true;
    }

    /// <summary>
    /// Построить идентификаторы всех частей одного табличного размещения на указанном листе.
    /// </summary>
    /// <param name="stampId">Идентификатор штампа, к которому относится табличное размещение.</param>
    /// <param name="tableId">Идентификатор табличной части</param>
    /// <param name="partCount">Количество частей для их разделения и размещения на нескольких страницах.</param>
    /// <param name="viewId">Вид листа, к корому принадлежит данная табличная часть.</param>
    /// <returns>Набор идентификаторов.</returns>
    public static ConstantList<StampPartId> OfTable(FamilyId stampId, FamilyId tableId, int partCount, ViewId viewId)
    {
        // Identifiers built from ids with a non-empty context would not survive the
        // ToFamilyId/TryParse round trip, so such ids are rejected.
        Guard.ThrowIf.Invariant.Failed(stampId.IsContextEmpty, "Stamp context must be empty");
        Guard.ThrowIf.Invariant.Failed(tableId.IsContextEmpty, "Table context must be empty");
        Guard.ThrowIf.Invariant.Failed(viewId.IsContextEmpty, "View context must be empty");
        // A partCount of zero yields an empty list. For partCount 3 the parts are numbered 2, 3
        // and 4.
        var builder = ConstantList.CreateBuilder<StampPartId>(partCount);

        for (var index = 0; index < partCount; index++)
        {
            builder.Add(new(stampId, tableId, MinPartNumber + index, viewId));
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Построить идентификаторы всех частей табличных размещений, расположенных на указанном листе.
    /// </summary>
    /// <param name="stamps">Список всех штапов листа.</param>
    /// <param name="tables">Список всех размещений табличных частей.</param>
    /// <param name="sheetId">Идентификатор вида листа, проставляемый в контекст-пару.</param>
    /// <returns>Набор идентификаторов.</returns>
    public static ConstantSet<StampPartId> OfSheet(
        IReadOnlyList<IStamp> stamps,
        IReadOnlyList<ITableInStamp> tables,
        ViewId sheetId)
    {
        Guard.ThrowIf.Argument.IsNull(stamps);
        Guard.ThrowIf.Argument.IsNull(tables);

        var builder = ConstantSet.CreateBuilder<StampPartId>(0);
        if (tables.Count == 0)
        {
            // With no tables there is nothing to build, so the stamp lookup is skipped.
            return builder.MoveToConstant();
        }

        // Только табличные части штампов этого листа.
        var stampIds = new HashSet<FamilyId>(stamps.Count);
        foreach (var stamp in stamps)
        {
            stampIds.Add(stamp.FamilyId);
        }

        foreach (var table in tables)
        {
            // Tables whose stamp lies on another sheet are skipped. The result is a set, so a
            // table listed twice adds its parts only once.
            if (!stampIds.Contains(table.StampId))
            {
                continue;
            }

            foreach (var part in OfTable(table.StampId, table.FamilyId, table.PartCount, sheetId))
            {
                builder.Add(part);
            }
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Построить идентификаторы семейств всех частей табличных размещений, расположенных на указанном листе.
    /// </summary>
    /// <param name="stamps">Список всех штапов листа.</param>
    /// <param name="tables">Список всех размещений табличных частей.</param>
    /// <param name="sheetId">Идентификатор вида листа, проставляемый в контекст-пару.</param>
    /// <returns>Набор идентификаторов семейств.</returns>
    public static IReadOnlyCollection<FamilyId> FamilyIdsOfSheet(
        IReadOnlyList<IStamp> stamps,
        IReadOnlyList<ITableInStamp> tables,
        ViewId sheetId)
    {
        Guard.ThrowIf.Argument.IsNull(stamps);
        Guard.ThrowIf.Argument.IsNull(tables);

        var idSet = OfSheet(stamps, tables, sheetId);
        var familyIds = new List<FamilyId>(idSet.Count);
        foreach (var id in idSet)
        {
            familyIds.Add(id.ToFamilyId());
        }

        return familyIds;
    }
}
