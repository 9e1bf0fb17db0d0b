/*
 * Declares a factory for table block preparers filled from documentation register entries.
 */
namespace Eldeza.CadViewDocuments;

public interface IConcurrentDocumentationRegisterBlockPreparerFactory
{
  ITableBlockPreparer<DocumentationRegisterFillEntries<TTemplates>> Create<TTemplates>()
    where TTemplates : class;
}
