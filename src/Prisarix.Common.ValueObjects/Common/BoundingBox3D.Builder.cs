namespace Prisarix.Common.ValueObjects.Common;

public readonly partial struct BoundingBox3D
{
    /// <summary>
    /// Собирает габарит по добавляемым точкам; без точек — <see cref="None"/>.
    /// </summary>
    public sealed class Builder
    {
        private BoundingBox3D _box = None;

        /// <summary>
        /// Расширяет габарит до указанных точек.
        /// </summary>
        public void AddPoints(IEnumerable<Position3D> positions)
        {
            Guard.ThrowIf.Argument.IsNull(positions, nameof(positions));

            foreach (var position in positions)
            {
                var box = new BoundingBox3D(position, position);
                _box = _box.AddBoundingBox(in box);
            }
        }

        /// <summary>
        /// Расширяет габарит до указанной точки.
        /// </summary>
        public void AddPoint(in Position3D position)
        {
            var box = new BoundingBox3D(position, position);
            _box = _box.AddBoundingBox(in box);
        }

        /// <summary>
        /// Габарит добавленных точек.
        /// </summary>
        public BoundingBox3D Build() => _box;
    }
}
