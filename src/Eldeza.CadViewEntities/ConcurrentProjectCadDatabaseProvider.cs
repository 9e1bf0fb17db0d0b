/*
 * Gives project-scoped access to a CAD database by forwarding to a shared database provider with
 * this project's location filled in. There is one instance per project lifetime scope, so every
 * call in that scope uses the same location.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewEntities;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProjectCadDatabaseProvider : IConcurrentProjectDatabaseInMemoryProvider
{
    private readonly IConcurrentCadDatabaseProvider _cadDatabaseProvider;
    private readonly IProjectLocation _projectLocation;
    
    public ConcurrentProjectCadDatabaseProvider(IConcurrentCadDatabaseProvider cadDatabaseProvider,
        IProjectLocation projectLocation)
    {
        Guard.ThrowIf.Argument.IsNull(cadDatabaseProvider);
        Guard.ThrowIf.Argument.IsNull(projectLocation);
        _cadDatabaseProvider = cadDatabaseProvider;
        _projectLocation = projectLocation;
    }
    
    /// <summary>
    /// The underlying provider decides whether an existing database is returned or a new one is
    /// created, given the project location and the supplied opener.
    /// </summary>
    public CadDatabaseId GetOrCreateDatabase(DocManager databaseOpener)
    {
        return _cadDatabaseProvider.GetOrCreateDatabase(_projectLocation, databaseOpener);
    }
}
