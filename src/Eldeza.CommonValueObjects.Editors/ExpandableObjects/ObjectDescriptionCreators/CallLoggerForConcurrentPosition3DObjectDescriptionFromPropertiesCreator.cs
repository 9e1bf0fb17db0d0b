/*
 * Puts logging around another object-description creator. Each call to Create or the
 * PropertyDescriptionObjectType getter is logged with its arguments at Debug level, then delegated
 * and timed. The inner result is logged with the elapsed milliseconds and returned. Any exception
 * from the inner call is logged as a Warning and rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;

/// <summary>
/// DebuggerStepThrough stops the debugger from pausing inside this wrapper during stepping.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentPosition3DObjectDescriptionFromPropertiesCreator : IConcurrentObjectDescriptionFromPropertiesCreator
{
    private readonly IConcurrentObjectDescriptionFromPropertiesCreator _decorated;
    private readonly ILogger _logger;

    /// <summary>
    /// The guards throw for a null creator or logger before either field is set.
    /// </summary>
    internal CallLoggerForConcurrentPosition3DObjectDescriptionFromPropertiesCreator(IConcurrentObjectDescriptionFromPropertiesCreator decorated, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(decorated, "decorated");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        _decorated = decorated;
    }

    public ObjectDescription Create(IPropertyDescription propertyDescription, PropertyDescriptionObjectBase propertyDescriptionObject, IReadOnlyDictionary<string, int> categoryOrder)
    {
        // The log entries use the name of
        // ConcurrentPosition3DObjectDescriptionFromPropertiesCreator.Create, not this wrapper's.
        const string methodName = "Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators.ConcurrentPosition3DObjectDescriptionFromPropertiesCreator.Create";
        // The argument string is assembled on each call regardless of log level, from each
        // argument's ToString. Nulls show as empty.
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.PropertyPage.Interfaces.IPropertyDescription propertyDescription = {propertyDescription} ");
        arguments.Append($"Eldeza.CommonValueObjects.Editors.ExpandableObjects.PropertyDescriptionObjectBase propertyDescriptionObject = {propertyDescriptionObject} ");
        arguments.Append($"System.Collections.Generic.IReadOnlyDictionary<string, int> categoryOrder = {categoryOrder} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // The timing covers just the delegated call. It is truncated to whole milliseconds, so 0.9
        // ms is logged as 0.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _decorated.Create(propertyDescription, propertyDescriptionObject, categoryOrder);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // When the inner call fails, the duration is not logged. The bare throw preserves the
            // exception's original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Type PropertyDescriptionObjectType
    {
        get
        {
            // The getter logs an empty argument string because it has no parameters.
            const string methodName = "Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators.ConcurrentPosition3DObjectDescriptionFromPropertiesCreator.get_PropertyDescriptionObjectType";
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = _decorated.PropertyDescriptionObjectType;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
