/*
 * Editor callbacks grouped around commands, drawing open and save, database lifetime, quit and
 * deep clone. Command events get the command's interName, database events get a CadDatabaseCookie,
 * and save events add a name and an isAutoSave flag. BeginQuit receives only the environment.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Reactors.EditorReactors
{
    public interface IEditorReactor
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

        /// <summary>
        /// Of the three deep clone callbacks, only the begin callback gets the target database;
        /// abort and end get just the id mapping.
        /// </summary>
        void BeginDeepClone(CadEnvironment cadEnvironment, CadDatabaseCookie databaseTo, DbIdMappingCookie idMapping);

        void AbortDeepClone(CadEnvironment cadEnvironment, DbIdMappingCookie idMapping);

        void EndDeepClone(CadEnvironment cadEnvironment, DbIdMappingCookie idMapping);
    }
}
