using Eldeza.ModelsRepository.BasicData.Levels;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
/// The data the level cache holds for a level instance: the instance's level.
/// </summary>
public sealed class LevelData : ILevelData
{
	/// <summary>
	/// Wraps the level of a level instance.
	/// </summary>
	/// <param name="level">The instance's level.</param>
	public LevelData(ILevel level)
	{
		Guard.ThrowIf.Argument.IsNull(level);
		Level = level;
	}

	/// <summary>
	/// The instance's level.
	/// </summary>
	public ILevel Level { get; }
}
