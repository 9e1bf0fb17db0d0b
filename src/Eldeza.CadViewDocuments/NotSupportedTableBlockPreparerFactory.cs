/*
 * Singleton factory that returns the not-supported table block preparer both for table references
 * keyed by view and for documentation registers. Each preparer yields a fixed not-supported block
 * with no pages.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments;

public sealed class NotSupportedTableBlockPreparerFactory : IConcurrentTableReferenceBlockPreparerFactory, IConcurrentDocumentationRegisterBlockPreparerFactory
{
    public static readonly NotSupportedTableBlockPreparerFactory Instance = new NotSupportedTableBlockPreparerFactory();

    public ITableBlockPreparer<ViewId> Create()
    {
        return NotSupportedTableBlockPreparer<ViewId>.Instance;
    }

    public ITableBlockPreparer<DocumentationRegisterFillEntries<TTemplates>> Create<TTemplates>()
        where TTemplates : class
    {
        return NotSupportedTableBlockPreparer<DocumentationRegisterFillEntries<TTemplates>>.Instance;
    }

    /// <summary>
    /// The private constructor makes Instance the only object of this type.
    /// </summary>
    private NotSupportedTableBlockPreparerFactory()
    {
    }
}
