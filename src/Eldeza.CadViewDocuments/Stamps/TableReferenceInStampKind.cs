/*
 * Describes how table references behave inside a stamp. The content key list holds one key, built
 * from the data's source content. The source of each table is the view id stored on the table
 * family. Blocks for that source are prepared by a preparer from the table reference factory.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadViewDocuments.Stamps;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class TableReferenceInStampKind : TableInStampKindBase<ITableReferenceInStamp, ITableReferenceInStampData, ViewId>
{
    public override ConstantList<TableInStampContentKey> ContentKeysOf(ITableReferenceInStampData tableData)
    {
        Guard.ThrowIf.Argument.IsNull(tableData);

        // Always a single-element list.
        return ConstantList.Create(TableInStampContentKey.Of(tableData.SourceContent));
    }

    protected override ITableBlockPreparer<ViewId> CreateSourceBlockPreparer(IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory
        , IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory)
    {
        Guard.ThrowIf.Argument.IsNull(tableReferenceBlockPreparerFactory);

        // Each call creates a new preparer from the factory.
        return tableReferenceBlockPreparerFactory.Create();
    }

    protected override ViewId SourceOf(ITableReferenceInStamp table
        , ITableReferenceInStampData tableData)
    {
        Guard.ThrowIf.Argument.IsNull(table);

        // The source is taken from the table family itself; `tableData` is not read.
        return table.SourceViewId;
    }
}
