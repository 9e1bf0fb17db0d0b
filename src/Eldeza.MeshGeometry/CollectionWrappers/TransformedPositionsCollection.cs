/*
 * Transforms every input position once, at construction, into an array rented from the shared
 * pool, then serves those results as a read-only list. Disposal hands the array back to the pool,
 * so the instance must not be read after it is disposed.
 */
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Scaffolding;
using System.Buffers;
using System.Collections;
using System.Linq;

namespace Eldeza.MeshGeometry.CollectionWrappers;

public sealed class TransformedPositionsCollection :
    Disposable,
    IReadOnlyList<Position3D>
{
    /// <summary>
    /// Holds the positions moved by the transformation in an array rented from the shared pool,
    /// which disposal returns.
    /// </summary>
    public TransformedPositionsCollection(IReadOnlyList<Position3D> positions, TransformationMatrix transformation)
    {
        ThrowIf.Argument.IsNull(positions, nameof(positions));
        ThrowIf.Argument.IsNull(transformation, nameof(transformation));

        Count = positions.Count;
        // Rent can return an array longer than Count (asking for 5 may give 16), so only the first
        // Count slots hold transformed data.
        _data = ArrayPool<Position3D>.Shared.Rent(Count);
        for (int index = 0; index < Count; index++)
        {
            _data[index] = transformation.Transform(positions[index]);
        }
    }

    public IEnumerator<Position3D> GetEnumerator()
    {
        // Take(Count) keeps the unused tail of the rented array out of enumeration.
        return _data.Take(Count).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public int Count { get; }

    public Position3D this[int index] => _data[index];

    protected override void FreeManagedResources()
    {
        base.FreeManagedResources();

        ArrayPool<Position3D>.Shared.Return(_data, clearArray: false);
    }

    private readonly Position3D[] _data;
}
