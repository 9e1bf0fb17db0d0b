/*
 * Adds call logging around an object-description creator by delegating to it. On each call to
 * Create or the PropertyDescriptionObjectType getter it logs the arguments at Debug level,
 * measures the inner call and logs the returned value with the milliseconds taken. An exception
 * from the inner call is logged as a Warning and then rethrown untouched.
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
/// DebuggerStepThrough lets stepping pass over this wrapper rather than stopping inside it.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentPosition2DObjectDescriptionFromPropertiesCreator : IConcurrentObjectDescriptionFromPropertiesCreator
{
    private readonly IConcurrentObjectDescriptionFromPropertiesCreator _decorated;
    private readonly ILogger _logger;

    /// <summary>
    /// Both dependencies are checked for null up front, so the members never need to guard the
    /// fields.
    /// </summary>
    internal CallLoggerForConcurrentPosition2DObjectDescriptionFromPropertiesCreator(IConcurrentObjectDescriptionFromPropertiesCreator decorated, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(decorated, "decorated");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        _decorated = decorated;
    }

    public ObjectDescription Create(IPropertyDescription propertyDescription, PropertyDescriptionObjectBase propertyDescriptionObject, IReadOnlyDictionary<string, int> categoryOrder)
    {
        // The label is the full name of
        // ConcurrentPosition2DObjectDescriptionFromPropertiesCreator.Create, not this class, so
        // the log reads as calls to that creator.
        const string methodName = "Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators.ConcurrentPosition2DObjectDescriptionFromPropertiesCreator.Create";
        // Each argument is rendered with ToString into one string on every call, even when Debug
        // entries are discarded. Null renders as empty text.
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.PropertyPage.Interfaces.IPropertyDescription propertyDescription = {propertyDescription} ");
        arguments.Append($"Eldeza.CommonValueObjects.Editors.ExpandableObjects.PropertyDescriptionObjectBase propertyDescriptionObject = {propertyDescriptionObject} ");
        arguments.Append($"System.Collections.Generic.IReadOnlyDictionary<string, int> categoryOrder = {categoryOrder} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // The stopwatch starts after the entry log, so only the inner call is timed. The value is
        // truncated to whole milliseconds, for example 0.4 ms is logged as 0.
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
            // An exception leaves the stopwatch running and unlogged. The bare throw passes the
            // original exception on with its stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Type PropertyDescriptionObjectType
    {
        get
        {
            // With no parameters, the getter logs an empty argument string before delegating.
            const string methodName = "Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators.ConcurrentPosition2DObjectDescriptionFromPropertiesCreator.get_PropertyDescriptionObjectType";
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
