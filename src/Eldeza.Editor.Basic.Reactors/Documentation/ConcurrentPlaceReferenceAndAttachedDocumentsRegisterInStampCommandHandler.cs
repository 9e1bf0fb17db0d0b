/*
 * Binds the documentation register placement to the reference and attached documents register
 * facade and its command. All validation and writing come from the base classes.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.Editor.Basic.Reactors.Documentation
{
    /// <summary>
    /// One instance is shared per project-tagged lifetime scope.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentPlaceReferenceAndAttachedDocumentsRegisterInStampCommandHandler : //
        ConcurrentPlaceDocumentationRegisterInStampCommandHandlerBase<IReferenceAndAttachedDocumentsRegisterInStamp,
            PlaceReferenceAndAttachedDocumentsRegisterInStampCommand>
    {
        public ConcurrentPlaceReferenceAndAttachedDocumentsRegisterInStampCommandHandler(IConcurrentRepository repository) //
            : base(repository)
        {
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        }
    }
}
