/*
 * Layout writer that discards every enqueued layout; the private constructor limits it to the
 * single shared instance.
 */
namespace Eldeza.CadViewDocuments.Stamps;

using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.ModelsRepository.DataProvider;

public sealed class NotWritingTableInStampLayoutWriter : IConcurrentTableInStampLayoutWriter {
    public static readonly NotWritingTableInStampLayoutWriter Instance = new();

    private NotWritingTableInStampLayoutWriter() { }

    public void Enqueue(
        FamilyId tableId,
        TableInStampCutLayout layout
    ) {
        // Do nothing.
    }
}
