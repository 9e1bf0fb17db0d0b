using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.VCS;

/// <summary>
/// The transactions of a merge, each branch's since their common ancestor, in order of application.
/// </summary>
public readonly record struct MergedTransactions(ConstantList<Transaction> Local, ConstantList<Transaction> Other);
