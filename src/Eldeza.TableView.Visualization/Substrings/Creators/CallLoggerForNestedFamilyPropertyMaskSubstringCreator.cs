/*
 * Decorates a nested-property mask substring creator with call logging. The input is a nested
 * family field id, together with counter names for the Create path. Create and CreateWithError
 * each record their arguments at debug level, time the call to the wrapped creator, and record the
 * result and duration. When the inner call throws, a warning with the exception is written first
 * and the same exception then propagates. Nothing is cached or shared between calls apart from the
 * two injected dependencies.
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
internal sealed class CallLoggerForNestedFamilyPropertyMaskSubstringCreator : Eldeza.TableView.Visualization.Substrings.Creators.IMaskSubstringCreator<Eldeza.ModelsRepository.DataProvider.NestedFamilyFieldIdInHierarchy, Eldeza.TableView.Visualization.Substrings.NestedPropertyMaskSubstring>
{
    /// <summary>
    /// The nested-property creator that builds the actual substrings.
    /// </summary>
    private readonly Eldeza.TableView.Visualization.Substrings.Creators.IMaskSubstringCreator<Eldeza.ModelsRepository.DataProvider.NestedFamilyFieldIdInHierarchy, Eldeza.TableView.Visualization.Substrings.NestedPropertyMaskSubstring> __item0;

    private readonly ILogger _logger;

    internal CallLoggerForNestedFamilyPropertyMaskSubstringCreator(
        Eldeza.TableView.Visualization.Substrings.Creators.IMaskSubstringCreator<Eldeza.ModelsRepository.DataProvider.NestedFamilyFieldIdInHierarchy, Eldeza.TableView.Visualization.Substrings.NestedPropertyMaskSubstring> __value,
        ILogger logger)
    {
        // Both guards run before assignment, so a half-built wrapper cannot exist.
        ThrowIf.Argument.IsNull(__value, (string?) "__value");
        ThrowIf.Argument.IsNull(logger, (string?) "logger");
        _logger = logger;
        __item0 = __value;
    }

    public Eldeza.TableView.Visualization.Substrings.NestedPropertyMaskSubstring Create(
        Eldeza.ModelsRepository.DataProvider.NestedFamilyFieldIdInHierarchy arg,
        Eldeza.TableView.Visualization.CountersNames counterNames)
    {
        // The fixed name names the wrapped creator's method, which lets log searches by that name
        // also find calls made through this wrapper.
        const string methodName = "Eldeza.TableView.Visualization.Substrings.Creators.NestedFamilyPropertyMaskSubstringCreator.Create";
        var parameters = new StringBuilder();
        // The field id and the counter names are appended in parameter order into one text. For
        // example, with two values it looks like "…arg = X …counterNames = Y ".
        parameters.Append($"Eldeza.ModelsRepository.DataProvider.NestedFamilyFieldIdInHierarchy arg = {arg} ");
        parameters.Append($"Eldeza.TableView.Visualization.CountersNames counterNames = {counterNames} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, parameters.ToString());
        // A new stopwatch is started for each call, so concurrent calls do not share timing state.
        var stopWatch = Stopwatch.StartNew();
        
        try
        {
            var result = __item0.Create(arg, counterNames);
            stopWatch.Stop();

            // The duration is truncated to whole milliseconds, so 2.9 ms is reported as 2.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
            return result;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // Rethrowing with a bare throw leaves the caller's view of the exception the same as
            // without the wrapper.
            throw;
        }
    }

    public Eldeza.TableView.Visualization.Substrings.NestedPropertyMaskSubstring CreateWithError(
        Eldeza.ModelsRepository.DataProvider.NestedFamilyFieldIdInHierarchy arg)
    {
        const string methodName = "Eldeza.TableView.Visualization.Substrings.Creators.NestedFamilyPropertyMaskSubstringCreator.CreateWithError";
        var parameters = new StringBuilder();
        // CreateWithError has no counter-names parameter, so only the field id appears in its
        // entry log.
        parameters.Append($"Eldeza.ModelsRepository.DataProvider.NestedFamilyFieldIdInHierarchy arg = {arg} ");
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
