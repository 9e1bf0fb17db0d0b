/*
 * Wraps another IConcurrentObjectDescriptionFromPropertiesCreator and passes Create and
 * PropertyDescriptionObjectType through to it unchanged, logging around each call. Every forwarded
 * call first logs its arguments at Debug. It then times the inner call with a stopwatch and logs
 * the result and elapsed milliseconds at Debug. If the inner call throws, it logs the exception at
 * Warning and rethrows it instead. The only state is the two readonly references set once in the
 * constructor, so the wrapper adds nothing that concurrent calls could share or change.
 */
namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;

using Eldeza.PropertyPage.Interfaces;
using System.Collections.Generic;
using System;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;



/// <summary>
/// When stepping into these members, the debugger skips them and lands in the wrapped creator.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentTransformableObjectDescriptionFromPropertiesCreator
    : IConcurrentObjectDescriptionFromPropertiesCreator
{

    /// <summary>
    /// Both guards run before any field is set, so a constructed instance never holds a null inner
    /// creator or logger.
    /// </summary>
    internal CallLoggerForConcurrentTransformableObjectDescriptionFromPropertiesCreator(IConcurrentObjectDescriptionFromPropertiesCreator __value, ILogger logger)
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
        const String __methodName = @"Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators.ConcurrentTransformableObjectDescriptionFromPropertiesCreator.Create";
        // The argument text is built before logging, whatever the log level is. Each value is
        // interpolated through its ToString, and a null argument becomes empty text.
        var __sb = new System.Text.StringBuilder();
        __sb.Append($@"Eldeza.PropertyPage.Interfaces.IPropertyDescription propertyDescription = {propertyDescription} ");
        __sb.Append($@"Eldeza.CommonValueObjects.Editors.ExpandableObjects.PropertyDescriptionObjectBase propertyDescriptionObject = {propertyDescriptionObject} ");
        __sb.Append($@"System.Collections.Generic.IReadOnlyDictionary<string, int> categoryOrder = {categoryOrder} ");

        this._logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __sb.ToString());
        // The stopwatch starts after the call entry is logged, so the measured time covers only
        // the inner call.
        var __sw = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = this.__item0.Create((propertyDescription), (propertyDescriptionObject), (categoryOrder));
            __sw.Stop();
            // ElapsedMilliseconds is truncated to whole milliseconds, so a call taking 0.4 ms is
            // logged as 0.
            this._logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception)
        {
            this._logger.Warning(@"{MethodName} throws {@Exception}", __methodName, __exception);
            // A bare throw keeps the original stack trace; on this path the elapsed time is never
            // logged.
            throw;
        }
    }


    public Type PropertyDescriptionObjectType
    {
        get
        {
            const String __methodName = @"Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators.ConcurrentTransformableObjectDescriptionFromPropertiesCreator.get_PropertyDescriptionObjectType";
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
