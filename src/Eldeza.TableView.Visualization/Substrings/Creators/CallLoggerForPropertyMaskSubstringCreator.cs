/*
 * Logs calls to a property mask substring creator keyed by a family field id in a hierarchy,
 * without changing what the creator does. Create takes the field id and counter names, while
 * CreateWithError takes the field id alone. Each method follows the same sequence: log the
 * arguments, start a timer, call the wrapped creator, then log the result and elapsed time. On
 * failure it logs a warning and rethrows. The class keeps no state between calls beyond the
 * wrapped creator and the logger.
 */
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.Core.Container.Attributes;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.Visualization.Substrings.Creators;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForPropertyMaskSubstringCreator : Eldeza.TableView.Visualization.Substrings.Creators.IMaskSubstringCreator<Eldeza.ModelsRepository.DataProvider.FamilyFieldIdInHierarchy, Eldeza.TableView.Visualization.Substrings.PropertyMaskSubstring>
{
    /// <summary>
    /// The property creator that actually builds each substring.
    /// </summary>
    private readonly Eldeza.TableView.Visualization.Substrings.Creators.IMaskSubstringCreator<Eldeza.ModelsRepository.DataProvider.FamilyFieldIdInHierarchy, Eldeza.TableView.Visualization.Substrings.PropertyMaskSubstring> __item0;

    private readonly ILogger _logger;

    internal CallLoggerForPropertyMaskSubstringCreator(
        Eldeza.TableView.Visualization.Substrings.Creators.IMaskSubstringCreator<Eldeza.ModelsRepository.DataProvider.FamilyFieldIdInHierarchy, Eldeza.TableView.Visualization.Substrings.PropertyMaskSubstring> __value,
        ILogger logger)
    {
        // Null arguments throw here, before either field is assigned.
        ThrowIf.Argument.IsNull(__value, (string?) "__value");
        ThrowIf.Argument.IsNull(logger, (string?) "logger");
        _logger = logger;
        __item0 = __value;
    }

    public Eldeza.TableView.Visualization.Substrings.PropertyMaskSubstring Create(
        Eldeza.ModelsRepository.DataProvider.FamilyFieldIdInHierarchy arg,
        Eldeza.TableView.Visualization.CountersNames counterNames)
    {
        // The log shows the wrapped creator's method name, not this class, so entries read as if
        // the creator had been called directly.
        const string methodName = "Eldeza.TableView.Visualization.Substrings.Creators.PropertyMaskSubstringCreator.Create";
        var parameters = new StringBuilder();
        parameters.Append($"Eldeza.ModelsRepository.DataProvider.FamilyFieldIdInHierarchy arg = {arg} ");
        // Each appended segment ends with a space. Two arguments therefore give "…arg = A
        // …counterNames = B ", with a trailing space at the end.
        parameters.Append($"Eldeza.TableView.Visualization.CountersNames counterNames = {counterNames} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
        var stopWatch = Stopwatch.StartNew();
        
        try
        {
            // Any exception from the wrapped creator jumps straight to the catch block, skipping
            // Stop and the result log.
            var result = __item0.Create(arg, counterNames);
            stopWatch.Stop();

            // ElapsedMilliseconds truncates, so calls under one millisecond are logged as 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
            return result;
        }
        catch (System.Exception exception)
        {
            // The exception object itself goes to the logger, so its type, message and stack are
            // available in the warning entry.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // The bare throw preserves the original stack trace.
            throw;
        }
    }

    public Eldeza.TableView.Visualization.Substrings.PropertyMaskSubstring CreateWithError(
        Eldeza.ModelsRepository.DataProvider.FamilyFieldIdInHierarchy arg)
    {
        const string methodName = "Eldeza.TableView.Visualization.Substrings.Creators.PropertyMaskSubstringCreator.CreateWithError";
        var parameters = new StringBuilder();
        // CreateWithError logs just the field id, since it has no counter-names parameter.
        parameters.Append($"Eldeza.ModelsRepository.DataProvider.FamilyFieldIdInHierarchy arg = {arg} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
        var stopWatch = Stopwatch.StartNew();
        
        try
        {
            var result = __item0.CreateWithError(arg);
            stopWatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
            return result;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
