/*
 * Adapts an already available IObjectWithEveryFamily to the reference interface: the object is
 * required at construction, and TryGet always returns it together with true.
 */
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;

namespace Eldeza.ModelsRepository.Utils.ObjectWithEveryFamily;

internal sealed class ReferenceObjectWithEveryFamily : IReferenceObjectWithEveryFamily
{
    public ReferenceObjectWithEveryFamily(IObjectWithEveryFamily objectWithEveryFamily)
    {
        Guard.ThrowIf.Argument.IsNull(objectWithEveryFamily);
        _object = objectWithEveryFamily;
    }

    public bool TryGet(out IObjectWithEveryFamily referencedObject)
    {
        referencedObject = _object;
        return true;
    }

    private readonly IObjectWithEveryFamily _object;
}
