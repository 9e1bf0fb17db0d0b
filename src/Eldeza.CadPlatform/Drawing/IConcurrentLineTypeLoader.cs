/*
 * TryLoadLineTypes works on a database cookie through an OpenCadObjectService and reports success,
 * while UnloadLineTypes needs only the database id.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadPlatform.Drawing
{
    [PublicAPI]
    public interface IConcurrentLineTypeLoader
    {
        bool TryLoadLineTypes(CadDatabaseCookie database, OpenCadObjectService openObjectService);

        void UnloadLineTypes(CadDatabaseId databaseId);
    }
}
