using Eldeza.ModelsRepository.BasicData.Documentation;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Сопоставляет данные документа наличию штамп-таблиц на листе.
/// </summary>
internal static class StampTableKindsBuilderExtensions
{
    /// <summary>
    /// Adds the inventory table only when it is placed on every sheet; an unknown presence value
    /// throws rather than being ignored.
    /// </summary>
    public static void AddInventoryTable(
        this ConstantList<StampTableKind>.Builder tables,
        InventoryStampPresence inventoryStamp)
    {
        switch (inventoryStamp)
        {
            case InventoryStampPresence.None:
                return;

            case InventoryStampPresence.IncludeOnEverySheet:
                tables.Add(StampTableKind.Inventory);
                return;

            default:
                throw new ArgumentOutOfRangeException(nameof(inventoryStamp), inventoryStamp, null);
        }
    }

    /// <summary>
    /// Approval tables are added cumulatively: Two adds the first and second, Three adds all three,
    /// always first to third.
    /// </summary>
    public static void AddApprovalTables(
        this ConstantList<StampTableKind>.Builder tables,
        ApprovalStampCount approvalStamp)
    {
        switch (approvalStamp)
        {
            case ApprovalStampCount.None:
                return;

            case ApprovalStampCount.One:
                tables.Add(StampTableKind.Approval);
                return;

            case ApprovalStampCount.Two:
                tables.Add(StampTableKind.Approval);
                tables.Add(StampTableKind.SecondApproval);
                return;

            case ApprovalStampCount.Three:
                tables.Add(StampTableKind.Approval);
                tables.Add(StampTableKind.SecondApproval);
                tables.Add(StampTableKind.ThirdApproval);
                return;

            default:
                throw new ArgumentOutOfRangeException(nameof(approvalStamp), approvalStamp, null);
        }
    }

    /// <summary>
    /// Adds the page numbering table only for every-sheet presence; unknown values throw.
    /// </summary>
    public static void AddPageNumberingTable(
        this ConstantList<StampTableKind>.Builder tables,
        PageNumberingStampPresence pageNumberingStamp)
    {
        switch (pageNumberingStamp)
        {
            case PageNumberingStampPresence.None:
                return;

            case PageNumberingStampPresence.IncludeOnEverySheet:
                tables.Add(StampTableKind.PageNumbering);
                return;

            default:
                throw new ArgumentOutOfRangeException(nameof(pageNumberingStamp), pageNumberingStamp, null);
        }
    }
}
