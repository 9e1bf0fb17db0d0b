/*
 * Declares one call that yields a CadDatabaseId for a project location, given a DocManager passed
 * as databaseOpener.
 */
#nullable enable
#nullable enable
#nullable enable
#nullable enable

using Eldeza.Core.Container.ProjectScope;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewEntities;

public interface IConcurrentCadDatabaseProvider {
    CadDatabaseId GetOrCreateDatabase(IProjectLocation projectLocation, DocManager databaseOpener);
}
