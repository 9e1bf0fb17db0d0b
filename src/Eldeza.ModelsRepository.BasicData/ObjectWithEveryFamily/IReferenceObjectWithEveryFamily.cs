/*
 * Resolves a referenced object; when TryGet returns false, the out value may be null.
 */
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily
{
    public interface IReferenceObjectWithEveryFamily
    {
        bool TryGet([MaybeNullWhen(false)]out IObjectWithEveryFamily referencedObject);
    }
}
