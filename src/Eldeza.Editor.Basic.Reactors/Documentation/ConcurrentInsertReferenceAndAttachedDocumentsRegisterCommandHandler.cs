/*
 * Binds the shared insert-register handler to the reference and attached documents register family
 * and its command. The base validates the target view, adds this register family to the view and
 * links it to the documentation set that owns the view.
 */
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;

namespace Eldeza.Editor.Basic.Reactors.Documentation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentInsertReferenceAndAttachedDocumentsRegisterCommandHandler
    : ConcurrentInsertDocumentationRegisterCommandHandlerBase<IReferenceAndAttachedDocumentsRegister,
        InsertReferenceAndAttachedDocumentsRegisterCommand>
{
    public ConcurrentInsertReferenceAndAttachedDocumentsRegisterCommandHandler(IConcurrentRepository repository)
        : base(repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
    }
}
