/*
 * Contract for reordering selected specification rows. CanMove reports whether any selected row
 * has a valid new position, and Move applies the reordering in place to the passed chapter order
 * and group lists, then maps each instance id to its group's new position.
 */
using System.Data;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Specification.Visualization.ViewModel.RowMovingStrategies;

internal interface IRowMovingStrategy
{
    bool CanMove(IReadOnlyList<DataRowView> dataRows, IReadOnlyDictionary<DataRow, SpecificationChapter> chapters,
        List<SpecificationChapter> specificationOrder, IReadOnlyDictionary<DataRow, SpecificationGroup> groups,
        IReadOnlyDictionary<SpecificationGroup, SpecificationChapter> groupChapters);

    IReadOnlyDictionary<InstanceId, int> Move(IReadOnlyList<DataRowView> dataRows,
        IReadOnlyDictionary<DataRow, SpecificationChapter> chapters, List<SpecificationChapter> specificationOrder,
        IReadOnlyDictionary<DataRow, SpecificationGroup> groups,
        IReadOnlyDictionary<SpecificationGroup, SpecificationChapter> groupChapters);
}
