/*
 * Wraps an ILeaderDataCreator and forwards both its members, the Create method and the
 * FamilyInterfaceType getter, to the wrapped instance. Each one logs its call at debug level,
 * times the forwarded call, logs the result with the elapsed milliseconds, and on failure logs the
 * exception at warning level before rethrowing it. The getter matters here because
 * ConcurrentLeaderDataCreator reads FamilyInterfaceType to key and pick creators, so every such
 * lookup also produces log entries. The constructor rejects a null wrapped creator or a null
 * logger.
 */
using System.Diagnostics;
using System.Text;

using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.LeaderDataCreating;

/// <summary>
/// DebuggerStepThrough makes the debugger step over this wrapper's code and go straight into the
/// wrapped creator.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForMultilineLeaderGraphicDataCreator : ILeaderDataCreator
{
    #region Private fields

    /// <summary>
    /// The creator that does the work; Create and FamilyInterfaceType are both read from it.
    /// </summary>
    private readonly ILeaderDataCreator __item0;
    private readonly ILogger _logger;

    #endregion


    #region Constructors

    internal CallLoggerForMultilineLeaderGraphicDataCreator(ILeaderDataCreator __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    #endregion


    #region Interface implementations

    public IDataCacheEntry<ILeaderGraphicData> Create(IDataCacheEntry<IBoundProductInstanceData> boundInstanceEntry,
        ILeaderBase leader)
    {
        const string methodName =
            "Eldeza.ExportViewToDwg.ExportDataBuilding.LeaderDataCreating.MultilineLeaderGraphicDataCreator.Create";

        var arguments = new StringBuilder();
        // Neither argument is checked here; both are forwarded as given. The nullable marker
        // exists only in this log text.
        arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData>? boundInstanceEntry = {boundInstanceEntry} ");
        arguments.Append($"Eldeza.ModelsRepository.BasicData.Leaders.ILeaderBase leader = {leader} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        // Timing starts after the call entry is logged, so the measured time covers only the
        // wrapped call.
        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = __item0.Create(boundInstanceEntry,
                leader);

            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName,
                result,
                stopwatch.ElapsedMilliseconds);

            return result;
        }
        catch (Exception ex)
        {
            // The exception is logged with its structure and then rethrown with its original stack
            // trace, so this wrapper never changes what the caller sees.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);

            throw;
        }
    }

    /// <summary>
    /// The getter goes through the same log, time and forward steps as Create, under the accessor's
    /// name get_FamilyInterfaceType.
    /// </summary>
    public Type FamilyInterfaceType
    {
        get
        {
            const string methodName =
                "Eldeza.ExportViewToDwg.ExportDataBuilding.LeaderDataCreating.MultilineLeaderGraphicDataCreator.get_FamilyInterfaceType";

            // The getter takes no arguments, so this builder stays empty and the call entry logs
            // empty argument text.
            var arguments = new StringBuilder();


            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // The type comes from the wrapped creator, so any dictionary keyed by it sees the
                // wrapped creator's type, not this wrapper's.
                var result = __item0.FamilyInterfaceType;

                stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    result,
                    stopwatch.ElapsedMilliseconds);

                return result;
            }
            catch (Exception ex)
            {
                // Failures in the getter are logged and rethrown just as in Create.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);

                throw;
            }
        }
    }

    #endregion
}
