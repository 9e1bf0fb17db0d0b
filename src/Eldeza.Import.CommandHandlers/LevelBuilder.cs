using Eldeza.GraphicPrimitives.DTO;

namespace Eldeza.Import.CommandHandlers
{
    internal sealed class LevelBuilder
    {
        public string Label { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The storey's outline in metres; none until the level's geometry is built.
        /// </summary>
        public Boundary? Boundary { get; set; }

        /// <summary>
        /// The outline goes in millimetres, as the helper takes all geometry; without one the extent is not a number,
        /// which the helper's side reads as none (<see cref="LevelDtoExtensions.TryGetBoundary"/>).
        /// </summary>
        public LevelDto ToTransferObject()
        {
            return Boundary is { } boundary
                ? new LevelDto(Label ?? string.Empty, Name ?? string.Empty, boundary.MinX.Value * 1000d, boundary.MinY.Value * 1000d,
                    boundary.MaxX.Value * 1000d, boundary.MaxY.Value * 1000d)
                : new LevelDto(Label ?? string.Empty, Name ?? string.Empty, double.NaN, double.NaN, double.NaN, double.NaN);
        }
    }
}
