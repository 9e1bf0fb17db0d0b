using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

/// <summary>
/// Представляет метод сравнения двух объектов на равенство сравнением их идентификаторов.
/// </summary>
internal sealed class RepositoryObjectByIdComparer : IEqualityComparer<IReadOnlyRepositoryObject>
{
    ///<inheritdoc/>
    /// <remarks>
    ///<note type="implement">Метод не выполняет проверку параметров.</note></remarks>
    public bool Equals(IReadOnlyRepositoryObject? x, IReadOnlyRepositoryObject? y)
    {
        // Two nulls are equal and a null never equals a non-null object, so the method needs no
        // argument checks.
        if (x == null && y == null) return true;

        if (x == null || y == null) return false;
        // Only the inner data object id is compared, a narrower key than the full Id used by the
        // node classes.
        return x.Id.DataObjectId.Id.Equals(y.Id.DataObjectId.Id);
    }

    ///<inheritdoc/>
    public int GetHashCode(IReadOnlyRepositoryObject obj)
    {
        Guard.ThrowIf.Argument.IsNull(obj);
        // The hash uses the same inner id as Equals, so equal objects always share a hash.
        return obj.Id.DataObjectId.Id.GetHashCode();
    }
}
