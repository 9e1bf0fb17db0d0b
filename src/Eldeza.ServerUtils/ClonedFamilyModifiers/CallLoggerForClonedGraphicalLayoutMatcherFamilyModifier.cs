/*
 * Wraps one object that implements both IClonedFamilyModifier and IFamilyAccessor, and logs every
 * call to it. Each call is logged at Debug level with its arguments and elapsed milliseconds. An
 * exception thrown by the wrapped object is logged at Warning level and rethrown. The constructor
 * casts the single decorated object to both interfaces and keeps two references, so
 * ModifyClonedFamily and BaseSupportingFamilyType forward to the same instance. Logged method
 * names are fixed strings that name ClonedGraphicalLayoutMatcherFamilyModifier, whatever the
 * runtime type of the wrapped object.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.FamilyTransformationAccessors;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ServerUtils.ClonedFamilyModifiers;

/// <summary>
/// DebuggerStepThrough makes the debugger step over this wrapper and into the forwarded calls.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
sealed class CallLoggerForClonedGraphicalLayoutMatcherFamilyModifier : IClonedFamilyModifier, IFamilyAccessor
{
	private readonly IClonedFamilyModifier _modifier;
	private readonly IFamilyAccessor _familyAccessor;
	private readonly ILogger _logger;

	internal CallLoggerForClonedGraphicalLayoutMatcherFamilyModifier(object decorated, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(decorated, nameof(decorated));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		_logger = logger;
		// If the decorated object lacks either interface, these casts throw InvalidCastException
		// at construction rather than at call time.
		_modifier = (IClonedFamilyModifier)decorated;
		_familyAccessor = (IFamilyAccessor)decorated;
	}

	public void ModifyClonedFamily(IPredefinedFamily clonedFamily, IProduct destinationProduct)
	{
		var methodName = "Eldeza.ServerUtils.ClonedFamilyModifiers.ClonedGraphicalLayoutMatcherFamilyModifier.ModifyClonedFamily";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily clonedFamily = {clonedFamily} ");
		arguments.Append($"Eldeza.ModelsRepository.Products.IProduct destinationProduct = {destinationProduct} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		// The stopwatch starts after the entry log, so the measured time covers only the forwarded
		// call.
		var stopwatch = Stopwatch.StartNew();
		try
		{
			_modifier.ModifyClonedFamily(clonedFamily, destinationProduct);
			// Stopped before logging, so the return log's own cost is excluded from ElapsedTime.
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			// A bare throw rethrows the original exception with its stack trace intact.
			throw;
		}
	}

	public Type BaseSupportingFamilyType
	{
		get
		{
			var methodName = "Eldeza.ServerUtils.ClonedFamilyModifiers.ClonedGraphicalLayoutMatcherFamilyModifier.get_BaseSupportingFamilyType";
			var arguments = new StringBuilder();
			// No arguments are appended for a getter, so Arguments is logged as an empty string.
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				Type result = _familyAccessor.BaseSupportingFamilyType;
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}
}
