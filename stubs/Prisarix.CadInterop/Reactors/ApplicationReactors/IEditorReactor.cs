// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's editor reactor contract.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    /// <summary>
    /// Told when commands start and end, drawings are opened and saved, databases are made and
    /// destroyed, the host quits and objects are deep-cloned.
    /// </summary>
    public interface IEditorReactor : IApplicationReactor
    {
        void CommandWillStart(CadEnvironment cadEnvironment, string interName);

        void CommandEnded(CadEnvironment cadEnvironment, string interName);

        void CommandCanceled(CadEnvironment cadEnvironment, string interName);

        void CommandFailed(CadEnvironment cadEnvironment, string interName);

        void EndDwgOpen(CadEnvironment cadEnvironment, string filename, CadDatabaseCookie database);

        void BeginSave(CadEnvironment cadEnvironment, CadDatabaseCookie database, string intendedName, bool isAutoSave);

        void DatabaseToBeDestroyed(CadEnvironment cadEnvironment, CadDatabaseCookie database);

        void DatabaseConstructed(CadEnvironment cadEnvironment, CadDatabaseCookie database);

        void SaveComplete(CadEnvironment cadEnvironment, CadDatabaseCookie database, string actualName, bool isAutoSave);

        void BeginQuit(CadEnvironment cadEnvironment);

        void InitialDwgFileOpenComplete(CadEnvironment cadEnvironment, CadDatabaseCookie database);

        void BeginDeepClone(CadEnvironment cadEnvironment, CadDatabaseCookie databaseTo, DbIdMappingCookie idMapping);

        void AbortDeepClone(CadEnvironment cadEnvironment, DbIdMappingCookie idMapping);

        void EndDeepClone(CadEnvironment cadEnvironment, DbIdMappingCookie idMapping);
    }
}
