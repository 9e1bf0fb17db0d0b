/*
 * Output of GetTraceSettingsCommand pairing a system and construction with a segment product id.
 * The constructor rejects a default TraceSystemAndConstruction, so SystemAndConstruction is always
 * initialized.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Pipe.Events;

public sealed class TraceSettings
{
    public TraceSettings(TraceSystemAndConstruction systemAndConstruction, ProductId segmentId)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(systemAndConstruction.IsInitialized, nameof(systemAndConstruction));

        SystemAndConstruction = systemAndConstruction;
        SegmentId = segmentId;
    }

    public TraceSystemAndConstruction SystemAndConstruction { get; }

    public ProductId SegmentId { get; }
}
