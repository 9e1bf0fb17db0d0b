/*
 * Wraps another IConcurrentFamilyByViewTemplateCreator and passes each Create call through
 * unchanged. Before the call it logs the arguments at debug level. On success it logs the result
 * and elapsed milliseconds. On failure it logs a warning with the exception. The wrapped creator
 * and the logger are set once in the internal constructor.
 */
using System;
using System.Diagnostics;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using System.Text;
using Prisarix.Common.Logging;
using Eldeza.ModelsRepository.Connection;

// ReSharper disable once CheckNamespace
namespace Eldeza.ModelsRepository.FamiliesByTemplate;

[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentFamilyByViewTemplateCreator : IConcurrentFamilyByViewTemplateCreator
{
    private readonly IConcurrentFamilyByViewTemplateCreator _value;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentFamilyByViewTemplateCreator(IConcurrentFamilyByViewTemplateCreator value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        _value = value;
    }

    public FamilyByViewTemplateCreationResult Create(IRepositoryAccess access, FamilyByTemplateCreationContext context)
    {
        const string methodName = "Eldeza.ModelsRepository.FamiliesByTemplate.ConcurrentFamilyByViewTemplateCreator.Create";
        // Arguments are rendered through interpolation, so each one's ToString is used, and a null
        // argument gives an empty segment rather than an exception.
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryAccess access = {access} ");
        arguments.Append($"Eldeza.ModelsRepository.FamiliesByTemplate.FamilyByTemplateCreationContext context = {context} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // Timing starts after the entry log is written, so it measures only the wrapped call.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _value.Create(access, context);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // The bare throw rethrows the original exception with its stack trace, so callers see
            // the same failure they would see without this wrapper.
            throw;
        }
    }
}
