/*
 * Wraps the provider that picks an object-description creator and logs each Provide call. The
 * argument is logged at Debug level on entry. The returned creator is logged with the call's
 * duration. An exception is logged as a Warning and rethrown unchanged.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;

[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentObjectDescriptionFromPropertiesCreatorProvider : IConcurrentObjectDescriptionFromPropertiesCreatorProvider
{
    private readonly IConcurrentObjectDescriptionFromPropertiesCreatorProvider _decorated;
    private readonly ILogger _logger;

    /// <summary>
    /// A null inner provider or logger is rejected by the guards here.
    /// </summary>
    internal CallLoggerForConcurrentObjectDescriptionFromPropertiesCreatorProvider(IConcurrentObjectDescriptionFromPropertiesCreatorProvider decorated, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(decorated, "decorated");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        _decorated = decorated;
    }

    public IConcurrentObjectDescriptionFromPropertiesCreator Provide(PropertyDescriptionObjectBase propertyDescriptionObjectType)
    {
        // The entries are labelled with the Provide method of
        // ConcurrentObjectDescriptionFromPropertiesCreatorProvider, not this class.
        const string methodName = "Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators.ConcurrentObjectDescriptionFromPropertiesCreatorProvider.Provide";
        var arguments = new StringBuilder();
        // The argument is formatted eagerly through its ToString, and null shows as empty text.
        arguments.Append($"Eldeza.CommonValueObjects.Editors.ExpandableObjects.PropertyDescriptionObjectBase propertyDescriptionObjectType = {propertyDescriptionObjectType} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // The stopwatch measures only the inner Provide call, in truncated milliseconds.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _decorated.Provide(propertyDescriptionObjectType);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // Failures skip the timing entry. The bare throw preserves the stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
