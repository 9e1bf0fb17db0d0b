/*
 * Holds a system name and builds a SystemDto, using an empty name when none was set.
 */
using Eldeza.GraphicPrimitives.DTO;

namespace Eldeza.Import.CommandHandlers;

internal sealed class SystemBuilder
{
    public string? Name { get; set; }

    public SystemDto ToTransferObject()
        => new (Name ?? string.Empty);
}
