using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Cloning.Data;

/// <summary>
/// The reimport strategy chosen for the root objects of one import; the empty map holds none.
/// </summary>
public sealed class ReimportStrategyMap
{
    public static readonly ReimportStrategyMap Empty = new ReimportStrategyMap();

    private readonly ReimportStrategy? _strategy;

    public ReimportStrategyMap()
    {
    }

    public ReimportStrategyMap(ReimportStrategy strategy)
    {
        _strategy = strategy;
    }

    /// <summary>
    /// Gets the strategy for the root object; throws when none was chosen.
    /// </summary>
    public ReimportStrategy GetStrategyOrThrow(InstanceId rootObjectId)
    {
        return _strategy ?? throw new InvalidOperationException($"No reimport strategy for {rootObjectId}");
    }
}
