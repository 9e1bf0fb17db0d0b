using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Writes the cut layouts of tables in stamps to the repository.
/// </summary>
public interface IConcurrentTableInStampLayoutWriter
{
    /// <summary>
    /// Queues <paramref name="layout"/> to be written as the layout of the table <paramref name="tableId"/>.
    /// </summary>
    void Enqueue(FamilyId tableId, TableInStampCutLayout layout);
}
