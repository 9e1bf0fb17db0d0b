/*
 * Wraps another variable family factory to log each CreateVariableFamily call. It logs the
 * argument at debug level on entry, the result and elapsed milliseconds on success, and any
 * exception as a warning before rethrowing it unchanged. The logged method name is that of the
 * wrapped VariableFamilyFactory, not this proxy's.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.CommonValueObjects;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Families;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.ParametricGraphics;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForVariableFamilyFactory : IVariableFamilyFactory
{
    private readonly IVariableFamilyFactory _factory;
    private readonly ILogger _logger;

    internal CallLoggerForVariableFamilyFactory(IVariableFamilyFactory __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        _factory = __value;
    }

    public ICustomFamilyDescription CreateVariableFamily(ParametricGraphicVariable variable)
    {
        const string methodName = "Eldeza.ServerUtils.ParametricGraphics.VariableFamilyFactory.CreateVariableFamily";
        var arguments = new StringBuilder();
        // The variable is formatted through its ToString, so the log shows whatever text that
        // produces.
        arguments.Append($"Eldeza.CommonValueObjects.ParametricGraphicVariable variable = {variable} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _factory.CreateVariableFamily(variable);
            stopwatch.Stop();
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace; the elapsed time is not logged on
            // failure.
            throw;
        }
    }
}
