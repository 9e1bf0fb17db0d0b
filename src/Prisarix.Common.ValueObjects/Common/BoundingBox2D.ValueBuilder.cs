namespace Prisarix.Common.ValueObjects.Common;

public readonly partial struct BoundingBox2D
{
    /// <summary>
    /// Собирает габарит по добавляемым точкам без выделения памяти; без точек — <see cref="None"/>.
    /// </summary>
    public struct ValueBuilder
    {
        private BoundingBox2D _box;

        /// <summary>
        /// Расширяет габарит до указанной точки.
        /// </summary>
        public void AddPoint(Position2D point) =>
            _box = _box.IsNone() ? Create(point, point) : Create(Create(_box.Max, point).Max, Create(_box.Min, point).Min);

        /// <summary>
        /// Габарит добавленных точек.
        /// </summary>
        public readonly BoundingBox2D Build() => _box;
    }
}
