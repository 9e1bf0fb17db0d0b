/*
 * Decorates a family description builder, logging each Build call's arguments, the returned
 * description and the elapsed milliseconds at debug level, and logging then rethrowing any
 * exception as a warning. The wrapped builder and logger are checked for null once, in the
 * constructor, and reused for every call.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.PropertyPage;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForFamilyDescriptionBuilder : IFamilyDescriptionBuilder
{
    private readonly IFamilyDescriptionBuilder _builder;
    private readonly ILogger _logger;

    internal CallLoggerForFamilyDescriptionBuilder(IFamilyDescriptionBuilder builder, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(builder);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _builder = builder;
    }

    /// <summary>
    /// Both arguments go straight to the inner builder without checks; a null
    /// objectsDescriptionData interpolates as an empty value in the entry log, and a null result is
    /// logged and returned as is.
    /// </summary>
    public ObjectDescription? Build(SelectedObjectsDescriptionData? objectsDescriptionData, IReadOnlySet<SelectionSetTuple> currentSelectionSetTuples)
    {
        const string methodName = "Eldeza.ModelsRepository.PropertyPage.FamilyDescriptionBuilder.Build";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData? objectsDescriptionData = {objectsDescriptionData} ");
        arguments.Append($"System.Collections.Generic.IReadOnlySet<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectionSetTuple> currentSelectionSetTuples = {currentSelectionSetTuples} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            ObjectDescription? objectDescription = _builder.Build(objectsDescriptionData, currentSelectionSetTuples);

            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, objectDescription, stopwatch.ElapsedMilliseconds);

            return objectDescription;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
