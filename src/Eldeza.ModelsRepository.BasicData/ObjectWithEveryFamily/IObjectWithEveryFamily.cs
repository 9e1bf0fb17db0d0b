/*
 * An object that exposes its per-family property values and, through a Try method, an optional
 * parent object.
 */
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily
{
    public interface IObjectWithEveryFamily
    {
        IFamilyPropertyValuesProvider FamiliesPropertyValuesProvider { get; }
        bool TryGetParentObject([MaybeNullWhen(false)]out IObjectWithEveryFamily parentObject);
    }
}
