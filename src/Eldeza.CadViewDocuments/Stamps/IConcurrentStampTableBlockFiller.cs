using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData.Tables;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Fills the block of a stamp's table with the stamp's field values.
/// </summary>
public interface IConcurrentStampTableBlockFiller
{
    /// <summary>
    /// Fills the block <paramref name="blockTableRecordId"/> with <paramref name="template"/>'s table holding <paramref name="values"/>.
    /// </summary>
    void Fill(CadController cadController, ObjectId blockTableRecordId, TableTemplate template, StampFieldValues values);
}
