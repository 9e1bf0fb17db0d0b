/*
 * Wraps an IConcurrentDumpViewportSceneFileWriter and logs each Write call. The scene and
 * viewport, formatted by their ToString, go to a Debug entry. The wrapped writer then does the
 * work, and its boolean result with the elapsed milliseconds goes to a second Debug entry. An
 * exception is logged as a Warning and rethrown, so the wrapper changes no outcome.
 */
#pragma warning disable
/* ЭТОТ ФАЙЛ СОЗДАН АВТОМАТИЧЕСКИ ГЕНЕРАТОРОМ ПРОКСИ-ОБЁРТОК SOURCE GENERATOR'ОМ
И БУДЕТ ПЕРЕЗАПИСЫВАТЬСЯ ПРИ КАЖДОЙ КОМПИЛЯЦИИ ПРОЕКТА.
ВПРОЧЕМ, ДАЖЕ ЕСЛИ ВЫ НАСЛЕДИТЕ ВАШ КЛАСС ОТ ЭТОЙ СГЕНЕРИРОВАННОЙ ОБЁРТКИ, СГЕНЕРИРОВАННЫЙ КОД МОЖЕТ ИСПОЛЬЗОВАТЬСЯ
В КАЧЕСТВЕ АЛЬТЕРНАТИВНОЙ РЕАЛИЗАЦИИ ОГРАНИЧЕННОГО КРУГА ВАШИХ ЗАДАЧ */

using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Geometry.Projection;
using System;
using System.Diagnostics;
using Eldeza.Interceptors;
using System.Text;

namespace Eldeza.CadExportToDwg.Commands.SceneDump;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentDumpViewportSceneFileWriter : Eldeza.CadExportToDwg.Commands.SceneDump.IConcurrentDumpViewportSceneFileWriter
{
    private readonly Eldeza.CadExportToDwg.Commands.SceneDump.IConcurrentDumpViewportSceneFileWriter __item0;
    private readonly Prisarix.Common.Logging.ILogger _logger;

    internal CallLoggerForConcurrentDumpViewportSceneFileWriter(Eldeza.CadExportToDwg.Commands.SceneDump.IConcurrentDumpViewportSceneFileWriter __value,
                                                                Prisarix.Common.Logging.ILogger logger)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    public bool Write(Prisarix.Common.ValueObjects.Geometry.Projection.Scene scene,
                      Prisarix.Common.ValueObjects.Geometry.Projection.SceneViewport viewport)
    {
        // The tag is fixed text naming ConcurrentDumpViewportSceneFileWriter; it is not read from
        // the wrapped instance.
        const string methodName = "Eldeza.CadExportToDwg.Commands.SceneDump.ConcurrentDumpViewportSceneFileWriter.Write";

        var @arguments = new StringBuilder();
        @arguments.Append($"Prisarix.Common.ValueObjects.Geometry.Projection.Scene scene = {scene} ");
        @arguments.Append($"Prisarix.Common.ValueObjects.Geometry.Projection.SceneViewport viewport = {viewport} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, @arguments.ToString());

        var @stopwatch = Stopwatch.StartNew();

        try
        {
            // ConcurrentDumpViewportSceneFileWriter returns false when the save dialog is
            // cancelled. That false is logged at Debug like any other result, not as a warning.
            var @returnValue = __item0.Write(scene, viewport);
            @stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, @returnValue, @stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception @exception)
        {
            // No elapsed time is logged on failure, and the bare throw keeps the original
            // exception and stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, @exception);
            throw;
        }
    }
}
