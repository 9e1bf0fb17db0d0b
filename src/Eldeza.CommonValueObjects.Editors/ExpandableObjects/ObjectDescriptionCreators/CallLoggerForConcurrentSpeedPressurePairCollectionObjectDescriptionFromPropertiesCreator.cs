/*
 * Delegates to an inner object-description creator and logs each use of it. When Create or the
 * PropertyDescriptionObjectType getter is called, the arguments go to a Debug entry and the inner
 * call is timed. The result and the milliseconds taken are then logged before the result is
 * returned. If the inner call throws, a Warning with the exception is written and the same
 * exception propagates.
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
/// DebuggerStepThrough makes stepping skip over the wrapper's own lines.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentSpeedPressurePairCollectionObjectDescriptionFromPropertiesCreator : IConcurrentObjectDescriptionFromPropertiesCreator
{
    private readonly IConcurrentObjectDescriptionFromPropertiesCreator _decorated;
    private readonly ILogger _logger;

    /// <summary>
    /// Construction fails for a null decorated creator or logger, so the members rely on both
    /// fields being set.
    /// </summary>
    internal CallLoggerForConcurrentSpeedPressurePairCollectionObjectDescriptionFromPropertiesCreator(IConcurrentObjectDescriptionFromPropertiesCreator decorated, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(decorated, "decorated");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        _decorated = decorated;
    }

    public ObjectDescription Create(IPropertyDescription propertyDescription, PropertyDescriptionObjectBase propertyDescriptionObject, IReadOnlyDictionary<string, int> categoryOrder)
    {
        // The label identifies
        // ConcurrentSpeedPressurePairCollectionObjectDescriptionFromPropertiesCreator.Create, not
        // this class, so the entries describe the inner creator's method.
        const string methodName = "Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators.ConcurrentSpeedPressurePairCollectionObjectDescriptionFromPropertiesCreator.Create";
        // The arguments are formatted into text on every call, even if Debug logging is disabled.
        // Each goes through ToString, and a null argument becomes empty.
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.PropertyPage.Interfaces.IPropertyDescription propertyDescription = {propertyDescription} ");
        arguments.Append($"Eldeza.CommonValueObjects.Editors.ExpandableObjects.PropertyDescriptionObjectBase propertyDescriptionObject = {propertyDescriptionObject} ");
        arguments.Append($"System.Collections.Generic.IReadOnlyDictionary<string, int> categoryOrder = {categoryOrder} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // The stopwatch starts after the entry log, so it times only the inner call. Milliseconds
        // are truncated, so 3.7 ms appears as 3.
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
            // No duration is logged when the inner call throws. The bare throw rethrows the
            // exception with its stack trace intact.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public Type PropertyDescriptionObjectType
    {
        get
        {
            // The getter's entry log carries an empty argument string, since a property read has
            // no arguments.
            const string methodName = "Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators.ConcurrentSpeedPressurePairCollectionObjectDescriptionFromPropertiesCreator.get_PropertyDescriptionObjectType";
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
