using Eldeza.Collaboration.VCS;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.Commits
{
    /// <summary>
    /// What moving from one commit to another takes: the transactions to unapply, last applied first, then the ones to
    /// apply, in order.
    /// </summary>
    internal readonly record struct CheckoutInfo(IReadOnlyList<TransactionId> TransactionIdsToUnapply,
        IReadOnlyList<TransactionId> TransactionIdsToApply);
}
