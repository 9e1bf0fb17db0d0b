using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.AutomaticTraceRouting.Implementation;

internal readonly partial struct ConnectionWithDirection
{
    /// <summary>
    /// The connection point going on along its own direction.
    /// </summary>
    public ConnectionWithDirection(in ConnectionPointParameters connectionPoint)
        : this(connectionPoint, connectionPoint.Direction)
    {
    }
}
