/*
 * Wraps another ordering storage and forwards each call to it unchanged, adding log entries around
 * the call. Before the call it writes a debug entry with the argument text. After a normal return
 * it writes a debug entry with the return value and the elapsed milliseconds. On an exception it
 * writes a warning and rethrows. The wrapper keeps no state of its own beyond the wrapped object
 * and the logger, so caching and locking stay in the wrapped storage.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

#pragma warning disable AvoidConsecutiveUsingsRule
#pragma warning disable AvoidDuplicatedSpaceRule
#pragma warning disable AvoidLongLineRule
#pragma warning disable AvoidThrowingDerivativeExceptionRule
#pragma warning disable ClassSizeLimitRule
#pragma warning disable ExportsAttributeRule
#pragma warning disable FullyQualifiedNameMemberAccessRule
#pragma warning disable MakeGenericMethodIfPossibleRule
#pragma warning disable MemberMustBePublicRule
#pragma warning disable MultipleOperationInOneLineRule
#pragma warning disable ParameterNameRule
#pragma warning disable ReturnMustBeLastRuleAttribute
#pragma warning disable SingleLineGenericArgumentRule
#pragma warning disable TypeNameMustNotContainsTypesNamespaceRule
#pragma warning disable OptionalToInitializationRule

namespace Eldeza.Sorter;

/// <summary>
/// Выполняет логирование методов надстройки <see cref="IConcurrentMenuGroupedOrderingStorage"/>.
/// </summary>
[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentMenuGroupedOrderingStorage :
    IConcurrentMenuGroupedOrderingStorage
{
    /// <summary>
    /// The storage that receives every forwarded call; results and exceptions come from it
    /// unchanged.
    /// </summary>
    private readonly IConcurrentMenuGroupedOrderingStorage __item0;
    private readonly ILogger _logger;
    
    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="CallLoggerForConcurrentMenuGroupedOrderingStorage"/>.
    /// </summary>
    /// <param name="__value">Декорируемый объект</param>
    /// <param name="logger">Журнал событий</param>
    internal CallLoggerForConcurrentMenuGroupedOrderingStorage(IConcurrentMenuGroupedOrderingStorage __value, ILogger logger)
    {
        // Both dependencies are checked before either field is set, so a wrapper never exists with
        // a missing target or logger.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }
    
    #region IConcurrentMenuGroupedOrderingStorage

    /// <summary>
    /// Загружает порядок отображения элементов меню.
    /// </summary>
    /// <returns>Порядок отображения элементов меню</returns>
    public IReadOnlyList<MenuGroupedOrderingEntry> LoadEntries()
    {
        // The logged name points at the storage class, not at this wrapper, so entries read as
        // calls to the storage itself.
        const string _methodName_ = "Eldeza.Sorter.ConcurrentMenuGroupedOrderingStorage.LoadEntries";
        // Nothing is appended for a parameterless method, so the Arguments slot carries no
        // argument text.
        var __builder__ = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", _methodName_, __builder__.ToString());
        // Timing starts after the entry log, so only the forwarded call is measured.
        var __watch__ = Stopwatch.StartNew();
        try
        {
            var __return__ = __item0.LoadEntries();
            // The watch is stopped before logging, so the cost of writing the log entry is not
            // counted in ElapsedTime.
            __watch__.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _methodName_, __return__, __watch__.ElapsedMilliseconds);
            return __return__;
        }
        catch (Exception __e__)
        {
            // The failure path logs no elapsed time, only the method name and the exception.
            _logger.Warning("{MethodName} throws {@Exception}", _methodName_, __e__);
            // A bare throw keeps the original exception and stack trace, so callers see the same
            // failure as they would without the wrapper.
            throw;
        }
    }

    /// <summary>
    /// Сохраняет порядок отображения элементов меню.
    /// </summary>
    /// <param name="entries">Порядок отображения элементов меню</param>
    public void SaveEntries(IReadOnlyList<MenuGroupedOrderingEntry> entries)
    {
        const string _methodName_ = "Eldeza.Sorter.ConcurrentMenuGroupedOrderingStorage.SaveEntries";
        var __builder__ = new StringBuilder();
        // The list is rendered through interpolation with its own ToString, so the logged text
        // depends on the concrete list type, and a null list appears as empty text before the
        // wrapped storage receives it.
        __builder__.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.Sorter.MenuGroupedOrderingEntry> entries = {entries} ");
        _logger.Debug("{MethodName} is called {Arguments}", _methodName_, __builder__.ToString());
        var __watch__ = Stopwatch.StartNew();
        try
        {
            __item0.SaveEntries(entries);
            __watch__.Stop();
            // The method returns nothing, so only the elapsed time is logged.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", _methodName_, __watch__.ElapsedMilliseconds);
        }
        catch (Exception __e__)
        {
            _logger.Warning("{MethodName} throws {@Exception}", _methodName_, __e__);
            throw;
        }
    }

    /// <summary>
    /// Проверяет существование файла.
    /// </summary>
    /// <returns>True, если файл существует, в противном случае - false</returns>
    public bool IsFileExists()
    {
        const string _methodName_ = "Eldeza.Sorter.ConcurrentMenuGroupedOrderingStorage.IsFileExists";
        var __builder__ = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", _methodName_, __builder__.ToString());
        var __watch__ = Stopwatch.StartNew();
        try
        {
            var __return__ = __item0.IsFileExists();
            __watch__.Stop();
            // The boolean result is logged as returned, including a true that came from the
            // wrapped storage's cache.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _methodName_, __return__, __watch__.ElapsedMilliseconds);
            return __return__;
        }
        catch (Exception __e__)
        {
            _logger.Warning("{MethodName} throws {@Exception}", _methodName_, __e__);
            throw;
        }
    }

    #endregion
}
