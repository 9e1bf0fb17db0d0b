/*
 * Supplies the current user's Documents folder, which the new-project and export view models use
 * when no default new-project directory is saved.
 */
namespace Eldeza.ProjectExplorer.ViewModels
{
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using System;

    /// <inheritdoc cref="IFallbackNewProjectDirectoryProvider"/>
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class FallbackNewProjectDirectoryProvider : IFallbackNewProjectDirectoryProvider
    {
        /// <inheritdoc />
        public string Provide()
        {
            // The folder is looked up on each call and nothing is cached, so the result follows
            // the current user profile.
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }
    }
}
