/*
 * Wraps another factory of the same interface and forwards each Create call to it unchanged.
 * Before the call it logs the method name and both arguments at debug level. After the call it
 * logs the returned provider and the elapsed milliseconds. If the wrapped call throws, it logs a
 * warning with the exception and rethrows it, so callers get the same result or exception as from
 * the wrapped factory alone.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentPropertyInstanceByAccessorProviderFactory : IConcurrentPropertyInstanceByAccessorProviderFactory
{
    private readonly IConcurrentPropertyInstanceByAccessorProviderFactory _inner;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentPropertyInstanceByAccessorProviderFactory(
        IConcurrentPropertyInstanceByAccessorProviderFactory inner,
        ILogger logger
    )
    {
        // Both dependencies are checked before they are stored, so Create can use the fields
        // without null checks of its own.
        Guard.ThrowIf.Argument.IsNull(inner, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        _inner = inner;
    }

    public IPropertyInstanceByAccessorProvider<TFacade> Create<TFacade>(
        IPredefinedFamily family,
        ISet<DataFieldId>? editableFields
    ) where TFacade : IPredefinedFamilyFacade
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentPropertyInstanceByAccessorProviderFactory.Create";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily family = {family} ");
        arguments.Append($"System.Collections.Generic.ISet<Eldeza.ModelsRepository.DataProvider.DataFieldId>? editableFields = {editableFields} ");
        // Each argument is formatted through string interpolation into one string, so a null
        // editableFields shows up as empty text rather than failing.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // Timing starts after the entry log is written, so the reported milliseconds cover the
        // inner call and not the argument formatting.
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            IPropertyInstanceByAccessorProvider<TFacade> result = _inner.Create<TFacade>(family, editableFields);
            stopwatch.Stop();
            // The stopwatch is stopped before this log call, so the time spent writing the log is
            // not counted in the reported duration.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw rethrows the same exception object with its original stack trace; no
            // elapsed time is logged on this path.
            throw;
        }
    }
}
