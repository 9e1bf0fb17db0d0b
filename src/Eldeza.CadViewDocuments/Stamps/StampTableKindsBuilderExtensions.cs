/*
 * Appends the stamp tables a sheet needs to a table-list builder, based on its presence and count
 * settings. Each extension method reads one setting. A "without" value adds nothing, and any other
 * known value adds the matching StampTableKind entries in a fixed order. Any other enum value
 * throws ArgumentOutOfRangeException, so a new enum member fails loudly instead of silently
 * dropping a table.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Сопоставляет данные документа наличию штамп-таблиц на листе.
/// </summary>
internal static class StampTableKindsBuilderExtensions
{
    public static void AddInventoryTable(
        this ConstantList<StampTableKind>.Builder tables,
        InventoryStampPresence inventoryStamp)
    {
        switch (inventoryStamp)
        {
            case InventoryStampPresence.WithoutStamp:
                return;

            case InventoryStampPresence.WithStamp:
                tables.Add(StampTableKind.Inventory);
                return;

            default:
                throw new ArgumentOutOfRangeException(nameof(inventoryStamp), inventoryStamp, null);
        }
    }

    /// <summary>
    /// Approval tables are added cumulatively: a count of N appends the first N approval kinds in
    /// order. For example, TwoStamps yields Approval and then SecondApproval.
    /// </summary>
    public static void AddApprovalTables(
        this ConstantList<StampTableKind>.Builder tables,
        ApprovalStampCount approvalStamp)
    {
        switch (approvalStamp)
        {
            case ApprovalStampCount.WithoutStamp:
                return;

            case ApprovalStampCount.OneStamp:
                tables.Add(StampTableKind.Approval);
                return;

            case ApprovalStampCount.TwoStamps:
                tables.Add(StampTableKind.Approval);
                tables.Add(StampTableKind.SecondApproval);
                return;

            case ApprovalStampCount.ThreeStamps:
                tables.Add(StampTableKind.Approval);
                tables.Add(StampTableKind.SecondApproval);
                tables.Add(StampTableKind.ThirdApproval);
                return;

            // Reached by a value outside the declared members, such as an integer cast to
            // ApprovalStampCount; the builder is left unchanged.
            default:
                throw new ArgumentOutOfRangeException(nameof(approvalStamp), approvalStamp, null);
        }
    }

    public static void AddPageNumberingTable(
        this ConstantList<StampTableKind>.Builder tables,
        PageNumberingStampPresence pageNumberingStamp)
    {
        switch (pageNumberingStamp)
        {
            case PageNumberingStampPresence.WithoutStamp:
                return;

            case PageNumberingStampPresence.WithStamp:
                tables.Add(StampTableKind.PageNumbering);
                return;

            default:
                throw new ArgumentOutOfRangeException(nameof(pageNumberingStamp), pageNumberingStamp, null);
        }
    }
}
