using Eldeza.GraphicPrimitives.DTO;

namespace Eldeza.Import.CommandHandlers
{
    internal sealed class LevelBuilder
    {
        public string Label { get; set; }
        public string Name { get; set; }

        public LevelDto ToTransferObject()
        {
            // Null label or name becomes an empty string, so the transfer object never carries
            // nulls.
            return new LevelDto(Label ?? string.Empty, Name ?? string.Empty);
        }
    }
}
