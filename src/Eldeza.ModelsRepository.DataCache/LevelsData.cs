using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
/// The levels of a product: the level cache entries of its level instances; its inner entries are those
/// entries, so a level's change reaches the product's levels data.
/// </summary>
public sealed class LevelsData : ILevelsData, IDataWithInnerEntries
{
	/// <summary>
	/// Lists the level cache entries of a product's level instances.
	/// </summary>
	/// <param name="levels">The level instances' entries, in the order of the instances.</param>
	public LevelsData(IReadOnlyList<IDataCacheEntry<ILevelData>> levels)
	{
		Guard.ThrowIf.Argument.IsNull(levels);
		Levels = levels;
	}

	/// <summary>
	/// The level cache entries of the product's level instances.
	/// </summary>
	public IReadOnlyList<IDataCacheEntry<ILevelData>> Levels { get; }

	/// <inheritdoc />
	public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Levels;
}
