/*
 * Groups a stamp sheet area, the part sheets, a default part sheet and the table settings.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadViewDocuments.Stamps;

public sealed record StampPageTableFrame(
    StampSheetArea StampSheet,
    ConstantList<StampPartSheet> PartSheets,
    StampSheetArea DefaultPartSheet,
    TableInStampSettings Settings);
