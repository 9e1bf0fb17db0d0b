/*
 * Presents a source list of positions together with a transformation matrix as a read-only list of
 * Position3D, without copying the source. Count comes straight from the source list, and
 * enumeration wraps the source enumerator together with the matrix. The enumerator struct passes
 * MoveNext, Reset and Dispose on to the wrapped enumerator, so it moves in step with the source,
 * and disposing it disposes the source enumerator too.
 */
using System.Collections;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Projection;

internal sealed partial class TransformedVertices : IReadOnlyList<Position3D>
{
    private readonly TransformationMatrixStruct _transformation;
    private readonly IReadOnlyList<Position3D> _positions;

    public TransformedVertices(IReadOnlyList<Position3D> positions, TransformationMatrixStruct transformation)
    {
        Guard.ThrowIf.Argument.IsNull(positions, nameof(positions));

        _transformation = transformation;
        _positions = positions;
    }

    /// <summary>
    /// Each call wraps a fresh source enumerator, and the struct is boxed when returned as
    /// IEnumerator.
    /// </summary>
    public IEnumerator<Position3D> GetEnumerator()
    {
        return new TransformedPositionsEnumerator(_positions.GetEnumerator(), _transformation);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public int Count => _positions.Count;

    private readonly partial struct TransformedPositionsEnumerator : IEnumerator<Position3D>
    {
        private readonly TransformationMatrixStruct _transformation;
        private readonly IEnumerator<Position3D> _positions;

        public TransformedPositionsEnumerator(IEnumerator<Position3D> positions, TransformationMatrixStruct transformation)
        {
            Guard.ThrowIf.Argument.IsNull(positions, nameof(positions));

            _transformation = transformation;
            _positions = positions;
        }

        public bool MoveNext()
        {
            return _positions.MoveNext();
        }

        public void Reset()
        {
            _positions.Reset();
        }

        /// <summary>
        /// The non-generic Current boxes the typed Current.
        /// </summary>
        object IEnumerator.Current => Current;

        public void Dispose()
        {
            _positions.Dispose();
        }
    }
}
