/*
 * Enforces one call sequence for every merge precondition validator. Each of the two commits is
 * examined once, in either order. The collected information is then examined and discarded, and
 * the instance is ready for another round. Subclasses supply the four Impl steps and cannot see
 * the flags that keep this order.
 */
using Eldeza.Collaboration.Merge.Data;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge.Preconditions;

internal abstract class MergePreconditionValidatorBase : IMergePreconditionValidator
{
    private bool _localExamined;
    private bool _otherExamined;

    public void ExamineLocalCommit(IRepositoryReadAccess readAccess,
        MergeInitializationNotificationsBuilder notificationsBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Precondition.Failed(!_localExamined, "Local commit already examined");
        // The flag is set before the Impl runs. If the Impl throws, a repeated call for the same
        // commit fails the guard above until ExamineCollectedInfo resets it.
        _localExamined = true;

        ExamineLocalCommitImpl(readAccess, notificationsBuilder);
    }

    public void ExamineOtherCommit(IRepositoryReadAccess readAccess,
        MergeInitializationNotificationsBuilder notificationsBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Precondition.Failed(!_otherExamined, "Other commit already examined");
        _otherExamined = true;

        ExamineOtherCommitImpl(readAccess, notificationsBuilder);
    }

    public void ExamineCollectedInfo(MergeInitializationNotificationsBuilder notificationsBuilder)
    {
        Guard.ThrowIf.Precondition.Failed(_localExamined, "Local commit not examined");
        Guard.ThrowIf.Precondition.Failed(_otherExamined, "Other commit not examined");

        ExamineCollectedInfoImpl(notificationsBuilder);

        // Dropping after the cross-commit check and before the flag reset lets the next round
        // start from empty subclass state.
        DropCollectedInfoImpl();

        _localExamined = false;
        _otherExamined = false;
    }

    protected abstract void ExamineLocalCommitImpl(IRepositoryReadAccess readAccess,
        MergeInitializationNotificationsBuilder notificationsBuilder);

    protected abstract void ExamineOtherCommitImpl(IRepositoryReadAccess readAccess,
        MergeInitializationNotificationsBuilder notificationsBuilder);

    protected abstract void ExamineCollectedInfoImpl(MergeInitializationNotificationsBuilder notificationsBuilder);

    protected abstract void DropCollectedInfoImpl();
}
