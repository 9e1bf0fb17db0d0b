/*
 * Zero-based position of a transaction within its branch.
 */
namespace Eldeza.Collaboration.Merge.Operations;

internal readonly record struct TransactionIndex(int IndexWithinBranch);
