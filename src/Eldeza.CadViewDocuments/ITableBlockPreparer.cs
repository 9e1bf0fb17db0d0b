/*
 * Declares preparing a table block from a typed source, a table id and paging.
 */
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments;

public interface ITableBlockPreparer<in TSource>
{
  TableBlock PrepareBlock(CadController cadController, FamilyId tableId, TSource source, TablePaging paging);
}
