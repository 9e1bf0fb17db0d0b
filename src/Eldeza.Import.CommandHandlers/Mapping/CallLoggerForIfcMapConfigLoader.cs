/*
 * Wraps a config loader so each read of MappingInfo is logged at Debug with its result and elapsed
 * milliseconds, or at Warning with the exception, which is then rethrown. The value comes straight
 * from the wrapped loader on every read; nothing is cached here.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.Import.CommandHandlers.Mapping;

[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForIfcMapConfigLoader : IIfcMapConfigLoader
{
    
    /// <summary>
    /// Создает экземпляр класса CallLoggerForIfcMapConfigLoader.
    /// </summary>
    /// <param name="__value">Декорируемый интерфейс IIfcMapConfigLoader.</param>
    /// <param name="logger">Логгер.</param>
    /// <exception cref="ArgumentNullException">__value == null или logger == null.</exception>
    internal CallLoggerForIfcMapConfigLoader(IIfcMapConfigLoader __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

/// <summary>
/// Gets информация о переопределениии семейств или свойств.
/// </summary>
    public MappingInfoDto MappingInfo
    {
        get
        {
            const string __method = "Eldeza.Import.CommandHandlers.Mapping.IfcMapConfigLoader.get_MappingInfo";
            // A property getter takes no arguments, so the builder stays empty and the Arguments
            // slot is logged as empty text.
            var __builder = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __method, __builder.ToString());
            var __stopWatch = Stopwatch.StartNew();
            try
            {
                // Each read reaches the wrapped loader, so if that loader computes MappingInfo, it
                // does the work again on every access.
                var __result = __item0.MappingInfo;
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, __stopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __method, __exception);
                throw;
            }
        }
    }

#region InterceptorProxyClass
    private readonly IIfcMapConfigLoader __item0;
    private readonly ILogger _logger;
#endregion InterceptorProxyClass
}
