using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Provides the parts a stamp is drawn of (its frame block and its tables' blocks) and the inner frames of the stamp formats; safe for several threads.
/// </summary>
internal interface IConcurrentStampPartsProvider
{
    /// <summary>
    /// Finds or creates in <paramref name="cadController"/>'s drawing the frame block of <paramref name="stampId"/> of
    /// <paramref name="frameFormat"/> and a block for each of <paramref name="tables"/>, filling those that ask for it.
    /// </summary>
    /// <returns><see langword="false"/> when the frame block can neither be found nor cloned from the template.</returns>
    bool TryPrepareParts(CadController cadController, InstanceId stampId, StampFrameFormat frameFormat,
        ReadOnlyList<StampTableRequest> tables, out StampParts parts);

    /// <summary>
    /// Reads the inner frame of the stamp template of <paramref name="frameFormat"/>.
    /// </summary>
    /// <returns><see langword="false"/> when the template has no such frame block or its frame markers are missing.</returns>
    bool TryGetInnerFrame(CadController cadController, StampFrameFormat frameFormat, out StampInnerFrame innerFrame);
}
