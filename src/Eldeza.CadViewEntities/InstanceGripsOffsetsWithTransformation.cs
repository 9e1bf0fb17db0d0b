/*
 * Lets a grip offset collection be walked together with one transformation, yielding each grip
 * with its offset moved into the target coordinates. The struct and its enumerator only hold the
 * collection, or its enumerator, plus the matrix; the conversion happens lazily each time Current
 * is read, and MoveNext only forwards to the inner enumerator.
 */
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities;

public readonly struct InstanceGripsOffsetsWithTransformation<T>
    where T : ICustomGripData
{
    private readonly GripOffsetsCollection<T> _gripOffsets;
    private readonly TransformationMatrixStruct _transformation;

    public InstanceGripsOffsetsWithTransformation(in GripOffsetsCollection<T> gripOffsets, in TransformationMatrixStruct transformation)
    {
        _gripOffsets = gripOffsets;
        _transformation = transformation;
    }

    /// <summary>
    /// Each call starts a fresh pass over the same offsets with the same matrix.
    /// </summary>
    public Enumerator GetEnumerator() => new Enumerator(in _gripOffsets, in _transformation);

    public struct Enumerator
    {
        private GripOffsetsCollection<T>.Enumerator _enumerator;
        private readonly TransformationMatrixStruct _transformation;

        public Enumerator(in GripOffsetsCollection<T> gripOffsets, in TransformationMatrixStruct transformation)
        {
            _enumerator = gripOffsets.GetEnumerator();
            _transformation = transformation;
        }

        public bool MoveNext()
        {
            if (!_enumerator.MoveNext())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The grip and its offset, the offset turned from world into model coordinates by the
        /// transformation.
        /// </summary>
        public InstanceGripOffset Current
        {
            get
            {
                var (gripData, offset) = _enumerator.Current;
                // Transforming both the origin and the offset's tip and then subtracting cancels
                // the translation, so only rotation and scaling act on the offset. For a pure
                // translation of (5,0,0) and an offset of (1,2,3): origin becomes (5,0,0), tip
                // becomes (6,2,3), and the result is (1,2,3) again.
                var origin = _transformation.Transform(Position3D.Zero);
                var end = _transformation.Transform(new Position3D(offset.X, offset.Y, offset.Z));
                return new InstanceGripOffset(gripData.Grip, new SpaceVector(end.X - origin.X, end.Y - origin.Y, end.Z - origin.Z));
            }
        }
    }
}
