/*
 * Wraps an IConcurrentTablePaginator so that each call to OnePage or Paginate is logged and timed,
 * while the wrapped paginator does the actual work. Each method builds a text listing its
 * arguments, writes a Debug entry, starts a Stopwatch and forwards the same arguments unchanged.
 * On return it writes a second Debug entry with the result and the elapsed milliseconds. A thrown
 * exception is written as a Warning and rethrown, so callers see the wrapped paginator's result or
 * exception unchanged.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.CadViewDocuments;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.TableView.Render;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
namespace Eldeza.CadTableView;
[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentTablePaginator : IConcurrentTablePaginator
{
    #region private constant variables

    /// <summary>
    /// The paginator that does the real work. It is set once in the constructor and is not null
    /// after construction succeeds.
    /// </summary>
    private readonly IConcurrentTablePaginator __item0;
    private readonly ILogger _logger;
    #endregion
    #region interface constructors

    /// <summary>
    /// Both guards run before any field is assigned, so a null paginator or logger fails here
    /// rather than on the first forwarded call.
    /// </summary>
    internal CallLoggerForConcurrentTablePaginator(
        IConcurrentTablePaginator __value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger); 

    _logger = logger;
        __item0 = __value;

    }
    #endregion
    #region public methods

    public ConstantList<TablePage> OnePage(TableRenderStructure structure)
    {
        // Name reported in every log entry of this method. It names ConcurrentTablePaginator, not
        // this wrapper class.
        var methodName =$"Eldeza.CadTableView.{nameof(ConcurrentTablePaginator)}.{nameof(OnePage)}";
        var methodParameters = new StringBuilder();
        methodParameters.Append($"Eldeza.TableView.Render.TableRenderStructure {nameof(structure)} = {structure} ");
        // Doubled braces in an interpolated string become literal braces, so the logger gets the
        // template text with {MethodName} and {Arguments} placeholders plus two separate values,
        // not a pre-formatted message.
        _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, methodParameters.ToString());
        var stopWatch = Stopwatch.StartNew();
        try
        {
        var methodResult = __item0.OnePage(structure);
        // Stopped before the return entry is written, so the logged time covers only the wrapped
        // call and not the logging.
        stopWatch.Stop();
        _logger.Debug($"{{MethodName}} returns {{ReturnValue}} for {{ElapsedTime}} ms", methodName, methodResult, stopWatch.ElapsedMilliseconds);
        return methodResult;

        }
        catch (Exception ex)
        {
            _logger.Warning($"{{MethodName}} throws {{@Exception}}", methodName, ex);
            // A bare throw rethrows the same exception object with its original stack trace. On
            // this path the Stopwatch is never stopped and no elapsed time is logged.
            throw;
        }
    }

    public ConstantList<TablePage> Paginate(TableRenderStructure structure,PlacedTablePagination pagination,ConstantList<TablePageSlot> otherPageSlots,ConstantList<ConstantList<Distance>> drawnRowHeights)
    {
        var methodName =$"Eldeza.CadTableView.{nameof(ConcurrentTablePaginator)}.{nameof(Paginate)}";
        var methodParameters = new StringBuilder();
        // Each argument is appended as its full type name, its parameter name and its ToString
        // text, followed by a space. A null argument interpolates as empty text, so a null
        // pagination shows as "pagination = " with nothing after it.
        methodParameters.Append($"Eldeza.TableView.Render.TableRenderStructure {nameof(structure)} = {structure} ");
        methodParameters.Append($"Eldeza.ModelsRepository.BasicData.Tables.PlacedTablePagination {nameof(pagination)} = {pagination} ");
        methodParameters.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.CadViewDocuments.TablePageSlot> {nameof(otherPageSlots)} = {otherPageSlots} ");
        methodParameters.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Prisarix.Common.ValueObjects.Common.Distance>> {nameof(drawnRowHeights)} = {drawnRowHeights} ");
        _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, methodParameters.ToString());
        var stopWatch = Stopwatch.StartNew();
        try
        {
        // The four arguments are passed through in their original order, with no copying or
        // checking.
        var methodResult = __item0.Paginate(structure,pagination,otherPageSlots,drawnRowHeights);
        stopWatch.Stop();
        _logger.Debug($"{{MethodName}} returns {{ReturnValue}} for {{ElapsedTime}} ms", methodName, methodResult, stopWatch.ElapsedMilliseconds);
        return methodResult;

        }
        catch (Exception ex)
        {
            _logger.Warning($"{{MethodName}} throws {{@Exception}}", methodName, ex);
            throw;
        }
    }
    #endregion
}
