/*
 * Wraps an object that implements both IWorkingDrawingsRegisterPlacementCommands and
 * ITablePlacementCommands, and forwards its command factory calls. Each method formats its
 * arguments into text and logs entry at Debug level. It then times the inner call, and logs the
 * returned command and elapsed milliseconds. If the inner call throws, the exception is logged at
 * Warning level and rethrown.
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
internal sealed class CallLoggerForWorkingDrawingsRegisterPlacementCommands : IWorkingDrawingsRegisterPlacementCommands, ITablePlacementCommands
{
    /// <summary>
    /// Here the ITablePlacementCommands view is __item0, the reverse of the order in the reference
    /// documents wrapper. Both fields hold the same object.
    /// </summary>
    private readonly ITablePlacementCommands __item0 = null!;
    private readonly IWorkingDrawingsRegisterPlacementCommands  __item1 = null!;
    private readonly ILogger _logger;

    /// <summary>
    /// The inner object arrives as Object and is cast to both interfaces. After the null checks, an
    /// object lacking either interface throws InvalidCastException.
    /// </summary>
    internal CallLoggerForWorkingDrawingsRegisterPlacementCommands(
          Object  __value,
          ILogger                  logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = (ITablePlacementCommands)__value;
        __item1 = (IWorkingDrawingsRegisterPlacementCommands)__value;
    }

    public IFallibleRepositoryCommand<RepositoryCommands.Base.EmptyOutput> CreateInsertCommand(ViewId sheetId, TransformationMatrix transformation)
    {
        String _log_MethodName = "Eldeza.CadProjectDemo.Commands.Documentation.WorkingDrawingsRegisterPlacementCommands.CreateInsertCommand";
        StringBuilder _log_Arguments = new StringBuilder();

        // Arguments are appended as their ToString results, each prefixed by its full type name
        // and parameter name.
        _log_Arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId sheetId = {sheetId} ");
        _log_Arguments.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix transformation = {transformation} ");

        _logger.Debug("{MethodName} is called {Arguments}", _log_MethodName, _log_Arguments.ToString());
        Stopwatch _log_Stopwatch = Stopwatch.StartNew();

        try
        {
            // Forwards through the ITablePlacementCommands reference; the command it returns is
            // logged and handed back, not executed.
            var _log_ReturnValue = __item0.CreateInsertCommand(sheetId, transformation);
            _log_Stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _log_MethodName, _log_ReturnValue, _log_Stopwatch.ElapsedMilliseconds);
            return _log_ReturnValue;
        }
        catch(Exception _log_Exception)
        {
            // Failures are logged at Warning level before the bare throw rethrows the same
            // exception with its stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", _log_MethodName, _log_Exception);
            throw;
        }
    }

    public IFallibleRepositoryCommand<RepositoryCommands.Base.EmptyOutput> CreatePlaceInStampCommand(ViewId sheetId, FamilyId stampId)
    {
        String _log_MethodName = "Eldeza.CadProjectDemo.Commands.Documentation.WorkingDrawingsRegisterPlacementCommands.CreatePlaceInStampCommand";
        StringBuilder _log_Arguments = new StringBuilder();

        _log_Arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId sheetId = {sheetId} ");
        _log_Arguments.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId stampId = {stampId} ");

        _logger.Debug("{MethodName} is called {Arguments}", _log_MethodName, _log_Arguments.ToString());
        Stopwatch _log_Stopwatch = Stopwatch.StartNew();

        try
        {
            // Uses the same ITablePlacementCommands reference as CreateInsertCommand.
            var _log_ReturnValue = __item0.CreatePlaceInStampCommand(sheetId, stampId);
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
