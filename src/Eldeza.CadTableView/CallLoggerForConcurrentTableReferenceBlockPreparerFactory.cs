/*
 * Logs and times each call to Create on an IConcurrentTableReferenceBlockPreparerFactory and
 * returns the preparer built by the wrapped factory. A Debug entry is written before the call, and
 * another with the returned preparer and the elapsed milliseconds after it. If Create throws, the
 * exception is logged as a Warning and rethrown unchanged.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.CadViewDocuments;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
namespace Eldeza.CadTableView;
[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentTableReferenceBlockPreparerFactory : IConcurrentTableReferenceBlockPreparerFactory
{
    #region private constant variables

    /// <summary>
    /// The factory that actually builds the preparer. It is assigned only after both constructor
    /// guards pass.
    /// </summary>
    private readonly IConcurrentTableReferenceBlockPreparerFactory __item0;
    private readonly ILogger _logger;
    #endregion
    #region interface constructors

    internal CallLoggerForConcurrentTableReferenceBlockPreparerFactory(
        IConcurrentTableReferenceBlockPreparerFactory __value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger); 

    _logger = logger;
        __item0 = __value;

    }
    #endregion
    #region public methods

    public ITableBlockPreparer<ViewId> Create()
    {
        var methodName =$"Eldeza.CadTableView.{nameof(ConcurrentTableReferenceBlockPreparerFactory)}.{nameof(Create)}";
        var methodParameters = new StringBuilder();
        // Create has no parameters, so nothing is appended and the logged Arguments value is the
        // text of an empty builder.
        _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, methodParameters.ToString());
        var stopWatch = Stopwatch.StartNew();
        try
        {
        // The returned preparer goes straight back to the caller. It is not wrapped, so calls made
        // on it later are not logged by this class.
        var methodResult = __item0.Create();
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
