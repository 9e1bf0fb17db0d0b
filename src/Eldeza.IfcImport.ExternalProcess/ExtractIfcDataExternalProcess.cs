/*
 * Runs IFC import and export work in a separate tool executable and exchanges data with it over a
 * named pipe. TaskRunnerInExternProcess starts the tool with a command line and runs a pipe
 * callback while the process is alive. If the callback throws or reports failure, it kills the
 * process; otherwise it waits for the exit and treats a non-zero exit code as failure. Data that
 * comes back is cast to IfcImportResult, and ExtractData turns it into the payload or into an
 * IfcOperationException carrying a user-facing message. ExtractIfcDataExternalProcess fixes the
 * tool path and the pipe name and builds the arguments from the file name and the subclass's
 * CommandName.
 */
using Eldeza.Core.Wpf;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.IfcImport.ExternalProcess.Resources;
using Eldeza.IfcImport.Primitives;
using Guard;
using Prisarix.Common.Logging;
using Prisarix.Extensions;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Eldeza.IfcImport.ExternalProcess
{
    /// <summary>
    /// Subclasses supply only CommandName. The tool path and the pipe are the same for every
    /// subclass.
    /// </summary>
    internal abstract class ExtractIfcDataExternalProcess: TaskRunnerInExternProcess
    {
        private const string IfcImportToolSubfolderName = "IfcImportTool";
        private const string Xbim5SubfolderName = "Xbim5";
        private const string ExternalToolNameXbim5 = "Eldeza.IfcImportTool.Xbim5.exe";

        /// <summary>
        /// This is a single static pipe name, so every instance of every subclass talks to its tool
        /// over the same name.
        /// </summary>
        private static readonly PipeName PipeName = new PipeName("IfcDataImportPipe");
        /// <summary>
        /// The tool is found relative to the folder of the assembly that contains the geometry
        /// extractor, not relative to the working directory.
        /// </summary>
        private static readonly string Directory = typeof(ExtractIfcGeometryExternalProcess).Assembly.GetDirectory();
        private static readonly string ToolName = Path.Combine(IfcImportToolSubfolderName, Xbim5SubfolderName, ExternalToolNameXbim5);
        /// <summary>
        /// For example, an assembly folder of C:\App gives
        /// C:\App\IfcImportTool\Xbim5\Eldeza.IfcImportTool.Xbim5.exe on Windows.
        /// </summary>
        private static readonly string AppName = Path.Combine(Directory, ToolName);

        private readonly string _fileName;

        protected abstract string CommandName { get; }

        protected ExtractIfcDataExternalProcess(string fileName, IConcurrentExceptionLogger exceptionLogger,
            IModalWindowService modalWindowService, IServerDataTransferThroughPipe serverDataTransferThroughPipe, ILogger logger):
            base(AppName, PipeName, exceptionLogger, modalWindowService, serverDataTransferThroughPipe, logger)
        {
            ThrowIf.Argument.IsNull(fileName, nameof(fileName));
            ThrowIf.Argument.IsNull(exceptionLogger, nameof(exceptionLogger));
            ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            ThrowIf.Argument.IsNull(serverDataTransferThroughPipe, nameof(serverDataTransferThroughPipe));
            ThrowIf.Argument.IsNull(logger, nameof(logger));

            _fileName = fileName;
        }

        /// <summary>
        /// For example, a file C:\m.ifc with CommandName ExtractProducts gives -f "C:\m.ifc" -p
        /// &lt;pipe base name&gt; -c ExtractProducts. The file name is quoted so that paths with
        /// spaces survive as a single argument.
        /// </summary>
        protected string GetCommandLineArguments() => $"-f \"{_fileName}\" " +
                                                      $"-p {PipeName.BaseName} " +
                                                      $"-c {CommandName}";
    }

    public class TaskRunnerInExternProcess
    {
        private readonly string _appName;
        private readonly PipeName _pipeName;
        private readonly IConcurrentExceptionLogger _exceptionLogger;
        private readonly IModalWindowService _modalWindowService;
        private readonly IServerDataTransferThroughPipe _serverDataTransferThroughPipe;
        private readonly ILogger _logger;

        protected TaskRunnerInExternProcess(string appName, PipeName pipeName, IConcurrentExceptionLogger exceptionLogger,
            IModalWindowService modalWindowService, IServerDataTransferThroughPipe serverDataTransferThroughPipe, ILogger logger)
        {
            ThrowIf.Argument.IsNull(serverDataTransferThroughPipe, nameof(serverDataTransferThroughPipe));
            ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            ThrowIf.Argument.IsNull(exceptionLogger, nameof(exceptionLogger));
            ThrowIf.Argument.IsNull(appName, nameof(appName));
            ThrowIf.Argument.IsNull(pipeName, nameof(pipeName));
            ThrowIf.Argument.IsNull(logger, nameof(logger));

            _appName = appName;
            _pipeName = pipeName;
            _exceptionLogger = exceptionLogger;
            _modalWindowService = modalWindowService;
            _serverDataTransferThroughPipe = serverDataTransferThroughPipe;
            _logger = logger;
        }

        /// <summary>
        /// The callback stores what it reads in the captured local data. The method returns null
        /// when the tool is missing, when the read yields null (which also kills the tool) or when
        /// the exit code is non-zero. Otherwise the result comes from ExtractData, which may throw.
        /// </summary>
        protected async Task<object?> RunTaskAndReadData(string arguments, CancellationToken cancellationToken)
        {
            ThrowIf.Argument.IsNull(arguments, nameof(arguments));

            object? data = null;

            var result = await RunTaskInternal(arguments, async () =>
            {
                data = await _serverDataTransferThroughPipe.ReadDataAsync(_pipeName, cancellationToken).ConfigureAwait(false);
                return data != null;
            }).ConfigureAwait(false);

            return result ? ExtractData(data) : null;
        }

        /// <summary>
        /// The write and the read are both started before either is awaited. The write's bool then
        /// decides whether to wait for the reply. The method returns true only when the process run
        /// succeeds and ExtractData yields a non-null payload, so a Done result whose Data is null
        /// still counts as failure.
        /// </summary>
        protected async Task<bool> RunTaskAndWriteData(string arguments, object dataToWrite, CancellationToken cancellationToken)
        {
            ThrowIf.Argument.IsNull(dataToWrite, nameof(dataToWrite));
            ThrowIf.Argument.IsNull(arguments, nameof(arguments));

            object? data = null;

            var result = await RunTaskInternal(arguments, async () =>
            {
                var writeTask = _serverDataTransferThroughPipe.WriteDataAsync(_pipeName, dataToWrite, cancellationToken).ConfigureAwait(false);
                var readTask = _serverDataTransferThroughPipe.ReadDataAsync(_pipeName, cancellationToken).ConfigureAwait(false);

                // hadError is true when the write reports false.
                var hadError = false == await writeTask;
                if (hadError)
                {
                    return false;
                }
                
                data = await readTask;
                return data != null;
            }).ConfigureAwait(false);

            if (!result)
            {
                return false;
            }

            return ExtractData(data) != null;
        }

        /// <summary>
        /// A non-null value that is not an IfcImportResult throws InvalidCastException on the cast
        /// below. A Done result returns Data, which can itself be null.
        /// </summary>
        private object? ExtractData(object? data)
        {
            if (data is null)
            {
                return null;
            }

            var importResult = (IfcImportResult) data;

            switch (importResult.ImportIfcDataExtractResult)
            {
                case IfcDataExtractResult.Unsupported:
                    _logger.Error("IFC operation failed: unsupported format");
                    var unsupportedFormatException = new IfcOperationException(Strings.UnsupportedIfcFormatMessage);
                    throw unsupportedFormatException;

                case IfcDataExtractResult.Done:
                    return importResult.Data;

                case IfcDataExtractResult.Exception:
                    var importResultException = importResult.Exception;
                    ThrowIf.Variable.IsNull(importResultException, $"{nameof(importResultException)}");
                    // Recognized exceptions are only logged locally together with their message.
                    // Unrecognized ones are posted to the exception logger with the tool's
                    // additional information. In both cases the method then throws an
                    // IfcOperationException that carries windowMessage and wraps the original
                    // exception.
                    if (TryRecognizeException(importResultException, out var windowMessage))
                    {
                        _logger.Error($"IFC operation failed: {windowMessage}. {importResultException}");
                    }
                    else
                    {
                        var additionalInformation = importResult.ExceptionAdditionalInformation;
                        ThrowIf.Variable.IsNull(additionalInformation, $"{nameof(additionalInformation)}");
                        _exceptionLogger.Post(importResultException, additionalInformation);
                    }

                    throw new IfcOperationException(windowMessage, importResultException);

                default:
                    // Any enum value not listed above ends up here.
                    throw new ArgumentOutOfRangeException(importResult.ImportIfcDataExtractResult.ToString());
            }
        }

        /// <summary>
        /// If the executable is missing, the method shows a message box and returns false without
        /// starting a process. Otherwise it returns true only when the callback succeeds and the
        /// tool exits with code 0.
        /// </summary>
        private async Task<bool> RunTaskInternal(string arguments, Func<Task<bool>> pipeCallback)
        {
            if (!File.Exists(_appName))
            {
                _modalWindowService.ShowMessageBox(Strings.MissingFile(_appName), Strings.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            try
            {
                using (var process = Process.Start(_appName, arguments))
                {
                    bool pipeSucceeded;
                    try
                    {
                        pipeSucceeded = await pipeCallback().ConfigureAwait(false);
                    }
                    catch
                    {
                        // Kills the tool so it does not linger when the pipe exchange throws.
                        process.Kill();
                        throw;
                    }

                    if (!pipeSucceeded)
                    {
                        process.Kill();
                        return false;
                    }

                    // Success is decided only after the tool exits. Even when the pipe exchange
                    // succeeded, a non-zero exit code makes the whole run false, and the caller
                    // then discards the data it read.
                    await process.WaitForExitAsync().ConfigureAwait(false);

                    if (process.ExitCode != 0)
                    {
                        return false;
                    }
                }
            }
            catch (OutOfMemoryException)
            {
                _modalWindowService.ShowMessageBox(Strings.OutOfMemoryMessage, "");
                return false;
            }

            return true;
        }

        private static bool TryRecognizeException(Exception importResultException, out string windowMessage)
        {
            switch (importResultException)
            {
                case FromIfcValueConversionOverflowException fromIfcValueConversionOverflow:
                    // A blank IfcValue picks the message that names only the IFC type. Otherwise
                    // the offending value is included in the message as well.
                    windowMessage = string.IsNullOrWhiteSpace(fromIfcValueConversionOverflow.IfcValue)
                        ? Strings.IfcValueConversionOverflow(fromIfcValueConversionOverflow.IfcTypeName)
                        : Strings.IfcValueConversionOverflowWithValue(fromIfcValueConversionOverflow.IfcTypeName, fromIfcValueConversionOverflow.IfcValue);
                    return true;

                case IfcExportDataTypeMismatchException ifcExportDataTypeMismatch:
                    windowMessage = Strings.IfcExportDataTypeMismatch(
                        ifcExportDataTypeMismatch.IfcDataTypeName,
                        ifcExportDataTypeMismatch.PropertySetName,
                        ifcExportDataTypeMismatch.PropertyName);
                    return true;

                case FileNotFoundException:
                    windowMessage = Strings.IfcFileNotFound;
                    return true;

                case IOException:
                case UnauthorizedAccessException:
                    windowMessage = Strings.IfcFileAccessDenied;
                    return true;

                case IfcFileInvalidException:
                    windowMessage = Strings.IfcFileInvalid;
                    return true;

                default:
                    windowMessage = Strings.FailedToLoadOrSaveIfc;
                    return false;
            }
        }
    }
}
