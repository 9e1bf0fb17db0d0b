using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities;

/// <summary>
/// This struct pairs grip offsets with one transformation and is enumerated by value through
/// foreach's duck-typed GetEnumerator, without an interface.
/// </summary>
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

    public Enumerator GetEnumerator() => new Enumerator(in _gripOffsets, in _transformation);

    public struct Enumerator
    {
        /// <summary>
        /// Not readonly, because MoveNext advances this nested enumerator in place; a readonly copy
        /// would never advance.
        /// </summary>
        private GripOffsetsCollection<T>.Enumerator _enumerator;
        private readonly TransformationMatrixStruct _transformation;

        public Enumerator(in GripOffsetsCollection<T> gripOffsets, in TransformationMatrixStruct transformation)
        {
            _enumerator = gripOffsets.GetEnumerator();
            _transformation = transformation;
        }

        /// <summary>
        /// Only advances the inner enumerator; the transformation is stored but not applied here.
        /// </summary>
        public bool MoveNext()
        {
            if (!_enumerator.MoveNext())
            {
                return false;
            }

            return true;
        }
    }
}
