/*
 * CreateTextStyles needs an OpenCadObjectService and a database cookie, while RemoveTextStyles
 * needs only the database id.
 */
using Prisarix.Common.Logging;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadPlatform.Drawing
{
    public interface IConcurrentTextStyleCreator
    {
        void CreateTextStyles(OpenCadObjectService openCadObjectService, CadDatabaseCookie database);

        void RemoveTextStyles(CadDatabaseId databaseId);
    }
}
