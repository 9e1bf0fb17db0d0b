// ReSharper disable InconsistentNaming

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades
{
	using System;
	using System.Diagnostics;
	using System.Text;
	using Eldeza.Interceptors;
	using Eldeza.ModelsRepository.BasicData.Constructions;
	using Eldeza.ModelsRepository.DataProvider;
	using Prisarix.Common.Logging;
	using Prisarix.Common.Guard;

	/// <summary>
	/// Forwards every IsConstructionFamily call unchanged to another classifier. Around the call it
	/// logs the argument and the result with elapsed time at debug level, and logs a warning when
	/// an exception occurs.
	/// </summary>
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentConstructionFamilyClassifier : Eldeza.ModelsRepository.BasicData.Constructions.IConcurrentConstructionFamilyClassifier
	{
		/// <summary>
		/// The wrapped classifier that does the real work. It is set once in the constructor and
		/// used for every call.
		/// </summary>
		private readonly Eldeza.ModelsRepository.BasicData.Constructions.IConcurrentConstructionFamilyClassifier __item0;

		private readonly ILogger _logger;

		internal CallLoggerForConcurrentConstructionFamilyClassifier(
			Eldeza.ModelsRepository.BasicData.Constructions.IConcurrentConstructionFamilyClassifier __value,
			ILogger logger)
		{
			// Both null checks run before either field is assigned, so a null argument throws and
			// no instance is created.
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			
			this._logger = logger;
			this.__item0 = __value;
		}

		public bool IsConstructionFamily(
			Eldeza.ModelsRepository.DataProvider.FamilyFacadeId facadeId
		)
		{
			// The logged name is that of the wrapped implementation class, not this proxy, so log
			// entries read as if they came from the implementation.
			const string __currentMethodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentConstructionFamilyClassifier.IsConstructionFamily";
			{
				var sb = new StringBuilder();
				sb.Append(
					$"Eldeza.ModelsRepository.DataProvider.FamilyFacadeId facadeId = {facadeId} "
				);
				this._logger.Debug("{MethodName} is called {Arguments}", __currentMethodName, sb.ToString());
			}

			// The stopwatch starts after the argument log is written, so the reported time covers
			// only the forwarded call.
			Stopwatch __stopwatch = Stopwatch.StartNew();
			try
			{
				Boolean __logInterceptor_Result = this.__item0.IsConstructionFamily(
					facadeId
				);
				__stopwatch.Stop();
				this._logger.Debug(
					"{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
					__currentMethodName,
					__logInterceptor_Result, __stopwatch.ElapsedMilliseconds
				);
				return __logInterceptor_Result;
			}
			catch (Exception __item)
			{
				// The exception is passed as a structured log argument at warning level. The bare
				// throw then rethrows it with its original stack trace, so callers see the same
				// failure as without the proxy.
				this._logger.Warning("{MethodName} throws {@Exception}", __currentMethodName, __item);
				throw;
			}
		}
	}
}
