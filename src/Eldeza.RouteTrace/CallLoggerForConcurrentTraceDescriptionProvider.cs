/*
 * Wraps an IConcurrentTraceDescriptionProvider with call logging. Each of its four methods logs
 * its arguments at Debug level, forwards them unchanged to the stored provider, times that call
 * and logs the return value; on failure it logs the exception at Warning level and rethrows it.
 * The two Try methods hand the out value straight through and log only their bool, while the two
 * Get methods log the returned list itself. Nothing is cached, so every call reaches the wrapped
 * provider.
 */
using Prisarix.Common.Logging;
using Eldeza.Interceptors;

using System;
using System.Diagnostics;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.RouteTrace;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentTraceDescriptionProvider : IConcurrentTraceDescriptionProvider
{
	/// <summary>
	/// Target of every forwarded call; it is set at construction and never replaced.
	/// </summary>
	private readonly IConcurrentTraceDescriptionProvider _item0;
	private readonly ILogger _logger;

	/// <summary>
	/// Guard checks both references before either one is stored.
	/// </summary>
	internal CallLoggerForConcurrentTraceDescriptionProvider(IConcurrentTraceDescriptionProvider value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(value);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		_item0 = value;
	}

	public bool TryGetTraceProductDescription(IReadOnlyProduct product, IRepositoryReadAccess readAccess, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out TraceProductDescription result)
	{
		const string memberName = "Eldeza.RouteTrace.ConcurrentTraceDescriptionProvider.TryGetTraceProductDescription";
		var args = new System.Text.StringBuilder();
		// Arguments are logged in declaration order, product before readAccess, which differs from
		// the readAccess-first order of the joint element wrapper.
		args.Append("Eldeza.ModelsRepository.Products.IReadOnlyProduct product = " + product + " ");
		args.Append("Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = " + readAccess + " ");
		_logger.Debug("{MethodName} is called {Arguments}", memberName, args.ToString());
		var callTimer = Stopwatch.StartNew();
		try
		{
			// The out parameter is handed directly to the wrapped method, so whatever that method
			// writes, including null on a false return, is what the caller receives.
			var trace_result = _item0.TryGetTraceProductDescription(product, readAccess, out result);
			callTimer.Stop();
			// The description in result is not part of this log entry; only true or false is
			// recorded.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", memberName, trace_result, callTimer.ElapsedMilliseconds);
			return trace_result;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", memberName, ex);
			throw;
		}
	}

	public bool TryGetTraceInstanceDescription(IReadOnlyProductInstance productInstance, IRepositoryReadAccess readAccess, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out TraceInstanceDescription result)
	{
		const string memberName = "Eldeza.RouteTrace.ConcurrentTraceDescriptionProvider.TryGetTraceInstanceDescription";
		var args = new System.Text.StringBuilder();
		args.Append("Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance = " + productInstance + " ");
		args.Append("Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = " + readAccess + " ");
		_logger.Debug("{MethodName} is called {Arguments}", memberName, args.ToString());
		var callTimer = Stopwatch.StartNew();
		try
		{
			// Same pass-through as TryGetTraceProductDescription, but for a single product
			// instance rather than a product.
			var trace_result = _item0.TryGetTraceInstanceDescription(productInstance, readAccess, out result);
			callTimer.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", memberName, trace_result, callTimer.ElapsedMilliseconds);
			return trace_result;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", memberName, ex);
			throw;
		}
	}

	public ConstantList<TraceInstanceDescription> GetTraceInstanceDescriptions(IReadOnlyProductInstance productInstance, IRepositoryReadAccess readAccess)
	{
		const string memberName = "Eldeza.RouteTrace.ConcurrentTraceDescriptionProvider.GetTraceInstanceDescriptions";
		var args = new System.Text.StringBuilder();
		args.Append("Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance = " + productInstance + " ");
		args.Append("Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = " + readAccess + " ");
		_logger.Debug("{MethodName} is called {Arguments}", memberName, args.ToString());
		var callTimer = Stopwatch.StartNew();
		try
		{
			var result = _item0.GetTraceInstanceDescriptions(productInstance, readAccess);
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

	/// <summary>
	/// Takes only readAccess, making it the one method here with no product or instance argument.
	/// </summary>
	public ConstantList<TraceProductDescription> GetTraceProductDescriptions(IRepositoryReadAccess readAccess)
	{
		const string memberName = "Eldeza.RouteTrace.ConcurrentTraceDescriptionProvider.GetTraceProductDescriptions";
		var args = new System.Text.StringBuilder();
		args.Append("Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = " + readAccess + " ");
		_logger.Debug("{MethodName} is called {Arguments}", memberName, args.ToString());
		var callTimer = Stopwatch.StartNew();
		try
		{
			var result = _item0.GetTraceProductDescriptions(readAccess);
			callTimer.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", memberName, result, callTimer.ElapsedMilliseconds);
			return result;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", memberName, ex);
			// A throw without an operand keeps the original stack trace intact for the caller.
			throw;
		}
	}
}
