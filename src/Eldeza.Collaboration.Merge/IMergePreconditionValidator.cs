using Eldeza.Collaboration.Merge.Data;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge;

/// <summary>
/// One precondition of a merge: it examines the local commit and the other commit, then reports
/// what it found in both.
/// </summary>
internal interface IMergePreconditionValidator
{
    void ExamineLocalCommit(IRepositoryReadAccess readAccess, MergeInitializationNotificationsBuilder notificationsBuilder);

    void ExamineOtherCommit(IRepositoryReadAccess readAccess, MergeInitializationNotificationsBuilder notificationsBuilder);

    void ExamineCollectedInfo(MergeInitializationNotificationsBuilder notificationsBuilder);
}
