/*
 * Wraps another IConcurrentLeaderDataCreator and passes each Create call to it with the same
 * arguments. Around the call it logs the method name and arguments at debug level, then the result
 * and elapsed milliseconds. If the call throws, it logs the exception at warning level and
 * rethrows it. The constructor rejects a null wrapped creator or a null logger, so every later
 * call has a target. The logged method name is a fixed string naming
 * ConcurrentLeaderDataCreator.Create, whatever type the wrapped instance really is.
 */
using System.Diagnostics;
using System.Text;

using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.LeaderDataCreating;

/// <summary>
/// DebuggerStepThrough makes the debugger step over this wrapper's code and go straight into the
/// wrapped creator.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentLeaderDataCreator : IConcurrentLeaderDataCreator
{
    #region Private fields

    /// <summary>
    /// The creator that does the work; every Create call is forwarded to it unchanged.
    /// </summary>
    private readonly IConcurrentLeaderDataCreator __item0;
    private readonly ILogger _logger;

    #endregion


    #region Constructors

    internal CallLoggerForConcurrentLeaderDataCreator(IConcurrentLeaderDataCreator __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    #endregion


    #region Interface implementations

    public IDataCacheEntry<ILeaderGraphicData> Create(ILeaderBase leader, IRepositoryReadAccess readConnection,
        ConstantDictionary<ProductInstanceId, IDataCacheEntry<IProductInstanceData>> productInstanceDatas)
    {
        const string methodName =
            "Eldeza.ExportViewToDwg.ExportDataBuilding.LeaderDataCreating.ConcurrentLeaderDataCreator.Create";

        var arguments = new StringBuilder();
        // Each argument is rendered through string interpolation, so the log shows whatever its
        // ToString returns, and a null argument appears as empty text instead of throwing here.
        arguments.Append($"Eldeza.ModelsRepository.BasicData.Leaders.ILeaderBase leader = {leader} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readConnection = {readConnection} ");
        arguments.Append($"Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<Eldeza.ModelsRepository.DataProvider.ProductInstanceId, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>> productInstanceDatas = {productInstanceDatas} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        // Timing starts after the call entry is written, so the elapsed time covers only the
        // wrapped call.
        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = __item0.Create(leader,
                readConnection,
                productInstanceDatas);

            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName,
                result,
                stopwatch.ElapsedMilliseconds);

            return result;
        }
        catch (Exception ex)
        {
            // The @ asks for the exception to be logged as a structured object. The bare throw
            // keeps the original exception and stack trace for the caller, and no elapsed time is
            // logged on this path.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);

            throw;
        }
    }

    #endregion
}
