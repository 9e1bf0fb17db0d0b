#nullable enable
namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources;

[global::System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentAdditionalCloneDataForStampProvider:
global::Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources.IConcurrentAdditionalCloneDataForPredefinedFamilyProvider
{
private readonly global::Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources.IConcurrentAdditionalCloneDataForPredefinedFamilyProvider __item0;
private readonly global::Prisarix.Common.Logging.ILogger _logger;

internal CallLoggerForConcurrentAdditionalCloneDataForStampProvider
(
global::Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources.IConcurrentAdditionalCloneDataForPredefinedFamilyProvider __value,
global::Prisarix.Common.Logging.ILogger logger
)
{
global::Guard.ThrowIf.Argument.IsNull(__value);
global::Guard.ThrowIf.Argument.IsNull(logger);
_logger = logger;
__item0 = __value;
}

public global::Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources.AdditionalCloneData Provide
(
global::Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily family,
global::Prisarix.Common.ValueObjects.Common.TransformationMatrix transformBy,
global::Eldeza.ServerUtils.CloningPreprocessing.ViewsCloningContext viewsCloningContext,
global::Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection
)
{
const string methodName = "Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources.ConcurrentAdditionalCloneDataForStampProvider.Provide";
var builder = new global::System.Text.StringBuilder();
builder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily family = {family} ");
builder.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix? transformBy = {transformBy} ");
builder.Append($"Eldeza.ServerUtils.CloningPreprocessing.ViewsCloningContext viewsCloningContext = {viewsCloningContext} ");
builder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection = {connection} ");
_logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
try
{
var ReturnValue = __item0.Provide
(
family,
transformBy,
viewsCloningContext,
connection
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
public global::System.Type FamilyBaseType
{
get
{
const string methodName = "Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources.ConcurrentAdditionalCloneDataForStampProvider.get_FamilyBaseType";
var builder = new global::System.Text.StringBuilder();
_logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
try
{
var ReturnValue = __item0.FamilyBaseType;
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
}
#nullable restore
