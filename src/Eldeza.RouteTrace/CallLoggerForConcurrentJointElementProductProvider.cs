/*
 * Wraps an IConcurrentJointElementProductProvider so that every call is logged and timed, while
 * the result or exception from the wrapped provider passes through unchanged. Each method writes
 * its arguments at Debug level and calls the same method on the stored target. It then logs the
 * return value with the elapsed milliseconds, or logs the exception at Warning level and rethrows
 * it. The target and logger are set at construction and shared by all three methods, and no other
 * state is kept, so the calls do not depend on each other's order.
 */
using Prisarix.Common.Logging;
using Eldeza.Interceptors;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.RouteTrace;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these pass-through methods and into the wrapped
/// provider's code.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentJointElementProductProvider : IConcurrentJointElementProductProvider
{
	/// <summary>
	/// The wrapped provider; every public method forwards to it with the same arguments.
	/// </summary>
	private readonly IConcurrentJointElementProductProvider _item0;
	private readonly ILogger _logger;

	/// <summary>
	/// Guard checks both references before either field is set.
	/// </summary>
	internal CallLoggerForConcurrentJointElementProductProvider(IConcurrentJointElementProductProvider value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(value);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		_item0 = value;
	}

	public ConstantList<Eldeza.Geometry.Axes.AxialJointElement> GetCatalogAxialVariations(IRepositoryReadAccess readAccess, ConnectionForJointElement connectionForJointElement, TraceGeometry traceGeometry, TraceAxisKind traceAxisKind, Prisarix.Common.ValueObjects.Common.Angle angle, JointElementProductsWhitelist jointElementProductsWhitelist)
	{
		// The logged name lacks the CallLoggerFor prefix, so log lines carry the wrapped
		// provider's name rather than this class's name.
		const string memberName = "Eldeza.RouteTrace.ConcurrentJointElementProductProvider.GetCatalogAxialVariations";
		var args = new System.Text.StringBuilder();
		// String concatenation turns a null argument into an empty string, so a null shows as
		// nothing after the equals sign.
		args.Append("Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = " + readAccess + " ");
		args.Append("Eldeza.ModelsRepository.BasicData.ConnectionForJointElement connectionForJointElement = " + connectionForJointElement + " ");
		args.Append("Eldeza.ModelsRepository.BasicData.TraceGeometry traceGeometry = " + traceGeometry + " ");
		args.Append("Eldeza.ModelsRepository.BasicData.TraceAxisKind traceAxisKind = " + traceAxisKind + " ");
		args.Append("Prisarix.Common.ValueObjects.Common.Angle angle = " + angle + " ");
		args.Append("Eldeza.ModelsRepository.BasicData.JointElementProductsWhitelist jointElementProductsWhitelist = " + jointElementProductsWhitelist + " ");
		_logger.Debug("{MethodName} is called {Arguments}", memberName, args.ToString());
		// The timer starts after the argument log, so the reported time covers only the forwarded
		// call.
		var callTimer = Stopwatch.StartNew();
		try
		{
			var result = _item0.GetCatalogAxialVariations(readAccess, connectionForJointElement, traceGeometry, traceAxisKind, angle, jointElementProductsWhitelist);
			// Stopped before the return is logged, so formatting the result is not counted; on an
			// exception the timer is never stopped or reported.
			callTimer.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", memberName, result, callTimer.ElapsedMilliseconds);
			return result;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", memberName, ex);
			// A bare throw rethrows the same exception with its original stack trace, so callers
			// see the wrapped provider's failure unchanged.
			throw;
		}
	}

	public ConstantDictionary<Eldeza.Geometry.Axes.JointElementProduct, IReadOnlyList<Eldeza.Geometry.Axes.JointElement>> GetJointElements(IRepositoryReadAccess readAccess)
	{
		// Both GetJointElements overloads log under this same name, and only the argument list
		// tells them apart.
		const string memberName = "Eldeza.RouteTrace.ConcurrentJointElementProductProvider.GetJointElements";
		var args = new System.Text.StringBuilder();
		args.Append("Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = " + readAccess + " ");
		_logger.Debug("{MethodName} is called {Arguments}", memberName, args.ToString());
		var callTimer = Stopwatch.StartNew();
		try
		{
			var result = _item0.GetJointElements(readAccess);
			callTimer.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", memberName, result, callTimer.ElapsedMilliseconds);
			return result;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", memberName, ex);
			throw;
		}
	}

	public IEnumerable<Eldeza.Geometry.Axes.JointElement> GetJointElements(IRepositoryReadAccess readAccess, IReadOnlyProductInstance productInstance)
	{
		const string memberName = "Eldeza.RouteTrace.ConcurrentJointElementProductProvider.GetJointElements";
		var args = new System.Text.StringBuilder();
		args.Append("Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = " + readAccess + " ");
		args.Append("Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance = " + productInstance + " ");
		_logger.Debug("{MethodName} is called {Arguments}", memberName, args.ToString());
		var callTimer = Stopwatch.StartNew();
		try
		{
			var result = _item0.GetJointElements(readAccess, productInstance);
			callTimer.Stop();
			// If the sequence is evaluated lazily, the logged value is the sequence object itself.
			// Any work or exception during enumeration then happens after this method returns,
			// outside both the timing and the catch.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", memberName, result, callTimer.ElapsedMilliseconds);
			return result;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", memberName, ex);
			throw;
		}
	}
}
