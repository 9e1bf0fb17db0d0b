/*
 * Wraps another family additional properties builder and forwards each call to it, logging the
 * call, its result with elapsed time, or any exception. The method and the FacadeId getter follow
 * the same pattern: build an argument text, log it at debug level, time the inner call, log the
 * result at debug level, and on failure log a warning and rethrow.
 */
#nullable enable
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForProductNameFamilyAdditionalPropertiesBuilder : IFamilyAdditionalPropertiesBuilder
{
    private readonly ILogger _logger;
    private readonly IFamilyAdditionalPropertiesBuilder __item0;
    internal CallLoggerForProductNameFamilyAdditionalPropertiesBuilder(IFamilyAdditionalPropertiesBuilder __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        __item0 = __value;
    }
    public IReadOnlyList<IPropertyDescriptionData> BuildAdditionalProperties(IReadOnlyList<FamilyId> familyIds, IRepositoryReadConnection readConnection)
    {
        // The logged name is a fixed string naming the wrapped builder's method, not this class.
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.ProductNameFamilyAdditionalPropertiesBuilder.BuildAdditionalProperties";
        var __arguments = new StringBuilder();
        // Arguments are written through string interpolation, so each value appears as its
        // ToString text.
        __arguments.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.DataProvider.FamilyId> familyIds = {familyIds} ");
        __arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadConnection readConnection = {readConnection} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            IReadOnlyList<IPropertyDescriptionData> __return = __item0.BuildAdditionalProperties(familyIds, readConnection);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __return, stopwatch.ElapsedMilliseconds);
            return __return;
        }
        catch (System.Exception ex)
        {
            // The bare throw rethrows the same exception with its stack trace, so callers see the
            // inner builder's failure as if no wrapper were present.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }
    public FamilyFacadeId FacadeId
    {
        get
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.ProductNameFamilyAdditionalPropertiesBuilder.get_FacadeId";
            // The getter has no arguments, so the logged argument text is empty.
            var __arguments = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                FamilyFacadeId __return = __item0.FacadeId;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __return, stopwatch.ElapsedMilliseconds);
                // The value is logged before it is returned, so each read of FacadeId writes two
                // debug entries.
                return __return;
            }
            catch (System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
    }
}
