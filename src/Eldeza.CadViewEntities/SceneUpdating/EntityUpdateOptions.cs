using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities.SceneUpdating;

/// <summary>
/// The class containing settings of an entity update.
/// </summary>
public sealed class EntityUpdateOptions
{
    /// <summary>
    /// Complexity values are treated as milliseconds of drawing time per object.
    /// </summary>
    private const long DefaultComplexityConst = 5;
    /// <summary>
    /// With the default of 5, about 100 unmeasured objects fit in one pack.
    /// </summary>
    private const long MaxPackComplexityConst = 500;
    /// <summary>
    /// No pause between packs lasts longer than five seconds.
    /// </summary>
    private const long MaxDelayInMillisecondsConst = 5000;

    /// <summary>
    /// Creates an instance of the <see cref="EntityUpdateOptions" /> class.
    /// </summary>
    /// <param name="idConverter">To convert Product instance id to native object id.</param>
    public EntityUpdateOptions(TryConvertId idConverter)
        : this(idConverter, DefaultComplexityConst, MaxPackComplexityConst)
    {
        Guard.ThrowIf.Argument.IsNull(idConverter);
    }

    /// <summary>
    /// Used for tuning pack sizes; the delay cap is fixed and cannot be set here.
    /// </summary>
    internal EntityUpdateOptions(TryConvertId idConverter, long defaultComplexity, long maxPackComplexity)
    {
        Guard.ThrowIf.Argument.IsNull(idConverter);
        IdConverter = idConverter;
        DefaultComplexity = defaultComplexity;
        MaxPackComplexity = maxPackComplexity;
        MaxDelayInMilliseconds = MaxDelayInMillisecondsConst;
    }

    /// <summary>
    /// Converts Product instance id to native object id.
    /// </summary>
    public TryConvertId IdConverter { get; }

    /// <summary>
    /// Gets the initial object complexity.
    /// </summary>
    public long DefaultComplexity { get; }

    /// <summary>
    /// Gets the max cumulative complexity of one update session which will be applied without a timeout.
    /// </summary>
    public long MaxPackComplexity { get; }

    /// <summary>
    /// Gets the maximum timeout after one iteration.
    /// </summary>
    public long MaxDelayInMilliseconds { get; }
}
