/*
 * Wraps an IConcurrentActiveViewportCullingParametersProvider and logs each
 * TryGetCullingParameters call around it. The arguments go to a Debug entry before the call is
 * passed on. The wrapped object then computes the status and the culling parameters. The returned
 * status and the elapsed milliseconds go to a second Debug entry. A thrown exception is logged as
 * a Warning and rethrown unchanged, so callers get the same outcome as without the wrapper, only
 * with extra log lines.
 */
#pragma warning disable
/* ЭТОТ ФАЙЛ СОЗДАН АВТОМАТИЧЕСКИ ГЕНЕРАТОРОМ ПРОКСИ-ОБЁРТОК SOURCE GENERATOR'ОМ
И БУДЕТ ПЕРЕЗАПИСЫВАТЬСЯ ПРИ КАЖДОЙ КОМПИЛЯЦИИ ПРОЕКТА.
ВПРОЧЕМ, ДАЖЕ ЕСЛИ ВЫ НАСЛЕДИТЕ ВАШ КЛАСС ОТ ЭТОЙ СГЕНЕРИРОВАННОЙ ОБЁРТКИ, СГЕНЕРИРОВАННЫЙ КОД МОЖЕТ ИСПОЛЬЗОВАТЬСЯ
В КАЧЕСТВЕ АЛЬТЕРНАТИВНОЙ РЕАЛИЗАЦИИ ОГРАНИЧЕННОГО КРУГА ВАШИХ ЗАДАЧ */

using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using Eldeza.CadViewDocuments.Projection;
using Eldeza.Interceptors;
using System.Text;

namespace Eldeza.CadExportToDwg.Commands.SceneDump;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentActiveViewportCullingParametersProvider : Eldeza.CadExportToDwg.Commands.SceneDump.IConcurrentActiveViewportCullingParametersProvider
{
    private readonly Eldeza.CadExportToDwg.Commands.SceneDump.IConcurrentActiveViewportCullingParametersProvider __item0;
    private readonly Prisarix.Common.Logging.ILogger _logger;

    internal CallLoggerForConcurrentActiveViewportCullingParametersProvider(Eldeza.CadExportToDwg.Commands.SceneDump.IConcurrentActiveViewportCullingParametersProvider __value,
                                                                            Prisarix.Common.Logging.ILogger logger)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    public Eldeza.CadExportToDwg.Commands.SceneDump.ActiveViewportCullingStatus TryGetCullingParameters(Prisarix.CadInterop.Services.OpenCadObjectService openCadObjectService,
        Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie cadDatabaseCookie,
        Prisarix.Common.InternationalSystemOfUnits.PositiveScalar dwgScale, out Eldeza.CadViewDocuments.Projection.ViewportCullingParameters cullingParameters)
    {
        // This log tag is fixed text naming the concrete provider class, whatever object __item0
        // really is. It has to be kept in step by hand if that class is renamed.
        const string methodName = "Eldeza.CadExportToDwg.Commands.SceneDump.ConcurrentActiveViewportCullingParametersProvider.TryGetCullingParameters";

        var @arguments = new StringBuilder();
        // The service argument is described by fixed text rather than its value. Only the cookie
        // and the scale are formatted with their own ToString.
        @arguments.Append(@"Prisarix.CadInterop.Services.OpenCadObjectService openCadObjectService = RefLike type without ToString() method ");
        @arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie cadDatabaseCookie = {cadDatabaseCookie} ");
        @arguments.Append($"Prisarix.Common.InternationalSystemOfUnits.PositiveScalar dwgScale = {dwgScale} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, @arguments.ToString());

        var @stopwatch = Stopwatch.StartNew();

        try
        {
            // The out parameter is filled by the wrapped provider and passed straight through. It
            // never reaches the log; only the returned status does.
            var @returnValue = __item0.TryGetCullingParameters(openCadObjectService, cadDatabaseCookie, dwgScale,
                out cullingParameters);
            @stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, @returnValue, @stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception @exception)
        {
            // Elapsed time is logged only on success, and the bare throw keeps the original stack
            // trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, @exception);
            throw;
        }
    }
}
