/*
 * Wraps an object that implements both IReferenceAndAttachedDocumentsRegisterPlacementCommands and
 * ITablePlacementCommands, and forwards its command factory calls. Each method writes its
 * arguments into text and logs entry at Debug level. It then times the inner call, and logs the
 * returned command with the elapsed milliseconds. If the inner call throws, the exception is
 * logged at Warning level and rethrown.
 */
using Eldeza.CadProjectDemo.Commands.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadProjectDemo.Commands.Documentation;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForReferenceAndAttachedDocumentsRegisterPlacementCommands : IReferenceAndAttachedDocumentsRegisterPlacementCommands, ITablePlacementCommands
{
    /// <summary>
    /// Both fields hold the same object, cast to a different interface in the constructor.
    /// </summary>
    private readonly IReferenceAndAttachedDocumentsRegisterPlacementCommands __item0 = null!;
    private readonly ITablePlacementCommands  __item1 = null!;
    private readonly ILogger _logger;

    /// <summary>
    /// Takes the inner object as Object and casts it to both interfaces. After the null checks, an
    /// object lacking either interface makes the constructor throw InvalidCastException.
    /// </summary>
    internal CallLoggerForReferenceAndAttachedDocumentsRegisterPlacementCommands(
          Object  __value,
          ILogger                  logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = (IReferenceAndAttachedDocumentsRegisterPlacementCommands)__value;
        __item1 = (ITablePlacementCommands)__value;
    }

    public IFallibleRepositoryCommand<RepositoryCommands.Base.EmptyOutput> CreateInsertCommand(ViewId sheetId, TransformationMatrix transformation)
    {
        String _log_MethodName = "Eldeza.CadProjectDemo.Commands.Documentation.ReferenceAndAttachedDocumentsRegisterPlacementCommands.CreateInsertCommand";
        StringBuilder _log_Arguments = new StringBuilder();

        // Each argument is written through its ToString result, prefixed by its full type name and
        // parameter name, for the Debug entry.
        _log_Arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId sheetId = {sheetId} ");
        _log_Arguments.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix transformation = {transformation} ");

        _logger.Debug("{MethodName} is called {Arguments}", _log_MethodName, _log_Arguments.ToString());
        Stopwatch _log_Stopwatch = Stopwatch.StartNew();

        try
        {
            // Calls through the ITablePlacementCommands view of the wrapped object; the returned
            // command is only logged and returned here, not run.
            var _log_ReturnValue = __item1.CreateInsertCommand(sheetId, transformation);
            _log_Stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _log_MethodName, _log_ReturnValue, _log_Stopwatch.ElapsedMilliseconds);
            return _log_ReturnValue;
        }
        catch(Exception _log_Exception)
        {
            // The failure is logged at Warning level, then the bare throw rethrows the exception
            // with its stack trace intact.
            _logger.Warning("{MethodName} throws {@Exception}", _log_MethodName, _log_Exception);
            throw;
        }
    }

    public IFallibleRepositoryCommand<RepositoryCommands.Base.EmptyOutput> CreatePlaceInStampCommand(ViewId sheetId, FamilyId stampId)
    {
        String _log_MethodName = "Eldeza.CadProjectDemo.Commands.Documentation.ReferenceAndAttachedDocumentsRegisterPlacementCommands.CreatePlaceInStampCommand";
        StringBuilder _log_Arguments = new StringBuilder();

        _log_Arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId sheetId = {sheetId} ");
        _log_Arguments.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId stampId = {stampId} ");

        _logger.Debug("{MethodName} is called {Arguments}", _log_MethodName, _log_Arguments.ToString());
        Stopwatch _log_Stopwatch = Stopwatch.StartNew();

        try
        {
            // Calls through the same ITablePlacementCommands reference as CreateInsertCommand, so
            // both factory methods reach the wrapped object one way.
            var _log_ReturnValue = __item1.CreatePlaceInStampCommand(sheetId, stampId);
            _log_Stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _log_MethodName, _log_ReturnValue, _log_Stopwatch.ElapsedMilliseconds);
            return _log_ReturnValue;
        }
        catch(Exception _log_Exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", _log_MethodName, _log_Exception);
            throw;
        }
    }
}
