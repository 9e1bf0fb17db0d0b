/*
 * Wraps another IIfcMappingProfileDtoConverter and forwards each ToDto and TryFromDto overload to
 * it unchanged, adding a Debug log entry before and after each successful call and a Warning entry
 * when the call throws. Every method takes the same path: it builds a text form of its arguments,
 * logs the call, times the inner call with a Stopwatch, then logs the result with the elapsed
 * milliseconds and returns it. Exceptions are logged and rethrown, never swallowed or wrapped. The
 * only state is the two readonly fields set in the constructor, so one instance can forward any
 * number of calls in any order.
 */
using System;
using Prisarix.Common.Logging;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters;

/// <summary>
/// The debugger steps over these forwarding methods, so stepping into a ToDto or TryFromDto call
/// normally lands in the wrapped converter's code rather than here.
/// </summary>
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForIfcMappingProfileDtoConverter : Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IIfcMappingProfileDtoConverter
{
    /// <summary>
    /// The converter that does the real work. Each overload here calls the matching overload on it,
    /// chosen at compile time by the static type of the argument.
    /// </summary>
    private readonly Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IIfcMappingProfileDtoConverter _item0;
    /// <summary>
    /// Receives the Debug entries written around each successful call and the Warning entry written
    /// for each exception. Logging is the only side effect this class adds.
    /// </summary>
    private readonly Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// Internal, so only code in this assembly can build the wrapper. Both the inner converter and
    /// the logger are required.
    /// </summary>
    internal CallLoggerForIfcMappingProfileDtoConverter(Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IIfcMappingProfileDtoConverter @__value, Prisarix.Common.Logging.ILogger logger)
    {
        // Both checks run before any field is assigned, so if either check throws, the constructor
        // stops before any part of the wrapper is set up.
        Guard.ThrowIf.Argument.IsNull(@__value, nameof(@__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        this._item0 = @__value;
    }

    /// <returns>Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileClassTranslationRuleTreeItemDto</returns>
    public Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileClassTranslationRuleTreeItemDto ToDto(Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileClassTranslationRuleTreeItem value)
    {
        // All seven ToDto overloads use this same method name, so their log entries are told apart
        // only by the parameter type written into the arguments text below.
        var @__methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileDtoConverter.ToDto";
        var @__argumentsAsString = new global::System.Text.StringBuilder();
        // Interpolation calls the tree item's ToString, so the logged text depends on its
        // override. A null value interpolates as an empty string, giving "value = " with nothing
        // after it. The trailing space separates entries when several arguments are appended.
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileClassTranslationRuleTreeItem value = {value} ");
        // The arguments text is built before this call, whatever level the logger accepts, so the
        // ToString cost is paid on every call.
        _logger.Debug("{MethodName} is called {Arguments}", @__methodName, @__argumentsAsString.ToString());
        // Started after the entry log, so the time spent writing that entry is not counted in the
        // reported duration.
        var @__stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The wrapped converter does all of the conversion. The wrapper neither inspects nor
            // alters the DTO it returns.
            var @__invocationResult = _item0.ToDto(value);
            // Stopped before the result is logged, so the reported figure covers only the inner
            // call. On the exception path the stopwatch is never stopped or read.
            @__stopWatch.Stop();
            // The result object itself is handed to the logger as an argument rather than
            // formatted into the message here, so how it is rendered is left to the logger.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__methodName, @__invocationResult, @__stopWatch.ElapsedMilliseconds);
            return @__invocationResult;
        }
        catch (Exception @__e)
        {
            // This entry carries no elapsed time, because only the success path reads the
            // stopwatch.
            _logger.Warning("{MethodName} throws {@Exception}", @__methodName, @__e);
            // A bare throw rethrows the same exception object with its original stack trace, so
            // callers see failures exactly as they would without the wrapper.
            throw;
        }
    }

    /// <returns>Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileInstanceFilterTreeItemDto</returns>
    public Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileInstanceFilterTreeItemDto ToDto(Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceFilterTreeItem value)
    {
        // Same steps as the class translation rule overload. Only the parameter type differs, and
        // with it the text that appears in the arguments string.
        var @__methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileDtoConverter.ToDto";
        var @__argumentsAsString = new global::System.Text.StringBuilder();
        // For example, if the item's ToString returns "Walls", the arguments text reads
        // "Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceFilterTreeItem
        // value = Walls ", including the trailing space.
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceFilterTreeItem value = {value} ");
        _logger.Debug("{MethodName} is called {Arguments}", @__methodName, @__argumentsAsString.ToString());
        var @__stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Resolves to the wrapped converter's instance filter overload because value is
            // statically typed as IfcMappingProfileInstanceFilterTreeItem.
            var @__invocationResult = _item0.ToDto(value);
            @__stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__methodName, @__invocationResult, @__stopWatch.ElapsedMilliseconds);
            return @__invocationResult;
        }
        catch (Exception @__e)
        {
            // The logger is given the caught exception object itself, so its type and message are
            // available to the log entry before it is rethrown.
            _logger.Warning("{MethodName} throws {@Exception}", @__methodName, @__e);
            throw;
        }
    }

    /// <returns>Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileFamilyFilterTreeItemDto</returns>
    public Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileFamilyFilterTreeItemDto ToDto(Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileFamilyFilterTreeItem value)
    {
        // As with every other overload, this name omits the parameter type, so a filter over log
        // entries by method name matches all seven ToDto calls at once.
        var @__methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileDtoConverter.ToDto";
        var @__argumentsAsString = new global::System.Text.StringBuilder();
        // The type name written here is the declared parameter type, not the runtime type of
        // value, so a subclass instance is still labelled as a family filter item.
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileFamilyFilterTreeItem value = {value} ");
        _logger.Debug("{MethodName} is called {Arguments}", @__methodName, @__argumentsAsString.ToString());
        var @__stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Called inside the try so that any exception from the inner conversion reaches the
            // catch below and is logged before it propagates.
            var @__invocationResult = _item0.ToDto(value);
            @__stopWatch.Stop();
            // ElapsedMilliseconds is a whole number of milliseconds, so a conversion that finishes
            // in under one millisecond is reported as 0 ms.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__methodName, @__invocationResult, @__stopWatch.ElapsedMilliseconds);
            return @__invocationResult;
        }
        catch (Exception @__e)
        {
            // Warning is the only level used for failures. A thrown exception never produces the
            // closing Debug entry, so each call yields either a returns entry or a throws entry,
            // not both.
            _logger.Warning("{MethodName} throws {@Exception}", @__methodName, @__e);
            throw;
        }
    }

    /// <returns>Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfilePropertyFilterTreeItemDto</returns>
    public Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfilePropertyFilterTreeItemDto ToDto(Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyFilterTreeItem value)
    {
        var @__methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileDtoConverter.ToDto";
        var @__argumentsAsString = new global::System.Text.StringBuilder();
        // A property filter item whose ToString is not overridden shows its type name here, so the
        // log would repeat the type after "value = ".
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyFilterTreeItem value = {value} ");
        _logger.Debug("{MethodName} is called {Arguments}", @__methodName, @__argumentsAsString.ToString());
        var @__stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The result is held in a local so it can be logged before it is returned. Returning
            // the call directly would skip the closing log entry.
            var @__invocationResult = _item0.ToDto(value);
            @__stopWatch.Stop();
            // The three values fill the message's named placeholders in order: method name,
            // returned DTO, then elapsed milliseconds.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__methodName, @__invocationResult, @__stopWatch.ElapsedMilliseconds);
            return @__invocationResult;
        }
        catch (Exception @__e)
        {
            // Catching Exception covers every exception type the inner call can raise, so no
            // failure passes through this wrapper unlogged.
            _logger.Warning("{MethodName} throws {@Exception}", @__methodName, @__e);
            throw;
        }
    }

    /// <returns>Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileInstanceTranslationRuleTreeItemDto</returns>
    public Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileInstanceTranslationRuleTreeItemDto ToDto(Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceTranslationRuleTreeItem value)
    {
        var @__methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileDtoConverter.ToDto";
        var @__argumentsAsString = new global::System.Text.StringBuilder();
        // Only the tree item is logged on entry. The returned DTO appears only in the closing
        // entry after a successful conversion.
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceTranslationRuleTreeItem value = {value} ");
        _logger.Debug("{MethodName} is called {Arguments}", @__methodName, @__argumentsAsString.ToString());
        var @__stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Forwards to the instance translation rule overload on the wrapped converter.
            // Overload resolution picks it from the static type of value.
            var @__invocationResult = _item0.ToDto(value);
            @__stopWatch.Stop();
            // A failed conversion that returns null rather than throwing is still logged at Debug,
            // with a null return value.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__methodName, @__invocationResult, @__stopWatch.ElapsedMilliseconds);
            return @__invocationResult;
        }
        catch (Exception @__e)
        {
            // Rethrowing from here keeps the exception's original origin, so stack traces point
            // into the wrapped converter rather than this class.
            _logger.Warning("{MethodName} throws {@Exception}", @__methodName, @__e);
            throw;
        }
    }

    /// <returns>Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileFamilyTranslationRuleTreeItemDto</returns>
    public Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileFamilyTranslationRuleTreeItemDto ToDto(Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileFamilyTranslationRuleTreeItem value)
    {
        var @__methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileDtoConverter.ToDto";
        var @__argumentsAsString = new global::System.Text.StringBuilder();
        // The family translation rule item is formatted through its own ToString, so any exception
        // thrown there escapes before the call is logged or forwarded.
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileFamilyTranslationRuleTreeItem value = {value} ");
        _logger.Debug("{MethodName} is called {Arguments}", @__methodName, @__argumentsAsString.ToString());
        var @__stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The wrapped converter is called exactly once per call to this method. The wrapper
            // never retries or caches results.
            var @__invocationResult = _item0.ToDto(value);
            @__stopWatch.Stop();
            // The elapsed time reported is wall-clock time measured around the single inner call.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__methodName, @__invocationResult, @__stopWatch.ElapsedMilliseconds);
            return @__invocationResult;
        }
        catch (Exception @__e)
        {
            // The exception is logged at this layer and again wherever callers log it, since the
            // same object continues up the stack.
            _logger.Warning("{MethodName} throws {@Exception}", @__methodName, @__e);
            throw;
        }
    }

    /// <returns>Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfilePropertyTranslationRuleTreeItemDto</returns>
    public Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfilePropertyTranslationRuleTreeItemDto ToDto(Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyTranslationRuleTreeItem value)
    {
        var @__methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileDtoConverter.ToDto";
        var @__argumentsAsString = new global::System.Text.StringBuilder();
        // Property translation rule items follow the same text layout: full parameter type, "
        // value = ", the item's text and a trailing space.
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyTranslationRuleTreeItem value = {value} ");
        _logger.Debug("{MethodName} is called {Arguments}", @__methodName, @__argumentsAsString.ToString());
        var @__stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The last of the seven ToDto forwards, mapping a property translation rule item to
            // its DTO through the wrapped converter.
            var @__invocationResult = _item0.ToDto(value);
            @__stopWatch.Stop();
            // The closing entry is written only after the inner call has returned normally, so its
            // presence in the log means the conversion completed.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__methodName, @__invocationResult, @__stopWatch.ElapsedMilliseconds);
            return @__invocationResult;
        }
        catch (Exception @__e)
        {
            // Failures from the property translation rule conversion reach the caller unchanged
            // after this entry is written.
            _logger.Warning("{MethodName} throws {@Exception}", @__methodName, @__e);
            throw;
        }
    }

    /// <returns>bool</returns>
    public bool TryFromDto(global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileClassTranslationRuleTreeItemDto dto, global::Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData familyFacadesData, global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem parent, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileClassTranslationRuleTreeItem value)
    {
        // All seven TryFromDto overloads share this name. The MaybeNullWhen(false) attribute on
        // value tells nullable analysis that value may be null when the method returns false, so
        // callers should read it only after a true result.
        var @__methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileDtoConverter.TryFromDto";
        var @__argumentsAsString = new global::System.Text.StringBuilder();
        // Each of the three arguments gets its own entry ending in a space, giving text such as
        // "...Dto dto = A ...IActualFamilyFacadesData familyFacadesData = B
        // ...IIfcMappingProfileTreeItem parent = C ".
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileClassTranslationRuleTreeItemDto dto = {dto} ");
        @__argumentsAsString.Append($"Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData familyFacadesData = {familyFacadesData} ");
        // The parent is formatted by its own ToString. A null parent interpolates as empty text,
        // just as a null dto or familyFacadesData would.
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem parent = {parent} ");
        _logger.Debug("{MethodName} is called {Arguments}", @__methodName, @__argumentsAsString.ToString());
        var @__stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // value is passed straight through as out, so the caller receives whatever the wrapped
            // converter assigns. The wrapper never reads or logs it.
            var @__invocationResult = _item0.TryFromDto(dto, familyFacadesData, parent, out value);
            @__stopWatch.Stop();
            // Only the bool outcome is logged. The tree item produced from the dto does not appear
            // in any log entry, so a true result says nothing about its contents.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__methodName, @__invocationResult, @__stopWatch.ElapsedMilliseconds);
            return @__invocationResult;
        }
        catch (Exception @__e)
        {
            // A false result is not treated as an error: only a thrown exception produces this
            // Warning entry.
            _logger.Warning("{MethodName} throws {@Exception}", @__methodName, @__e);
            throw;
        }
    }

    /// <returns>bool</returns>
    public bool TryFromDto(global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileInstanceFilterTreeItemDto dto, global::Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData familyFacadesData, global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem parent, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceFilterTreeItem value)
    {
        var @__methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileDtoConverter.TryFromDto";
        var @__argumentsAsString = new global::System.Text.StringBuilder();
        // The dto's text depends on its ToString. A DTO without an override logs only its type
        // name here.
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileInstanceFilterTreeItemDto dto = {dto} ");
        @__argumentsAsString.Append($"Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData familyFacadesData = {familyFacadesData} ");
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem parent = {parent} ");
        _logger.Debug("{MethodName} is called {Arguments}", @__methodName, @__argumentsAsString.ToString());
        var @__stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Forwards to the instance filter overload. familyFacadesData and parent are passed
            // unchanged and are used only by the wrapped converter.
            var @__invocationResult = _item0.TryFromDto(dto, familyFacadesData, parent, out value);
            @__stopWatch.Stop();
            // For example, if the inner call returns false after 3 ms, the entry records the
            // method name, False and 3.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__methodName, @__invocationResult, @__stopWatch.ElapsedMilliseconds);
            return @__invocationResult;
        }
        catch (Exception @__e)
        {
            // When the inner call throws, no returns entry is written, so the log holds the call
            // entry followed by this warning.
            _logger.Warning("{MethodName} throws {@Exception}", @__methodName, @__e);
            throw;
        }
    }

    /// <returns>bool</returns>
    public bool TryFromDto(global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileFamilyFilterTreeItemDto dto, global::Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData familyFacadesData, global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem parent, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileFamilyFilterTreeItem value)
    {
        var @__methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileDtoConverter.TryFromDto";
        var @__argumentsAsString = new global::System.Text.StringBuilder();
        // Same three-part argument text as the other TryFromDto overloads, with the family filter
        // DTO type in the first entry.
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileFamilyFilterTreeItemDto dto = {dto} ");
        @__argumentsAsString.Append($"Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData familyFacadesData = {familyFacadesData} ");
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem parent = {parent} ");
        _logger.Debug("{MethodName} is called {Arguments}", @__methodName, @__argumentsAsString.ToString());
        var @__stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Resolved by the static type of dto, so passing a family filter DTO always reaches
            // the wrapped converter's family filter overload.
            var @__invocationResult = _item0.TryFromDto(dto, familyFacadesData, parent, out value);
            @__stopWatch.Stop();
            // Elapsed time is logged for both true and false results, since the stopwatch is
            // stopped before the result is inspected.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__methodName, @__invocationResult, @__stopWatch.ElapsedMilliseconds);
            return @__invocationResult;
        }
        catch (Exception @__e)
        {
            // The out value is not logged here either. Only the method name and the exception
            // reach the logger on failure.
            _logger.Warning("{MethodName} throws {@Exception}", @__methodName, @__e);
            throw;
        }
    }

    /// <returns>bool</returns>
    public bool TryFromDto(global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfilePropertyFilterTreeItemDto dto, global::Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData familyFacadesData, global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem parent, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyFilterTreeItem value)
    {
        var @__methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileDtoConverter.TryFromDto";
        var @__argumentsAsString = new global::System.Text.StringBuilder();
        // Property filter DTOs are logged through their own ToString, just as the tree items are
        // in the ToDto overloads.
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfilePropertyFilterTreeItemDto dto = {dto} ");
        @__argumentsAsString.Append($"Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData familyFacadesData = {familyFacadesData} ");
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem parent = {parent} ");
        _logger.Debug("{MethodName} is called {Arguments}", @__methodName, @__argumentsAsString.ToString());
        var @__stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The wrapper adds no check of its own on dto, familyFacadesData or parent. Whatever
            // the wrapped converter does with null arguments happens here unchanged.
            var @__invocationResult = _item0.TryFromDto(dto, familyFacadesData, parent, out value);
            @__stopWatch.Stop();
            // The logged bool is the value returned to the caller, so the log reflects exactly
            // what the caller branches on.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__methodName, @__invocationResult, @__stopWatch.ElapsedMilliseconds);
            return @__invocationResult;
        }
        catch (Exception @__e)
        {
            // Logged and rethrown, as in every other overload, leaving the caller's exception
            // handling unchanged.
            _logger.Warning("{MethodName} throws {@Exception}", @__methodName, @__e);
            throw;
        }
    }

    /// <returns>bool</returns>
    public bool TryFromDto(global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileInstanceTranslationRuleTreeItemDto dto, global::Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData familyFacadesData, global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem parent, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceTranslationRuleTreeItem value)
    {
        var @__methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileDtoConverter.TryFromDto";
        var @__argumentsAsString = new global::System.Text.StringBuilder();
        // The instance translation rule DTO heads the arguments text, followed by the family
        // facades data and the parent, in parameter order.
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileInstanceTranslationRuleTreeItemDto dto = {dto} ");
        @__argumentsAsString.Append($"Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData familyFacadesData = {familyFacadesData} ");
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem parent = {parent} ");
        _logger.Debug("{MethodName} is called {Arguments}", @__methodName, @__argumentsAsString.ToString());
        var @__stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Forwards to the instance translation rule overload. The out value is assigned by the
            // wrapped converter, not by this method.
            var @__invocationResult = _item0.TryFromDto(dto, familyFacadesData, parent, out value);
            @__stopWatch.Stop();
            // A true result here means the wrapped converter reported success. The wrapper does
            // not check that value was actually set.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__methodName, @__invocationResult, @__stopWatch.ElapsedMilliseconds);
            return @__invocationResult;
        }
        catch (Exception @__e)
        {
            // Logged at Warning like every other failure, with no timing data, because the
            // stopwatch is read only after a normal return.
            _logger.Warning("{MethodName} throws {@Exception}", @__methodName, @__e);
            throw;
        }
    }

    /// <returns>bool</returns>
    public bool TryFromDto(global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileFamilyTranslationRuleTreeItemDto dto, global::Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData familyFacadesData, global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem parent, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileFamilyTranslationRuleTreeItem value)
    {
        var @__methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileDtoConverter.TryFromDto";
        var @__argumentsAsString = new global::System.Text.StringBuilder();
        // Family translation rule DTOs are formatted through their own ToString, so a throwing
        // override escapes before the call is logged or forwarded.
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfileFamilyTranslationRuleTreeItemDto dto = {dto} ");
        @__argumentsAsString.Append($"Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData familyFacadesData = {familyFacadesData} ");
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem parent = {parent} ");
        _logger.Debug("{MethodName} is called {Arguments}", @__methodName, @__argumentsAsString.ToString());
        var @__stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Called once inside the try, so the stopwatch measures only this conversion and any
            // exception from it is logged below.
            var @__invocationResult = _item0.TryFromDto(dto, familyFacadesData, parent, out value);
            @__stopWatch.Stop();
            // The same message template is used for every overload, which keeps the success
            // entries uniform whatever DTO type was converted.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__methodName, @__invocationResult, @__stopWatch.ElapsedMilliseconds);
            return @__invocationResult;
        }
        catch (Exception @__e)
        {
            // The exception propagates after logging, so on this path value is never handed back
            // to the caller through a normal return.
            _logger.Warning("{MethodName} throws {@Exception}", @__methodName, @__e);
            throw;
        }
    }

    /// <returns>bool</returns>
    public bool TryFromDto(global::Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfilePropertyTranslationRuleTreeItemDto dto, global::Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData familyFacadesData, global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem parent, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfilePropertyTranslationRuleTreeItem value)
    {
        var @__methodName = "Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters.IfcMappingProfileDtoConverter.TryFromDto";
        var @__argumentsAsString = new global::System.Text.StringBuilder();
        // The last of the seven TryFromDto overloads, with the property translation rule DTO type
        // first in its arguments text.
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.IfcMappingProfilePropertyTranslationRuleTreeItemDto dto = {dto} ");
        @__argumentsAsString.Append($"Eldeza.FamiliesExplorer.Interfaces.IActualFamilyFacadesData familyFacadesData = {familyFacadesData} ");
        @__argumentsAsString.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem parent = {parent} ");
        _logger.Debug("{MethodName} is called {Arguments}", @__methodName, @__argumentsAsString.ToString());
        var @__stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Forwards the property translation rule DTO together with the family facades data and
            // parent to the wrapped converter, whose result decides the return value.
            var @__invocationResult = _item0.TryFromDto(dto, familyFacadesData, parent, out value);
            @__stopWatch.Stop();
            // The closing Debug entry for a successful call, carrying the bool outcome and the
            // elapsed milliseconds.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__methodName, @__invocationResult, @__stopWatch.ElapsedMilliseconds);
            return @__invocationResult;
        }
        catch (Exception @__e)
        {
            // Logged before the rethrow, so every failure passing through this wrapper leaves
            // exactly one Warning entry from this class.
            _logger.Warning("{MethodName} throws {@Exception}", @__methodName, @__e);
            throw;
        }
    }
}
