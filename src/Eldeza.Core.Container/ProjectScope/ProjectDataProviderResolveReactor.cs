/*
 * Reacts when the container resolves an IProjectDataProvider and uses the injected project
 * configuration to decide how the provider's data is prepared. It is marked with
 * ResolveReactorAttribute for IDataProviderLifetimeTag. Nothing happens while the component is
 * being prepared. During resolving, existing data is opened when OpenExisting is true, and blank
 * data is initialized otherwise.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.Core.Container.ProjectScope
{
    [ResolveReactor(typeof(IDataProviderLifetimeTag))]
    internal sealed class ProjectDataProviderResolveReactor : ResolveReactor<IProjectDataProvider>
    {
        private readonly IProjectConfiguration _projectConfiguration;

        public ProjectDataProviderResolveReactor(IProjectConfiguration projectConfiguration)
        {
            ThrowIf.Argument.IsNull(projectConfiguration, nameof(projectConfiguration));
            _projectConfiguration = projectConfiguration;
        }

        /// <summary>
        /// Intentionally empty; all work happens once an instance exists in OnResolving.
        /// </summary>
        public override void OnPreparing(IComponentContext context, System.Type componentType) { }

        public override void OnResolving(IComponentContext context, ILifetime lifetime, IProjectDataProvider projectDataProvider)
        {
            ThrowIf.Argument.IsNull(projectDataProvider, nameof(projectDataProvider));

            // The choice depends only on OpenExisting; IsReadOnly and the optional settings play
            // no part in it.
            if (_projectConfiguration.OpenExisting)
                projectDataProvider.OpenExistingData();
            else
                projectDataProvider.InitializeBlankData();
        }
    }
}
