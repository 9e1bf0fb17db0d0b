namespace Eldeza.ServerUtils.Trace;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;

using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Задает значения элементов координатной системы, в которой располагается
/// трасса, а также для которой была выполнена оценка пересечения
/// с осью присоединяемой точки подключения.
/// </summary>
/// <remarks>
/// Особенности использования:
/// <list type="bullet">
/// <item>
/// Структура используется при выполнении операции обрезки в трассе.
/// </item>
/// </list>
/// </remarks>
internal readonly record struct MatchedTraceAxes(
    TraceAxisKind MatchedAxisKind,
    TraceAxisLine TraceAxis,
    TraceAxisLine VictimAxis);
