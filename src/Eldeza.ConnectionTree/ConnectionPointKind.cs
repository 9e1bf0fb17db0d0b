/*
 * Small tagged value that tells equipment points, which keep a connection tag, apart from surface
 * incut points, which keep the default tag.
 */
namespace Eldeza.ConnectionTree;

using HVAC = Eldeza.HVAC.ValueObjects;

public readonly record struct ConnectionPointKind
{
    public static ConnectionPointKind SurfaceIncut { get; } = new(PointSource.SurfaceIncut, default);

    private readonly PointSource _source;
    private readonly HVAC.ConnectionPointTag _tag;

    private ConnectionPointKind(PointSource source, HVAC.ConnectionPointTag tag)
    {
        _source = source;
        _tag = tag;
    }

    public static ConnectionPointKind Equipment(HVAC.ConnectionPointTag tag)
        => new(PointSource.Equipment, tag);

    public bool IsSurfaceIncut => _source == PointSource.SurfaceIncut;

    /// <summary>
    /// Always writes the stored tag, but returns true only for equipment kinds.
    /// </summary>
    public bool TryGetTag(out HVAC.ConnectionPointTag tag)
    {
        tag = _tag;
        return _source == PointSource.Equipment;
    }

    private enum PointSource
    {
        /// <summary>
        /// Equipment is the zero member, so default(ConnectionPointKind) reads as an equipment kind
        /// with a default tag.
        /// </summary>
        Equipment,
        SurfaceIncut
    }
}
