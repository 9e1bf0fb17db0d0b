/*
 * Builds the set of project-related command names once, from all injected dummy command providers,
 * and returns that same set on every call.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadCommands.Implementation.Project
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentProjectRelatedCommandNamesProvider : IConcurrentProjectRelatedCommandNamesProvider
    {
        private readonly IReadOnlySet<string> _projectRelatedCommands;

        public ConcurrentProjectRelatedCommandNamesProvider(
            IReadOnlyList<IConcurrentProjectDummyCadCommandProvider> projectCommandProviders)
        {
            Guard.ThrowIf.Argument.IsNull(projectCommandProviders);

            // OrdinalIgnoreCase folds names that differ only in case into one entry, and the group
            // is ignored, unlike CadCommandDeclaration's case-sensitive key.
            _projectRelatedCommands =
                new HashSet<string>(
                    projectCommandProviders.Select(c => c.CommandDescription.Name),
                    StringComparer.OrdinalIgnoreCase);
        }

        public IReadOnlySet<string> GetProjectRelatedCommands() => _projectRelatedCommands;
    }
}
