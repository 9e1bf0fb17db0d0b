/*
 * Shared base for stamp table kinds that show a documentation register. It derives the content
 * keys and the fill source from the same two values of the register data, Content and Templates.
 * ContentKeysOf returns exactly two keys, content first and then templates. All three members are
 * sealed, so derived kinds only choose the type arguments.
 */
namespace Eldeza.CadViewDocuments.Stamps;

using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Prisarix.Collections.WriteProtected.Constant.List;
using static Guard.ThrowIf;

internal abstract class DocumentationRegisterInStampKindBase<TRegisterInStamp, TRegisterInStampData, TTemplates>
    : TableInStampKindBase<TRegisterInStamp, TRegisterInStampData, DocumentationRegisterFillEntries<TTemplates>>
    where TRegisterInStamp : class, IDocumentationRegisterInStamp
    where TRegisterInStampData : class, IDocumentationRegisterInStampData<TRegisterInStamp, TTemplates>
    where TTemplates : class {
    public sealed override ConstantList<TableInStampContentKey> ContentKeysOf(
        TRegisterInStampData tableData
    ) {
        Argument.IsNull(tableData, nameof(tableData));

        return ConstantList.Create(
            TableInStampContentKey.Of(tableData.Content),
            TableInStampContentKey.Of(tableData.Templates)
        );
    }

    /// <summary>
    /// The table reference factory is not used here; only the documentation register factory is
    /// checked and asked for a preparer typed by the template entries.
    /// </summary>
    protected sealed override ITableBlockPreparer<DocumentationRegisterFillEntries<TTemplates>> CreateSourceBlockPreparer(
        IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory,
        IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory
    ) {
        Argument.IsNull(documentationRegisterBlockPreparerFactory, nameof(documentationRegisterBlockPreparerFactory));

        return documentationRegisterBlockPreparerFactory.Create<TTemplates>();
    }

    protected sealed override DocumentationRegisterFillEntries<TTemplates> SourceOf(
        TRegisterInStamp table,
        TRegisterInStampData tableData
    ) {
        // Only the data is read; the table argument does not affect the source.
        Argument.IsNull(tableData, nameof(tableData));

        return new(tableData.Content, tableData.Templates);
    }
}
