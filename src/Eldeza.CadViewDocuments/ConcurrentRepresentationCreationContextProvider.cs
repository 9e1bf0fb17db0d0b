/*
 * Builds one RepresentationCreationContext from six injected services and exposes it through
 * Context. The context is created once in the constructor, so every reader of Context gets the
 * same object for the life of this provider.
 */
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.CadViewDocuments;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRepresentationCreationContextProvider : IConcurrentRepresentationCreationContextProvider
{
    public ConcurrentRepresentationCreationContextProvider(
        IConcurrentProductInstanceLayerProvider productInstanceLayerProvider,
        IConcurrentClipSourceBlockProvider clipSourceBlockProvider, 
        IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory,
        IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory,
        IConcurrentTableInStampLayoutWriter layoutWriter, 
        IConcurrentJointElementGripsProvider jointElementGripsProvider)
    {
        // All six services are checked before the context is built, so a missing dependency fails
        // when the provider is constructed rather than later, when a representation is being
        // created.
        Guard.ThrowIf.Argument.IsNull(productInstanceLayerProvider);
        Guard.ThrowIf.Argument.IsNull(clipSourceBlockProvider);
        Guard.ThrowIf.Argument.IsNull(tableReferenceBlockPreparerFactory);
        Guard.ThrowIf.Argument.IsNull(documentationRegisterBlockPreparerFactory);
        Guard.ThrowIf.Argument.IsNull(layoutWriter);
        Guard.ThrowIf.Argument.IsNull(jointElementGripsProvider);
        
        Context = new RepresentationCreationContext(
            productInstanceLayerProvider, 
            clipSourceBlockProvider, 
            tableReferenceBlockPreparerFactory,
            documentationRegisterBlockPreparerFactory, 
            layoutWriter, 
            jointElementGripsProvider);
    }

    /// <summary>
    /// Get-only and set only in the constructor.
    /// </summary>
    public RepresentationCreationContext Context { get; }
}
