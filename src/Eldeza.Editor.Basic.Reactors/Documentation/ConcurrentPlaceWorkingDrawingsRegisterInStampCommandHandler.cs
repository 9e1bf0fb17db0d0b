/*
 * Binds the documentation register placement to the working drawings register facade and its
 * command. It inherits all checks and the DocumentationSetId source from the base classes.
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
    internal sealed class ConcurrentPlaceWorkingDrawingsRegisterInStampCommandHandler : //
        ConcurrentPlaceDocumentationRegisterInStampCommandHandlerBase<IWorkingDrawingsRegisterInStamp,
            PlaceWorkingDrawingsRegisterInStampCommand>
    {
        public ConcurrentPlaceWorkingDrawingsRegisterInStampCommandHandler(IConcurrentRepository repository) //
            : base(repository)
        {
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        }
    }
}
