/*
 * Zero-based position of an operation within its transaction.
 */
namespace Eldeza.Collaboration.Merge.Operations;

internal readonly record struct OperationIndex(int IndexWithinTransaction);
