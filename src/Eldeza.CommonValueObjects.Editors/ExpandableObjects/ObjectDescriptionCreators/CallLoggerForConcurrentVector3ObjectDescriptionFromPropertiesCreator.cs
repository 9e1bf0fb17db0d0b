/*
 * Logging decorator over an IConcurrentObjectDescriptionFromPropertiesCreator. Create and the
 * PropertyDescriptionObjectType getter each log their inputs at Debug, start a stopwatch, delegate
 * to the wrapped creator, and log the returned value with the elapsed milliseconds. An exception
 * from the wrapped creator is logged at Warning and rethrown unchanged, so callers see the same
 * results and failures as they would without the wrapper.
 */
namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;

using Eldeza.PropertyPage.Interfaces;
using System.Collections.Generic;
using System;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;



[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentVector3ObjectDescriptionFromPropertiesCreator
    : IConcurrentObjectDescriptionFromPropertiesCreator
{

    internal CallLoggerForConcurrentVector3ObjectDescriptionFromPropertiesCreator(IConcurrentObjectDescriptionFromPropertiesCreator __value, ILogger logger)
    {
        // The null checks throw before anything is assigned; after that, both fields stay fixed
        // for the object's lifetime.
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        this._logger = logger;
        this.__item0 = __value;
    }


    public ObjectDescription Create(IPropertyDescription propertyDescription,
            PropertyDescriptionObjectBase propertyDescriptionObject,
            IReadOnlyDictionary<String, Int32> categoryOrder)
    {
        // This is fixed text naming the Vector3 creator's Create. It is not derived from the
        // wrapped instance's runtime type, so it stays the same whatever creator is passed in.
        const String __methodName = @"Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators.ConcurrentVector3ObjectDescriptionFromPropertiesCreator.Create";
        var __sb = new System.Text.StringBuilder();
        __sb.Append($@"Eldeza.PropertyPage.Interfaces.IPropertyDescription propertyDescription = {propertyDescription} ");
        __sb.Append($@"Eldeza.CommonValueObjects.Editors.ExpandableObjects.PropertyDescriptionObjectBase propertyDescriptionObject = {propertyDescriptionObject} ");
        __sb.Append($@"System.Collections.Generic.IReadOnlyDictionary<string, int> categoryOrder = {categoryOrder} ");

        // This entry is written before timing starts, so the time spent logging it is excluded
        // from the measurement.
        this._logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __sb.ToString());
        var __sw = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The arguments pass through exactly as received; no null or range checks happen here.
            var __result = this.__item0.Create((propertyDescription), (propertyDescriptionObject), (categoryOrder));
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


    public Type PropertyDescriptionObjectType
    {
        get
        {
            const String __methodName = @"Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators.ConcurrentVector3ObjectDescriptionFromPropertiesCreator.get_PropertyDescriptionObjectType";
            // The builder stays empty because the getter takes no arguments, so the logged
            // Arguments value is an empty string.
            var __sb = new System.Text.StringBuilder();

            this._logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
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


    private readonly IConcurrentObjectDescriptionFromPropertiesCreator __item0;
    private readonly ILogger _logger;
}
