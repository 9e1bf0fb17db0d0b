/*
 * Logs each call made to one wrapped per-project user data manager. Before the call it writes a
 * Debug entry with the arguments, and after it a second Debug entry with the result and the
 * elapsed milliseconds. If the call throws, it writes a Warning and rethrows. Both generic methods
 * pass the caller's type argument straight through, so the wrapped object works with the same T.
 */
using System.Text;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Infrastructure.Implementation.UserData;

/// <summary>
/// Класс, осуществляющий логирование вызова методов объекта <see cref="IConcurrentProjectUserDataManager"/>.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class
    CallLoggerForConcurrentProjectUserDataManager : IConcurrentProjectUserDataManager
{
    /// <summary>
    /// Объект, который реализует переопределенный класс.
    /// </summary>
    private readonly IConcurrentProjectUserDataManager __item0;

    /// <summary>
    /// Объект, используемый для логирования сообщений.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Инициализирует новый экземпляр <see cref="CallLoggerForConcurrentProjectUserDataManager"/>.
    /// </summary>
    /// <param name="__value">Объект, который реализует переопределенный класс.</param>
    /// <param name = "logger" >Объект, используемый для логирования сообщений.</param>
    internal CallLoggerForConcurrentProjectUserDataManager(
        IConcurrentProjectUserDataManager __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    /// <inheritdoc cref="IConcurrentProjectUserDataManager.GetProjectData{T}"/>
    public T? GetProjectData<T>(string parameterName)
    {
        string methodName =
            "Eldeza.Infrastructure.Implementation.UserData.ConcurrentProjectUserDataManager.GetProjectData";
        var arguments = new StringBuilder();
        // The type argument T is not written here, so reads of one parameter with different T
        // produce identical call entries.
        arguments.Append($"string {nameof(parameterName)} = {parameterName} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var result = __item0.GetProjectData<T>(parameterName);
            stopwatch.Stop();
            // The result is handed to the logger as a structured value, while the arguments were
            // already flattened to text.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName,
                result, stopwatch.ElapsedMilliseconds
            );
            return result;
        }
        catch (Exception ex)
        {
            // The exception is logged as a warning and rethrown with a bare throw, which keeps its
            // original stack trace for the caller.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    /// <inheritdoc cref="IConcurrentProjectUserDataManager.SetProjectData{T}"/>
    public void SetProjectData<T>(string parameterName, T value)
    {
        string methodName =
            "Eldeza.Infrastructure.Implementation.UserData.ConcurrentProjectUserDataManager.SetProjectData";
        var arguments = new StringBuilder();
        arguments.Append($"string {nameof(parameterName)} = {parameterName} ");
        // typeof(T) prints the full type name, so for T = int and value 5 the entry reads
        // "System.Int32 value = 5 ". The value goes through ToString, and a null reference gives
        // empty text.
        arguments.Append($"{typeof(T)} {nameof(value)} = {value} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The explicit type argument makes the wrapped call use exactly the T this method was
            // called with.
            __item0.SetProjectData<T>(parameterName, value);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName,
                stopwatch.ElapsedMilliseconds
            );
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
