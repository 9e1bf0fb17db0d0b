/*
 * Wraps one object that serves both template directory interfaces and logs each call made through
 * it: a Debug entry with the arguments before the call, and another with the elapsed milliseconds
 * after it. The two setters go through the manager view of the wrapped object and the getter goes
 * through the provider view, so both casts in the constructor must succeed. Any exception is
 * logged as a warning and rethrown unchanged, so callers see the same failure they would get
 * without the wrapper.
 */
using System.Text;
using Eldeza.Application;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Infrastructure.Implementation.UserData;

/// <summary>
/// Класс, осуществляющий логирование вызова методов объекта <see cref="IConcurrentProjectTemplateDirectoryManager"/>.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class
    CallLoggerForConcurrentProjectTemplateDirectoryManager : IConcurrentProjectTemplateDirectoryManager,
    IConcurrentProjectTemplateDirectoryProvider
{
    /// <summary>
    /// Объект, который реализует переопределенный класс.
    /// </summary>
    private readonly IConcurrentProjectTemplateDirectoryManager __item0;

    /// <summary>
    /// Объект, который реализует переопределенный класс.
    /// </summary>
    private readonly IConcurrentProjectTemplateDirectoryProvider __item1;

    /// <summary>
    /// Объект, используемый для логирования сообщений.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Инициализирует новый экземпляр <see cref="CallLoggerForConcurrentProjectTemplateDirectoryManager"/>.
    /// </summary>
    /// <param name="__value">Объект, который реализует переопределенный класс.</param>
    /// <param name = "logger" >Объект, используемый для логирования сообщений.</param>
    internal CallLoggerForConcurrentProjectTemplateDirectoryManager(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        // The constructor takes a plain object and casts it to both interfaces. An object that
        // implements only one of them throws InvalidCastException here, before any call can be
        // logged.
        __item0 = (IConcurrentProjectTemplateDirectoryManager)__value;
        __item1 = (IConcurrentProjectTemplateDirectoryProvider)__value;
    }

    /// <inheritdoc cref="IConcurrentProjectTemplateDirectoryManager.SetProjectTemplateDirectory"/>
    public void SetProjectTemplateDirectory(string templateDirectory)
    {
        // The logged name is fixed text that names the wrapped concrete class, not this wrapper,
        // so it appears the same way in every log entry for this method.
        string methodName =
            "Eldeza.Infrastructure.Implementation.UserData.ConcurrentProjectTemplateDirectoryManager.SetProjectTemplateDirectory";
        var arguments = new StringBuilder();
        // Interpolation renders a null path as empty text, so the entry reads "templateDirectory =
        // " with nothing after it instead of failing.
        arguments.Append($"string {nameof(templateDirectory)} = {templateDirectory} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item0.SetProjectTemplateDirectory(templateDirectory);
            // The stopwatch is stopped only after a normal return. If the inner call throws, no
            // elapsed time is logged.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName,
                stopwatch.ElapsedMilliseconds
            );
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            // A bare throw rethrows the same exception object with its original stack trace once
            // the warning has been written.
            throw;
        }
    }

    /// <inheritdoc cref="IConcurrentProjectTemplateDirectoryManager.SetDefaultProjectTemplateDirectory"/>
    public void SetDefaultProjectTemplateDirectory()
    {
        string methodName =
            "Eldeza.Infrastructure.Implementation.UserData.ConcurrentProjectTemplateDirectoryManager.SetDefaultProjectTemplateDirectory";
        var arguments = new StringBuilder();
        // No arguments are appended, so the Arguments placeholder is filled with an empty string.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item0.SetDefaultProjectTemplateDirectory();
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

    /// <inheritdoc cref="IConcurrentProjectTemplateDirectoryProvider.GetProjectTemplateDirectory"/>
    public string GetProjectTemplateDirectory()
    {
        string methodName =
            "Eldeza.Infrastructure.Implementation.UserData.ConcurrentProjectTemplateDirectoryManager.GetProjectTemplateDirectory";
        var arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Unlike the two setters, the getter uses the provider view. The result is logged as
            // it is returned, so an empty path shows as nothing after "returns".
            var result = __item1.GetProjectTemplateDirectory();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName,
                result, stopwatch.ElapsedMilliseconds
            );
            return result;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
