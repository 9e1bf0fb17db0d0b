using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// A kind of table placed in a stamp, typed by its table facade <typeparamref name="TTableInStamp"/> and its table data
/// <typeparamref name="TTableInStampData"/>.
/// </summary>
internal interface ITableInStampKind<TTableInStamp, in TTableInStampData>
{
    /// <summary>
    /// Gets the content keys of <paramref name="tableData"/>'s source.
    /// </summary>
    ConstantList<TableInStampContentKey> ContentKeysOf(TTableInStampData tableData);

    /// <summary>
    /// Creates the cutter of the kind's tables on a document sheet.
    /// </summary>
    ITableInStampDataCutter<TTableInStampData> CreateCutter(
        IConcurrentStampPartsProvider stampPartsProvider,
        IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory,
        IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory,
        IConcurrentTableInStampLayoutWriter layoutWriter);
}
