// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's database reactor contract.
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Reactors.DatabaseReactors
{
    /// <summary>
    /// Told when objects of a database are appended, modified or erased, when its header variables
    /// change and when it goes away.
    /// </summary>
    public interface IDatabaseReactor
    {
        void ObjectAppended(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject);

        void ObjectUnAppended(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject);

        void ObjectReAppended(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject);

        void ObjectOpenedForModify(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject);

        void ObjectModified(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject);

        void ObjectErased(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject, bool erased);

        void HeaderSysVarWillChange(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, string name);

        void HeaderSysVarChanged(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, string name);

        void ProxyResurrectionCompleted(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, string appName, ObjectId[] ids);

        void Goodbye(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database);
    }
}
