#pragma warning disable CS0618
namespace Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences
{
	using global::Eldeza.ModelsRepository.DataCache;
	using global::Eldeza.ModelsRepository.DataCache.ViewReferences;
	using global::Eldeza.ModelsRepository.DataProvider;
	using global::Prisarix.Collections.WriteProtected.Constant.List;
	using global::Prisarix.Common.Logging;
	using System;
	using System.Diagnostics;
	using System.Text;

	/// <summary>
	/// The step-through attribute stops the debugger from halting inside these forwarding members
	/// when stepping.
	/// </summary>
	[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
	[global::System.Diagnostics.DebuggerStepThroughAttribute()]
	internal sealed class CallLoggerForConcurrentSourceViewClipReferencesCollector : global::Eldeza.ModelsRepository.DataCache.ViewReferences.IConcurrentSourceViewClipReferencesCollector
	{

		private readonly global::Eldeza.ModelsRepository.DataCache.ViewReferences.IConcurrentSourceViewClipReferencesCollector __item0;

		private readonly global::Prisarix.Common.Logging.ILogger _logger;

		internal CallLoggerForConcurrentSourceViewClipReferencesCollector(global::Eldeza.ModelsRepository.DataCache.ViewReferences.IConcurrentSourceViewClipReferencesCollector __value, global::Prisarix.Common.Logging.ILogger logger)
		{
			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));

			global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;

			__item0 = __value;
		}

		public void OnViewClipsChanged(global::Eldeza.ModelsRepository.DataProvider.ViewId hostViewId, global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.ModelsRepository.DataCache.ViewReferences.ViewClipEntry> entries)
		{
			// The logged name is the wrapped implementation's, not this wrapper's, so log entries
			// read as calls on the collector itself.
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentSourceViewClipReferencesCollector.OnViewClipsChanged";

			var __arguments = new StringBuilder();

			__arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId hostViewId = {hostViewId} ");

			__arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataCache.ViewReferences.ViewClipEntry> entries = {entries} ");

			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

			// Timing starts after the entry log, so it covers only the forwarded call;
			// ElapsedMilliseconds truncates to whole milliseconds, so a 0.7 ms call logs 0.
			var __stopwatch = Stopwatch.StartNew();

			try
			{
				__item0.OnViewClipsChanged(hostViewId, entries);

				__stopwatch.Stop();

				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (Exception __exception)
			{
				// No elapsed time is logged on failure, and the bare throw rethrows the same
				// exception with its original stack trace.
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);

				throw;
			}
		}

		public void ForgetView(global::Eldeza.ModelsRepository.DataProvider.ViewId hostViewId)
		{
			var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.ConcurrentSourceViewClipReferencesCollector.ForgetView";

			var __arguments = new StringBuilder();

			__arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId hostViewId = {hostViewId} ");

			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

			var __stopwatch = Stopwatch.StartNew();

			try
			{
				// ForgetView follows the same log, time, forward and rethrow sequence, with only
				// hostViewId in the argument text.
				__item0.ForgetView(hostViewId);

				__stopwatch.Stop();

				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
			}
			catch (Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);

				throw;
			}
		}
	}
}
#pragma warning restore CS0618
