/*
 * Wraps another object-description creator and logs the calls made to it. Create and the
 * PropertyDescriptionObjectType getter each log an entry at Debug level and time the wrapped call.
 * On success they log the result and the elapsed milliseconds, then hand the result back. On
 * failure they log a Warning and rethrow, so callers see the same outcome as without the wrapper.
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
/// DebuggerStepThrough keeps the debugger from stopping on this wrapper's own lines while stepping.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentBoundingBoxObjectDescriptionFromPropertiesCreator : IConcurrentObjectDescriptionFromPropertiesCreator
{
    private readonly IConcurrentObjectDescriptionFromPropertiesCreator _decorated;
    private readonly ILogger _logger;

    /// <summary>
    /// The guard calls reject a null creator or logger, so no later member checks the fields for
    /// null.
    /// </summary>
    internal CallLoggerForConcurrentBoundingBoxObjectDescriptionFromPropertiesCreator(IConcurrentObjectDescriptionFromPropertiesCreator decorated, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(decorated, "decorated");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        _decorated = decorated;
    }

    public ObjectDescription Create(IPropertyDescription propertyDescription, PropertyDescriptionObjectBase propertyDescriptionObject, IReadOnlyDictionary<string, int> categoryOrder)
    {
        // The log label names the Create method of
        // ConcurrentBoundingBoxObjectDescriptionFromPropertiesCreator, not this wrapper, so
        // entries read as calls to that creator.
        const string methodName = "Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators.ConcurrentBoundingBoxObjectDescriptionFromPropertiesCreator.Create";
        // The argument text is built on every call, whatever the log level. Each argument is
        // interpolated through its ToString, and a null argument becomes an empty string.
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.PropertyPage.Interfaces.IPropertyDescription propertyDescription = {propertyDescription} ");
        arguments.Append($"Eldeza.CommonValueObjects.Editors.ExpandableObjects.PropertyDescriptionObjectBase propertyDescriptionObject = {propertyDescriptionObject} ");
        arguments.Append($"System.Collections.Generic.IReadOnlyDictionary<string, int> categoryOrder = {categoryOrder} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // The stopwatch starts after the entry log, so the time covers only the wrapped call.
        // ElapsedMilliseconds truncates, so a 0.8 ms call is logged as 0.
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
            // On this path the elapsed time is never logged. The bare throw rethrows the same
            // exception with its original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Type PropertyDescriptionObjectType
    {
        get
        {
            // The getter has no parameters, so its entry log carries an empty argument string.
            const string methodName = "Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators.ConcurrentBoundingBoxObjectDescriptionFromPropertiesCreator.get_PropertyDescriptionObjectType";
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
