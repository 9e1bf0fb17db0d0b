/*
 * Wraps an object that implements both the aggregated decorator interface and IDisposable, and
 * logs every call it forwards. On entry it writes a debug entry with the method name and argument
 * text. On success it writes a debug entry with the elapsed milliseconds, plus the result where
 * there is one; on failure it writes a warning with the exception and rethrows it unchanged. The
 * method names are fixed strings that name the wrapped class.
 */
using System;
using Eldeza.Container;
using System.Collections.Generic;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadPlatform.Implementation.DecoratorRestorers
{
	using Eldeza.Interceptors;

	#region ConcurrentAggregatedCadServiceDecorator<TService>
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	public sealed class CallLoggerForConcurrentAggregatedCadServiceDecorator<TService> : IDisposable, IConcurrentAggregatedCadServiceDecorator<TService>
	{
		/// <summary>
		/// Both fields point at the same wrapped object, seen through the two interfaces it has to
		/// implement.
		/// </summary>
		private readonly IConcurrentAggregatedCadServiceDecorator<TService> __item0;
        private readonly IDisposable __item1;

		private readonly ILogger _logger;

		/// <summary>
		/// The casts throw InvalidCastException when the value lacks either interface, so a wrong
		/// object is rejected here rather than on its first call.
		/// </summary>
		internal CallLoggerForConcurrentAggregatedCadServiceDecorator(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = (IConcurrentAggregatedCadServiceDecorator<TService>)__value;
            __item1 = (IDisposable)__value;
		}

		public void AddDecorators(IReadOnlyList<IDecorator<TService>> decoratorsToAdd)
		{
			var _MethodName = "Eldeza.CadPlatform.Implementation.DecoratorRestorers.ConcurrentAggregatedCadServiceDecorator<TService>.AddDecorators";
			var sb = new StringBuilder();
			// Interpolation formats the list through its ToString; a null list appears as empty
			// text and is passed on to the wrapped object unchanged.
			sb.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.Container.IDecorator<TService>> {nameof(decoratorsToAdd)} = {decoratorsToAdd} ");
			_logger.Debug("{MethodName} is called {Arguments}", _MethodName, sb.ToString());

			// Timing starts after the entry log, so the reported milliseconds cover only the
			// wrapped call.
			var sw = Stopwatch.StartNew();
			try
			{
				__item0.AddDecorators(decoratorsToAdd);
				sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", _MethodName, sw.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				// On failure the stopwatch is neither stopped nor reported; throw; keeps the
				// original stack trace.
				_logger.Warning("{MethodName} throws {@Exception}", _MethodName, ex);
				throw;
			}
		}

		public void RemoveDecorators(IReadOnlyList<IDecorator<TService>> decoratorsToRemove)
		{
			var _MethodName = "Eldeza.CadPlatform.Implementation.DecoratorRestorers.ConcurrentAggregatedCadServiceDecorator<TService>.RemoveDecorators";
			var sb = new StringBuilder();
			sb.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.Container.IDecorator<TService>> {nameof(decoratorsToRemove)} = {decoratorsToRemove} ");
			_logger.Debug("{MethodName} is called {Arguments}", _MethodName, sb.ToString());

			var sw = Stopwatch.StartNew();
			try
			{
				__item0.RemoveDecorators(decoratorsToRemove);
				sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", _MethodName, sw.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", _MethodName, ex);
				throw;
			}
		}

		public TService Decorate(TService service)
		{
			var _MethodName = "Eldeza.CadPlatform.Implementation.DecoratorRestorers.ConcurrentAggregatedCadServiceDecorator<TService>.Decorate";
			var sb = new StringBuilder();
			sb.Append($"{typeof(TService)} {nameof(service)} = {service} ");
			_logger.Debug("{MethodName} is called {Arguments}", _MethodName, sb.ToString());

			var sw = Stopwatch.StartNew();
			try
			{
				var ReturnValueVariable = __item0.Decorate(service);
				sw.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _MethodName, ReturnValueVariable, sw.ElapsedMilliseconds);
				return ReturnValueVariable;
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", _MethodName, ex);
				throw;
			}
		}

		public void Dispose()
		{
			var _MethodName = "Eldeza.CadPlatform.Implementation.DecoratorRestorers.ConcurrentAggregatedCadServiceDecorator<TService>.Dispose";
			var sb = new StringBuilder();
			// Dispose takes no arguments, so the empty builder logs an empty argument text.
			_logger.Debug("{MethodName} is called {Arguments}", _MethodName, sb.ToString());

			var sw = Stopwatch.StartNew();
			try
			{
				// Disposal goes through the IDisposable view of the wrapped object.
				__item1.Dispose();
				sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", _MethodName, sw.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", _MethodName, ex);
				throw;
			}
		}
	}
	#endregion
}
