using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Container;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Interceptors;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

/// <summary>
/// Moves one grip point of a grip group through a write access.
/// </summary>
public interface IConcurrentGripPointAdapter
{
    /// <summary>
    ///     Moves the specified grip point to the specified vector.
    /// </summary>
    /// <param name="writeAccess">The write access.</param>
    /// <param name="groupId">The grip group identifier.</param>
    /// <param name="gripNumber">The grip point number in the grip group.</param>
    /// <param name="shift">The movement vector.</param>
    bool TryMoveGripPoint(RepositoryWriteAccess writeAccess, FamilyId groupId, int gripNumber,
        SpaceVector shift);
}
