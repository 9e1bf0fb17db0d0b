/*
 * Wraps an IConcurrentSceneSerializer and logs each Serialize call. The scene, viewport and
 * destination stream are formatted into a Debug entry, and the wrapped serializer then writes to
 * the stream. A second Debug entry records the elapsed milliseconds. Since Serialize returns
 * nothing, that entry carries no result value. Exceptions are logged as a Warning and rethrown
 * unchanged.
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
using System.IO;

namespace Eldeza.CadExportToDwg.Commands.SceneDump;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentSceneSerializer : Eldeza.CadExportToDwg.Commands.SceneDump.IConcurrentSceneSerializer
{
    private readonly Eldeza.CadExportToDwg.Commands.SceneDump.IConcurrentSceneSerializer __item0;
    private readonly Prisarix.Common.Logging.ILogger _logger;

    internal CallLoggerForConcurrentSceneSerializer(Eldeza.CadExportToDwg.Commands.SceneDump.IConcurrentSceneSerializer __value,
                                                    Prisarix.Common.Logging.ILogger logger)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    public void Serialize(Prisarix.Common.ValueObjects.Geometry.Projection.Scene scene,
                          Prisarix.Common.ValueObjects.Geometry.Projection.SceneViewport viewport,
                          System.IO.Stream destination)
    {
        const string methodName = "Eldeza.CadExportToDwg.Commands.SceneDump.ConcurrentSceneSerializer.Serialize";

        var @arguments = new StringBuilder();
        @arguments.Append($"Prisarix.Common.ValueObjects.Geometry.Projection.Scene scene = {scene} ");
        @arguments.Append($"Prisarix.Common.ValueObjects.Geometry.Projection.SceneViewport viewport = {viewport} ");
        // The stream is formatted with its ToString, which for a stream type that does not
        // override it gives only the type name, not its contents or position.
        @arguments.Append($"System.IO.Stream destination = {destination} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, @arguments.ToString());

        var @stopwatch = Stopwatch.StartNew();

        try
        {
            // The wrapper neither reads, rewinds nor closes destination; the stream is left in
            // whatever state the wrapped serializer leaves it.
            __item0.Serialize(scene, viewport, destination);
            @stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, @stopwatch.ElapsedMilliseconds);
        }
        catch (Exception @exception)
        {
            // When the caller is ConcurrentDumpViewportSceneFileWriter, this rethrow is what makes
            // it delete the partly written file.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, @exception);
            throw;
        }
    }
}
