using System.Runtime.CompilerServices;

namespace Eldeza.Pipeline.BasicBlocks;

/// <summary>
/// Utility methods that allow to obtain a membership status for specific collections
/// </summary>
public static class CollectionMembership
{
	/// <summary>
	/// Check if the specified collection contains the specified item efficiently
	/// </summary>
	/// <remarks>
	/// The collections are split into two general types: those memebrship status can directly be determined
	/// (like <see cref="IVersionedComposition{T}"/>) and those that don't have any specialized membership checks (e.g. <see cref="List{T}"/>).
	/// For collections of the latter types, the fast membership check requires construction of a <see cref="HashSet{T}"/>, which internally
	/// has a complexity of O(N) - the same order as a direct linear search.
	/// Thus to make this method more efficient, we take advantage of the fact that (usually) a collection with membership checkes
	/// would be used to read a lot of input items. So to reduce the total complexity, we cache all the constructed sets by the instance of a collection.
	/// To save the memory, we use a conditional waek table. Suppose there was a collection used to check the membership, all the collection is only refereced by these checks and now the check is no more needed.
	/// Now the user no longer holds any reference to the collection, and neither to the <see cref="HashSet{T}"/> that were cached. So as the GC holds any strong references to the conditional weak table,
	/// but to the weak referecence only, both the user's collection and all the <see cref="HashSet{T}"/>s it used to cache are now eligible for GC collection.
	/// Hence we can check if the specified collection contains an item by obtaining a cached object which was alreay contructed by prevoius calls to this method. If the collection was not processed before,
	/// we would build the <see cref="HashSet{T}"/> and would cach it to reduce the further required time.
	/// </remarks>
	public static bool Contains<T>(IReadOnlyCollection<T> collection, T item)
	{
		Guard.ThrowIf.Argument.IsNull(collection);
		Guard.ThrowIf.Argument.IsNull(item);

		// Collections that answer membership themselves skip the cache entirely, so no set is
		// built or kept for them.
		if (collection is IVersionedComposition<T> directMembershipTestProvider)
		{
			return directMembershipTestProvider.Contains(item);
		}

		// The set is built once per collection instance and reused, so a collection that is
		// mutated after its first check keeps answering from the stale set.
		return SetsByCollection<T>.Instance
			.GetValue(collection, 
				static source => new HashSet<T>(source)
			)
			.Contains(item);
	}

	private static class SetsByCollection<T>
	{
		/// <summary>
		/// One table per element type; keys are held weakly, so a collection and its cached set
		/// become collectable together once the caller drops the collection.
		/// </summary>
		public static readonly ConditionalWeakTable<IReadOnlyCollection<T>, HashSet<T>> Instance = new();
	}
}
