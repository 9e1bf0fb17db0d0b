using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadPlatform.CadInteropServicesExtensions;

/// <summary>
/// The iterator returns itself from GetEnumerator so foreach can use it directly; as a ref struct
/// it cannot be stored on the heap.
/// </summary>
public ref struct CadDbObjectIterator<TCadDbObject> where TCadDbObject : class, ICadDbObject
{
    internal CadDbObjectIterator(OpenCadObjectService openService, IEnumerator<ObjectId> enumerator, OpenMode openMode)
    {
        Guard.ThrowIf.Argument.IsNull(enumerator, nameof(enumerator));

        _openService = openService;
        _enumerator = enumerator;
        _openMode = openMode;

        // Current stays null until the first step of the enumeration.
        Current = default;
    }

    public CadDbObjectIterator<TCadDbObject> GetEnumerator() => this;

    public TCadDbObject Current { get; private set; }

    /// <summary>
    /// Opens the object of the next id in the iterator's mode; an id that does not open as
    /// TCadDbObject throws. The caller closes each object it gets.
    /// </summary>
    public bool MoveNext()
    {
        if (!_enumerator.MoveNext())
        {
            return false;
        }

        Guard.ThrowIf.Postcondition.Failed(_openService.TryOpen(_enumerator.Current, _openMode, out TCadDbObject? cadDbObject),
            "objectIsOpened");
        Current = cadDbObject;
        return true;
    }

    /// <summary>
    /// Disposes only the id enumerator; objects handed out through Current are not closed here.
    /// </summary>
    public void Dispose()
    {
        _enumerator.Dispose();
    }

    readonly OpenCadObjectService _openService;
    readonly IEnumerator<ObjectId> _enumerator;
    readonly OpenMode _openMode;
}
