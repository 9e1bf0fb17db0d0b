/*
 * Logs the traffic to an inner object-description creator without altering it. Create and the
 * PropertyDescriptionObjectType getter write a Debug entry when called, then forward the call and
 * time it. A successful result is logged with the elapsed milliseconds and returned as is. A
 * thrown exception is logged as a Warning and rethrown.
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
/// Because of DebuggerStepThrough, the debugger skips over this class's lines when stepping.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentPosition3DCollectionObjectDescriptionFromPropertiesCreator : IConcurrentObjectDescriptionFromPropertiesCreator
{
    private readonly IConcurrentObjectDescriptionFromPropertiesCreator _decorated;
    private readonly ILogger _logger;

    /// <summary>
    /// Null for either parameter is refused by the guards, so both fields can be used without
    /// checks.
    /// </summary>
    internal CallLoggerForConcurrentPosition3DCollectionObjectDescriptionFromPropertiesCreator(IConcurrentObjectDescriptionFromPropertiesCreator decorated, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(decorated, "decorated");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        _decorated = decorated;
    }

    public ObjectDescription Create(IPropertyDescription propertyDescription, PropertyDescriptionObjectBase propertyDescriptionObject, IReadOnlyDictionary<string, int> categoryOrder)
    {
        // This label names
        // ConcurrentPosition3DCollectionObjectDescriptionFromPropertiesCreator.Create rather than
        // the wrapper, so the log speaks of the inner creator's method.
        const string methodName = "Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators.ConcurrentPosition3DCollectionObjectDescriptionFromPropertiesCreator.Create";
        // The three arguments are turned into text on every call, before the logger gets them,
        // whatever the level. A null argument leaves an empty value.
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.PropertyPage.Interfaces.IPropertyDescription propertyDescription = {propertyDescription} ");
        arguments.Append($"Eldeza.CommonValueObjects.Editors.ExpandableObjects.PropertyDescriptionObjectBase propertyDescriptionObject = {propertyDescriptionObject} ");
        arguments.Append($"System.Collections.Generic.IReadOnlyDictionary<string, int> categoryOrder = {categoryOrder} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // Only the inner Create call is timed, because the stopwatch starts after the entry is
        // logged. A call of 1.6 ms is reported as 1.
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
            // The failure path reports no elapsed time. The bare throw keeps the original
            // exception and its stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Type PropertyDescriptionObjectType
    {
        get
        {
            // There are no arguments to record here, so the entry log gets an empty argument
            // string.
            const string methodName = "Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators.ConcurrentPosition3DCollectionObjectDescriptionFromPropertiesCreator.get_PropertyDescriptionObjectType";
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
