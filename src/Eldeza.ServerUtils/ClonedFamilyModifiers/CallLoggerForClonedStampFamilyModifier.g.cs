#nullable enable
namespace Eldeza.ServerUtils.ClonedFamilyModifiers;

[global::System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForClonedStampFamilyModifier:
global::Eldeza.ServerUtils.ClonedFamilyModifiers.IClonedFamilyModifier,
global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyAccessor
{
private readonly global::Eldeza.ServerUtils.ClonedFamilyModifiers.IClonedFamilyModifier __item0;
private readonly global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyAccessor __item1;
private readonly global::Prisarix.Common.Logging.ILogger _logger;

internal CallLoggerForClonedStampFamilyModifier
(
object __value,
global::Prisarix.Common.Logging.ILogger logger
)
{
global::Guard.ThrowIf.Argument.IsNull(__value);
global::Guard.ThrowIf.Argument.IsNull(logger);
_logger = logger;
__item0 = (global::Eldeza.ServerUtils.ClonedFamilyModifiers.IClonedFamilyModifier) __value;
__item1 = (global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyAccessor) __value;
}

public void ModifyClonedFamily
(
global::Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily clonedFamily,
global::Eldeza.ModelsRepository.Products.IProduct destinationProduct
)
{
const string methodName = "Eldeza.ServerUtils.ClonedFamilyModifiers.ClonedStampFamilyModifier.ModifyClonedFamily";
var builder = new global::System.Text.StringBuilder();
builder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily clonedFamily = {clonedFamily} ");
builder.Append($"Eldeza.ModelsRepository.Products.IProduct destinationProduct = {destinationProduct} ");
_logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
try
{
__item0.ModifyClonedFamily
(
clonedFamily,
destinationProduct
);
stopwatch.Stop();
_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
}
catch (global::System.Exception exception)
{
_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
throw;
}
}
public global::System.Type BaseSupportingFamilyType
{
get
{
const string methodName = "Eldeza.ServerUtils.ClonedFamilyModifiers.ClonedStampFamilyModifier.get_BaseSupportingFamilyType";
var builder = new global::System.Text.StringBuilder();
_logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
try
{
var ReturnValue = __item1.BaseSupportingFamilyType;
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
