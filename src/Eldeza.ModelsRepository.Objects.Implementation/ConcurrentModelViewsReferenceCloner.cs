/*
 * Clones product view references held by a repository object. Each registered IProductViewCloner
 * then copies further state from the source view to its clone. A view that the session has already
 * translated into a read-write object on another connection is reused and recorded as a cloned
 * pair. Otherwise the session clones it under the destination owner. One instance serves the
 * application lifetime scope.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Cloning.Data;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Objects.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public sealed class ConcurrentModelViewsReferenceCloner : ConcurrentDataPropertyReferenceCloner<IReadOnlyProductView>
{
    public ConcurrentModelViewsReferenceCloner(IReadOnlyList<IProductViewCloner> productViewCloners)
    {
        Guard.ThrowIf.Argument.IsNull(productViewCloners);
        _productViewCloners = productViewCloners;
    }

    protected override IRepositoryObject CloneObject(IReadWriteRepositoryRootObject destinationOwner, IReadOnlyProductView sourceReference, ICloningSession cloningSession, CloningParameters cloningParameters)
    {
        Guard.ThrowIf.Argument.IsNull(destinationOwner);
        Guard.ThrowIf.Argument.IsNull(sourceReference);
        Guard.ThrowIf.Argument.IsNull(cloningSession);
        Guard.ThrowIf.Argument.IsNull(cloningParameters);

        if (TryFindAlreadyClonedObject(sourceReference, cloningSession, out var result))
            cloningSession.AppendClonedPair(sourceReference, result);
        else
            result = cloningSession.CloneObject(destinationOwner, sourceReference);

        // The cloners run in list order on both the reused and the freshly cloned path. The cast
        // throws if the result is not an IReadOnlyProductView.
        foreach (var cloner in _productViewCloners)
            cloner.Clone(sourceReference, (IReadOnlyProductView)result, cloningParameters);

        return result;
    }

    private static bool TryFindAlreadyClonedObject(IReadOnlyProductView sourceReference, ICloningSession cloningSession, [MaybeNullWhen(false)] out IReadWriteRepositoryObject clonedObject)
    {
        // A translated object counts only if it lives on a different repository connection than
        // the source and is read-write. Any other case reports no match and forces a fresh clone.
        if (cloningSession.TryGetTranslatedObject(sourceReference, out var translatedObject) && !translatedObject.GetObjectReflection().BelongToSameRepositoryConnection(sourceReference.GetObjectReflection()))
        {
            clonedObject = translatedObject as IReadWriteRepositoryObject;
            return clonedObject is not null;
        }

        clonedObject = null;
        return false;
    }

    private readonly IReadOnlyList<IProductViewCloner> _productViewCloners;
}
