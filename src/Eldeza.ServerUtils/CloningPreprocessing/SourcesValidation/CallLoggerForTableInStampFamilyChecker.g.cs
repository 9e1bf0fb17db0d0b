#nullable enable
namespace Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation;

[global::System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForTableInStampFamilyChecker:
global::Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation.IClonedPredefinedFamilyValidator
{
private readonly global::Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation.IClonedPredefinedFamilyValidator __item0;
private readonly global::Prisarix.Common.Logging.ILogger _logger;

internal CallLoggerForTableInStampFamilyChecker
(
global::Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation.IClonedPredefinedFamilyValidator __value,
global::Prisarix.Common.Logging.ILogger logger
)
{
global::Guard.ThrowIf.Argument.IsNull(__value);
global::Guard.ThrowIf.Argument.IsNull(logger);
_logger = logger;
__item0 = __value;
}

public bool CanCloneFamily
(
global::Eldeza.ModelsRepository.Products.IReadOnlyProduct destinationProduct,
global::Eldeza.ServerUtils.CloningPreprocessing.ViewsCloningContext viewCloningContext,
global::Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily newFamily,
global::Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection,
global::Eldeza.ServerUtils.CloningPreprocessing.ICloneCandidates cloneCandidates,
out
string? errorDescription
)
{
const string methodName = "Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation.TableInStampFamilyChecker.CanCloneFamily";
var builder = new global::System.Text.StringBuilder();
builder.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct destinationProduct = {destinationProduct} ");
builder.Append($"Eldeza.ServerUtils.CloningPreprocessing.ViewsCloningContext viewCloningContext = {viewCloningContext} ");
builder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily newFamily = {newFamily} ");
builder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection = {connection} ");
builder.Append($"Eldeza.ServerUtils.CloningPreprocessing.ICloneCandidates cloneCandidates = {cloneCandidates} ");
_logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
try
{
var ReturnValue = __item0.CanCloneFamily
(
destinationProduct,
viewCloningContext,
newFamily,
connection,
cloneCandidates,
out errorDescription
);
stopwatch.Stop();
_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, ReturnValue, stopwatch.ElapsedMilliseconds);
return ReturnValue;
}
catch (global::System.Exception exception)
{
_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
throw;
}
}
}
#nullable restore
