/*
 * Wraps an IConcurrentFilePathPicker and logs each TryGetSavePath call. The filter string goes to
 * a Debug entry, then the wrapped picker is asked for a path. Its boolean result and the elapsed
 * milliseconds go to a second Debug entry. Exceptions are logged as a Warning and rethrown.
 */
#pragma warning disable
/* ЭТОТ ФАЙЛ СОЗДАН АВТОМАТИЧЕСКИ ГЕНЕРАТОРОМ ПРОКСИ-ОБЁРТОК SOURCE GENERATOR'ОМ
И БУДЕТ ПЕРЕЗАПИСЫВАТЬСЯ ПРИ КАЖДОЙ КОМПИЛЯЦИИ ПРОЕКТА.
ВПРОЧЕМ, ДАЖЕ ЕСЛИ ВЫ НАСЛЕДИТЕ ВАШ КЛАСС ОТ ЭТОЙ СГЕНЕРИРОВАННОЙ ОБЁРТКИ, СГЕНЕРИРОВАННЫЙ КОД МОЖЕТ ИСПОЛЬЗОВАТЬСЯ
В КАЧЕСТВЕ АЛЬТЕРНАТИВНОЙ РЕАЛИЗАЦИИ ОГРАНИЧЕННОГО КРУГА ВАШИХ ЗАДАЧ */

using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Interceptors;
using System.Text;

namespace Eldeza.CadExportToDwg.Commands.SceneDump;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentModalSaveFileDialogPathPicker : Eldeza.CadExportToDwg.Commands.SceneDump.IConcurrentFilePathPicker
{
    private readonly Eldeza.CadExportToDwg.Commands.SceneDump.IConcurrentFilePathPicker __item0;
    private readonly Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// Both dependencies go through the null guard before either field is assigned.
    /// </summary>
    internal CallLoggerForConcurrentModalSaveFileDialogPathPicker(Eldeza.CadExportToDwg.Commands.SceneDump.IConcurrentFilePathPicker __value,
                                                                  Prisarix.Common.Logging.ILogger logger)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    public bool TryGetSavePath(string filter, [MaybeNullWhen(false)] out string path)
    {
        const string methodName = "Eldeza.CadExportToDwg.Commands.SceneDump.ConcurrentModalSaveFileDialogPathPicker.TryGetSavePath";

        var @arguments = new StringBuilder();
        // Only the filter is logged; the chosen path, returned through the out parameter, never
        // reaches the log.
        @arguments.Append($"string filter = {filter} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, @arguments.ToString());

        var @stopwatch = Stopwatch.StartNew();

        try
        {
            // With ConcurrentModalSaveFileDialogPathPicker behind this wrapper, the measured time
            // includes however long the user keeps the dialog open, so large values are expected.
            var @returnValue = __item0.TryGetSavePath(filter, out path);
            @stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, @returnValue, @stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception @exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, @exception);
            throw;
        }
    }
}
