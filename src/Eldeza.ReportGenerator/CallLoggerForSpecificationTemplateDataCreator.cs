/*
 * Adds Debug and Warning logging around a template data creator and passes the result of its
 * Create through untouched.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ReportGenerator;

[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForSpecificationTemplateDataCreator : ISpecificationTemplateDataCreator
{
    private readonly ISpecificationTemplateDataCreator __item0;
    private readonly ILogger _logger;
    /// <summary>
    /// The class is public but its constructor is internal, so only code with internal access can
    /// construct it.
    /// </summary>
    internal CallLoggerForSpecificationTemplateDataCreator(ISpecificationTemplateDataCreator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    public TemplateData Create()
    {
        string MethodName = "Eldeza.ReportGenerator.SpecificationTemplateDataCreator.Create";
        StringBuilder stringBuilder = new();
        // Create takes no arguments, so the builder stays empty and the Arguments slot is logged
        // as an empty string.
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            TemplateData templateData = __item0.Create();
            stopwatch.Stop();
            // The same TemplateData instance that is logged here is the one returned to the
            // caller.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, templateData, stopwatch.ElapsedMilliseconds);
            return templateData;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }
}
