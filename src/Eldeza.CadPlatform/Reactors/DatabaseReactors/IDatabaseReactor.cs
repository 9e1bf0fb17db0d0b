/*
 * Database-level callbacks. Each receives the CAD environment and a read-only database cookie, so
 * handlers observe but do not get write access through these arguments. Object events pass the
 * object as ICadDbObjectReadOnly, header variable events pass the variable name, and Goodbye
 * passes nothing beyond the database.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Reactors.DatabaseReactors
{
    [PublicAPI]
    public interface IDatabaseReactor
    {
        void ObjectAppended(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject);

        void ObjectUnAppended(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject);

        void ObjectReAppended(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject);

        void ObjectOpenedForModify(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject);

        void ObjectModified(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject);

        /// <summary>
        /// A single callback covers erasing, with the bool erased carrying the state instead of a
        /// separate method.
        /// </summary>
        void ObjectErased(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject, bool erased);

        void HeaderSysVarWillChange(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, string name);

        void HeaderSysVarChanged(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, string name);

        /// <summary>
        /// Passes the application name and an array of ObjectIds rather than a single object.
        /// </summary>
        void ProxyResurrectionCompleted(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, string appName, ObjectId[] ids);

        void Goodbye(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database);
    }
}
