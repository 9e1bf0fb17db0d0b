/*
 * Declares a factory for table block preparers whose source is a view id.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentTableReferenceBlockPreparerFactory
{
  ITableBlockPreparer<ViewId> Create();
}
