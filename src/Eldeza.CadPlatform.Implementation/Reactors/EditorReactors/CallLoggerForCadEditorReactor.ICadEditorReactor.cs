/*
 * Implements the editor reactor contract by passing every host editor event, unchanged, to an
 * inner editor reactor, and writes a log around each call. Each handler builds a text of its
 * arguments, writes a debug entry, times only the forwarded call and writes its duration. If the
 * call throws, it writes a warning and lets the exception continue to the host. The injected
 * logger and inner reactor are the only state the handlers share. Each call uses its own builder
 * and stopwatch, so overlapping events do not share buffers.
 */
using Eldeza.CadPlatform.Reactors.EditorReactors;
using Eldeza.Interceptors;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using Prisarix.Common.Logging;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadPlatform.Implementation.Reactors.EditorReactors
{
    internal sealed partial class CallLoggerForCadEditorReactor : ICadEditorReactor
    {
        /// <summary>
        /// Each handler follows the same pattern. It logs the arguments at debug level, times the
        /// forwarded call and logs the elapsed milliseconds. On failure it logs a warning and
        /// rethrows, so the host still sees the original exception.
        /// </summary>
        public void CommandWillStart(Prisarix.CadInterop.CadEnvironment cadEnvironment, string interName)
        {
            // The logged name is kept as a constant rather than taken from reflection, so no
            // lookup is paid per event.
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.EditorReactors.CadEditorReactor.CommandWillStart";
            // A new builder for each call, so text from one event never leaks into the log of
            // another.
            StringBuilder arguments = new StringBuilder();
            // The environment is logged through the shared CadEnvironmentArgument text. The
            // cadEnvironment value itself is never formatted.
            arguments.Append(CadEnvironmentArgument);
            // The interpolation turns a null interName into an empty value, so building the log
            // text never throws on a null argument.
            arguments.Append($"string interName = {interName} ");
            // The call entry is written before forwarding, so a handler that throws or never
            // returns still leaves its arguments in the log.
            _logger.Debug(CallMessage, methodName, arguments.ToString());

            // Only the forwarded call is timed. Building the argument text and the call log are
            // left outside the measured span.
            Stopwatch stopwatch = Stopwatch.StartNew();
            // The try also covers stopping the timer and the return entry, so an exception from
            // that debug write is caught too and logged as a failure of the handler.
            try
            {
                // The arguments are forwarded as received. The inner reactor gets the same
                // environment and command name that were logged.
                _editorReactor.CommandWillStart(cadEnvironment, interName);
                // The stopwatch is stopped only on success. The failure path logs no duration.
                stopwatch.Stop();
                // ElapsedMilliseconds is a whole count that drops the fraction, so a call that
                // takes 0.7 ms is logged as 0.
                _logger.Debug(ReturnMessage, methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                // Warning rather than Debug, so failures show up even when debug output is
                // filtered out.
                _logger.Warning(ThrowMessage, methodName, exception);
                // A bare throw keeps the original stack trace. Using "throw exception" would reset
                // it and hide where the handler failed.
                throw;
            }
        }
        /// <summary>
        /// Same wrapping as CommandWillStart for the end of a command. Only the method name and the
        /// forwarded call differ.
        /// </summary>
        public void CommandEnded(Prisarix.CadInterop.CadEnvironment cadEnvironment, string interName)
        {
            // Like every name here, this one points at CadEditorReactor and not at this logging
            // class, so log entries are filed under the wrapped reactor's methods.
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.EditorReactors.CadEditorReactor.CommandEnded";
            StringBuilder arguments = new StringBuilder();
            arguments.Append(CadEnvironmentArgument);
            arguments.Append($"string interName = {interName} ");
            _logger.Debug(CallMessage, methodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // A host report that a command ended reaches the inner reactor only through this
                // call. If it throws, the host sees that exception.
                _editorReactor.CommandEnded(cadEnvironment, interName);
                stopwatch.Stop();
                _logger.Debug(ReturnMessage, methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning(ThrowMessage, methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Forwards the host's cancel event for a command, wrapped the same way.
        /// </summary>
        public void CommandCanceled(Prisarix.CadInterop.CadEnvironment cadEnvironment, string interName)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.EditorReactors.CadEditorReactor.CommandCanceled";
            StringBuilder arguments = new StringBuilder();
            arguments.Append(CadEnvironmentArgument);
            arguments.Append($"string interName = {interName} ");
            _logger.Debug(CallMessage, methodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // If the inner reactor throws here, the warning names CommandCanceled, separate
                // from any cancellation of the command itself.
                _editorReactor.CommandCanceled(cadEnvironment, interName);
                stopwatch.Stop();
                _logger.Debug(ReturnMessage, methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning(ThrowMessage, methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Forwards the host's report of a failed command. A failure reported by the host is an
        /// ordinary event here and is logged at debug level. Only an exception from the inner
        /// reactor leads to a warning.
        /// </summary>
        public void CommandFailed(Prisarix.CadInterop.CadEnvironment cadEnvironment, string interName)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.EditorReactors.CadEditorReactor.CommandFailed";
            StringBuilder arguments = new StringBuilder();
            arguments.Append(CadEnvironmentArgument);
            arguments.Append($"string interName = {interName} ");
            _logger.Debug(CallMessage, methodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The command name goes on exactly as the host gave it.
                _editorReactor.CommandFailed(cadEnvironment, interName);
                stopwatch.Stop();
                _logger.Debug(ReturnMessage, methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning(ThrowMessage, methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Forwards the end of a drawing open with its file name and database. The argument text
        /// holds both, in the order of the parameters.
        /// </summary>
        public void EndDwgOpen(Prisarix.CadInterop.CadEnvironment cadEnvironment,
            string filename,
            CadDatabaseCookie database)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.EditorReactors.CadEditorReactor.EndDwgOpen";
            StringBuilder arguments = new StringBuilder();
            arguments.Append(CadEnvironmentArgument);
            // A null filename is written as an empty value, the same as interName above.
            arguments.Append($"string filename = {filename} ");
            // The cookie is formatted through its own ToString(). Whatever that returns is what
            // appears in the log.
            arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
            _logger.Debug(CallMessage, methodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The database cookie is passed on as given. Logging it above only read its text.
                _editorReactor.EndDwgOpen(cadEnvironment, filename, database);
                stopwatch.Stop();
                _logger.Debug(ReturnMessage, methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning(ThrowMessage, methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Forwards the notice that a database is about to be destroyed, with the database as its
        /// only argument besides the environment.
        /// </summary>
        public void DatabaseToBeDestroyed(Prisarix.CadInterop.CadEnvironment cadEnvironment,
            CadDatabaseCookie database)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.EditorReactors.CadEditorReactor.DatabaseToBeDestroyed";
            StringBuilder arguments = new StringBuilder();
            arguments.Append(CadEnvironmentArgument);
            arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
            _logger.Debug(CallMessage, methodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The inner reactor receives the event before this method returns, so its work
                // runs inside the timed span.
                _editorReactor.DatabaseToBeDestroyed(cadEnvironment, database);
                stopwatch.Stop();
                _logger.Debug(ReturnMessage, methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning(ThrowMessage, methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Forwards the notice that a database was constructed. Its argument text has the same
        /// layout as DatabaseToBeDestroyed.
        /// </summary>
        public void DatabaseConstructed(Prisarix.CadInterop.CadEnvironment cadEnvironment,
            CadDatabaseCookie database)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.EditorReactors.CadEditorReactor.DatabaseConstructed";
            StringBuilder arguments = new StringBuilder();
            arguments.Append(CadEnvironmentArgument);
            arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
            _logger.Debug(CallMessage, methodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // Timed and rethrown like every other handler.
                _editorReactor.DatabaseConstructed(cadEnvironment, database);
                stopwatch.Stop();
                _logger.Debug(ReturnMessage, methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning(ThrowMessage, methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Forwards the end of a save. The actual name is logged, while BeginSave logs the intended
        /// name, so the two entries can be compared for one save.
        /// </summary>
        public void SaveComplete(Prisarix.CadInterop.CadEnvironment cadEnvironment,
            CadDatabaseCookie database,
            string actualName,
            bool isAutoSave)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.EditorReactors.CadEditorReactor.SaveComplete";
            StringBuilder arguments = new StringBuilder();
            arguments.Append(CadEnvironmentArgument);
            arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
            // A null actualName is written as an empty value and does not stop the log.
            arguments.Append($"string actualName = {actualName} ");
            // A bool is formatted as True or False.
            arguments.Append($"bool isAutoSave = {isAutoSave} ");
            _logger.Debug(CallMessage, methodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // All four arguments are forwarded in the same order they were received.
                // Reordering them here would silently swap the values the inner reactor gets.
                _editorReactor.SaveComplete(cadEnvironment, database, actualName, isAutoSave);
                stopwatch.Stop();
                _logger.Debug(ReturnMessage, methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning(ThrowMessage, methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// The quit event carries only the environment, so its argument text is just the shared
        /// environment text.
        /// </summary>
        public void BeginQuit(Prisarix.CadInterop.CadEnvironment cadEnvironment)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.EditorReactors.CadEditorReactor.BeginQuit";
            StringBuilder arguments = new StringBuilder();
            arguments.Append(CadEnvironmentArgument);
            _logger.Debug(CallMessage, methodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // An exception here still reaches the host after the warning, the same as in every
                // other handler.
                _editorReactor.BeginQuit(cadEnvironment);
                stopwatch.Stop();
                _logger.Debug(ReturnMessage, methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning(ThrowMessage, methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Forwards the completion of the first drawing open for a database, logged like
        /// DatabaseConstructed.
        /// </summary>
        public void InitialDwgFileOpenComplete(Prisarix.CadInterop.CadEnvironment cadEnvironment,
            CadDatabaseCookie database)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.EditorReactors.CadEditorReactor.InitialDwgFileOpenComplete";
            StringBuilder arguments = new StringBuilder();
            arguments.Append(CadEnvironmentArgument);
            arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
            _logger.Debug(CallMessage, methodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                _editorReactor.InitialDwgFileOpenComplete(cadEnvironment, database);
                stopwatch.Stop();
                _logger.Debug(ReturnMessage, methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning(ThrowMessage, methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Forwards the start of a save with the database, the intended name and the autosave flag,
        /// so a save that later fails still has its intended name logged.
        /// </summary>
        public void BeginSave(Prisarix.CadInterop.CadEnvironment cadEnvironment,
            CadDatabaseCookie database,
            string intendedName,
            bool isAutoSave)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.EditorReactors.CadEditorReactor.BeginSave";
            StringBuilder arguments = new StringBuilder();
            arguments.Append(CadEnvironmentArgument);
            arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
            arguments.Append($"string intendedName = {intendedName} ");
            arguments.Append($"bool isAutoSave = {isAutoSave} ");
            _logger.Debug(CallMessage, methodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The four arguments keep the order of the parameters, the same as in
                // SaveComplete.
                _editorReactor.BeginSave(cadEnvironment, database, intendedName, isAutoSave);
                stopwatch.Stop();
                _logger.Debug(ReturnMessage, methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning(ThrowMessage, methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Opens a deep clone. Its entry holds the target database and the mapping, and later abort
        /// and end entries for the same clone hold only the mapping.
        /// </summary>
        public void BeginDeepClone(Prisarix.CadInterop.CadEnvironment cadEnvironment,
            CadDatabaseCookie databaseTo,
            DbIdMappingCookie idMapping)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.EditorReactors.CadEditorReactor.BeginDeepClone";
            StringBuilder arguments = new StringBuilder();
            arguments.Append(CadEnvironmentArgument);
            // This event passes the target database and the id mapping. The matching abort and end
            // events pass only the mapping.
            arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie databaseTo = {databaseTo} ");
            arguments.Append($"Prisarix.CadInterop.Objects.Primitives.DbIdMappingCookie idMapping = {idMapping} ");
            _logger.Debug(CallMessage, methodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The mapping cookie is forwarded as given. Formatting it for the log used only
                // its text.
                _editorReactor.BeginDeepClone(cadEnvironment, databaseTo, idMapping);
                stopwatch.Stop();
                _logger.Debug(ReturnMessage, methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning(ThrowMessage, methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Forwards the abort of a deep clone. Only the mapping is available to tie it to the
        /// BeginDeepClone entry.
        /// </summary>
        public void AbortDeepClone(Prisarix.CadInterop.CadEnvironment cadEnvironment,
            DbIdMappingCookie idMapping)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.EditorReactors.CadEditorReactor.AbortDeepClone";
            StringBuilder arguments = new StringBuilder();
            arguments.Append(CadEnvironmentArgument);
            arguments.Append($"Prisarix.CadInterop.Objects.Primitives.DbIdMappingCookie idMapping = {idMapping} ");
            _logger.Debug(CallMessage, methodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // A throw from the inner reactor is logged under AbortDeepClone and rethrown.
                _editorReactor.AbortDeepClone(cadEnvironment, idMapping);
                stopwatch.Stop();
                _logger.Debug(ReturnMessage, methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning(ThrowMessage, methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Forwards the end of a deep clone, wrapped like AbortDeepClone.
        /// </summary>
        public void EndDeepClone(Prisarix.CadInterop.CadEnvironment cadEnvironment, DbIdMappingCookie idMapping)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.EditorReactors.CadEditorReactor.EndDeepClone";
            StringBuilder arguments = new StringBuilder();
            arguments.Append(CadEnvironmentArgument);
            arguments.Append($"Prisarix.CadInterop.Objects.Primitives.DbIdMappingCookie idMapping = {idMapping} ");
            _logger.Debug(CallMessage, methodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The last handler of the class follows the same order: call entry, timed
                // forwarding, then the return entry or a warning and rethrow.
                _editorReactor.EndDeepClone(cadEnvironment, idMapping);
                stopwatch.Stop();
                _logger.Debug(ReturnMessage, methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning(ThrowMessage, methodName, exception);
                throw;
            }
        }
    }
}
