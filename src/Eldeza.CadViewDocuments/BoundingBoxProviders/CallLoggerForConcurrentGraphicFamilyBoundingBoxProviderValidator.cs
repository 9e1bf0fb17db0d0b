/*
 * Checks that the wrapped object and the logger are non-null and keeps the logger. It implements
 * no interface and has no methods, so there are no calls to log.
 */
namespace Eldeza.CadViewDocuments.BoundingBoxProviders;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentGraphicFamilyBoundingBoxProviderValidator
{
    private readonly Prisarix.Common.Logging.ILogger _logger;


    internal CallLoggerForConcurrentGraphicFamilyBoundingBoxProviderValidator(object __value, 
         Prisarix.Common.Logging.ILogger logger
)
    {
        Guard.ThrowIf.Argument.IsNull(__value , nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger , nameof(logger));
        _logger = logger;
    }
}
