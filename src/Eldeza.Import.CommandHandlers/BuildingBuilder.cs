/*
 * Holds a settable building name and builds a BuildingDto from it, using an empty string when the
 * name is null.
 */
using Eldeza.GraphicPrimitives.DTO;

namespace Eldeza.Import.CommandHandlers
{
    internal sealed class BuildingBuilder
    {
        public string? Name { get; set; }

        public BuildingDto ToTransferObject()
            => new BuildingDto(Name ?? string.Empty);
    }
}
