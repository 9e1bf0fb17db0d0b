/*
 * Decorates a wrapped IConcurrentObjectDescriptionFromPropertiesCreator with call logging while
 * keeping its behavior. Each forwarded member runs the same steps in a fixed order: log the call
 * at Debug, start timing, call the inner creator, stop timing, log the result and milliseconds,
 * and return. Any exception is instead logged at Warning and rethrown. The wrapper keeps no
 * mutable state; it holds just the inner creator and the logger given to its constructor.
 */
namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;

using Eldeza.PropertyPage.Interfaces;
using System.Collections.Generic;
using System;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;



/// <summary>
/// The debugger steps over this wrapper and into the inner creator's code.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentVolumetricFlowPressurePairCollectionObjectDescriptionFromPropertiesCreator
    : IConcurrentObjectDescriptionFromPropertiesCreator
{

    /// <summary>
    /// This is an internal constructor; a null inner creator or logger throws before any field is
    /// assigned.
    /// </summary>
    internal CallLoggerForConcurrentVolumetricFlowPressurePairCollectionObjectDescriptionFromPropertiesCreator(IConcurrentObjectDescriptionFromPropertiesCreator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        this._logger = logger;
        this.__item0 = __value;
    }


    public ObjectDescription Create(IPropertyDescription propertyDescription,
            PropertyDescriptionObjectBase propertyDescriptionObject,
            IReadOnlyDictionary<String, Int32> categoryOrder)
    {
        const String __methodName = @"Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators.ConcurrentVolumetricFlowPressurePairCollectionObjectDescriptionFromPropertiesCreator.Create";
        var __sb = new System.Text.StringBuilder();
        // Each piece ends with a space, so the three arguments appear on one space-separated line
        // in the log.
        __sb.Append($@"Eldeza.PropertyPage.Interfaces.IPropertyDescription propertyDescription = {propertyDescription} ");
        __sb.Append($@"Eldeza.CommonValueObjects.Editors.ExpandableObjects.PropertyDescriptionObjectBase propertyDescriptionObject = {propertyDescriptionObject} ");
        __sb.Append($@"System.Collections.Generic.IReadOnlyDictionary<string, int> categoryOrder = {categoryOrder} ");

        this._logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __sb.ToString());
        var __sw = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = this.__item0.Create((propertyDescription), (propertyDescriptionObject), (categoryOrder));
            // The stopwatch is stopped before the result is logged, so writing that entry is not
            // counted in the elapsed time.
            __sw.Stop();
            this._logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception)
        {
            this._logger.Warning(@"{MethodName} throws {@Exception}", __methodName, __exception);
            // The same exception object is rethrown, with its stack trace intact, after the
            // Warning entry is written.
            throw;
        }
    }


    public Type PropertyDescriptionObjectType
    {
        get
        {
            const String __methodName = @"Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators.ConcurrentVolumetricFlowPressurePairCollectionObjectDescriptionFromPropertiesCreator.get_PropertyDescriptionObjectType";
            var __sb = new System.Text.StringBuilder();

            this._logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Whatever type the inner creator reports is returned unchanged, including null.
                var __result = this.__item0.PropertyDescriptionObjectType;
                __sw.Stop();
                this._logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                this._logger.Warning(@"{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }


    /// <summary>
    /// This is the inner creator that every member forwards to; it is never null after
    /// construction.
    /// </summary>
    private readonly IConcurrentObjectDescriptionFromPropertiesCreator __item0;
    private readonly ILogger _logger;
}
