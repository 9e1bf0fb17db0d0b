// ReSharper disable InconsistentNaming

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades
{
	using System;
	using System.Diagnostics;
	using System.Text;
	using Eldeza.Interceptors;
	using Eldeza.ModelsRepository.PredefinedFamilies;
	using Prisarix.Common.Logging;
	using Prisarix.Common.Guard;

	/// <summary>
	/// Logging proxy for the referenced-object-id converter. Each of its two methods logs its
	/// arguments at debug level, times the forwarded call and logs the result or a warning. The
	/// result and any exception pass through unchanged.
	/// </summary>
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentReferencedObjectIdConverter : Eldeza.ModelsRepository.PredefinedFamilies.IConcurrentReferencedObjectIdConverter
	{
		/// <summary>
		/// The wrapped converter that both methods delegate to. It is assigned only in the
		/// constructor.
		/// </summary>
		private readonly Eldeza.ModelsRepository.PredefinedFamilies.IConcurrentReferencedObjectIdConverter __item0;

		private readonly ILogger _logger;

		internal CallLoggerForConcurrentReferencedObjectIdConverter(
			Eldeza.ModelsRepository.PredefinedFamilies.IConcurrentReferencedObjectIdConverter __value,
			ILogger logger)
		{
			// A null converter or logger throws here, before any field is set.
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			
			this._logger = logger;
			this.__item0 = __value;
		}

		public Eldeza.ModelsRepository.PredefinedFamilies.OneOfReferencedObjectIds FromSerializedValue(
			Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyPropertyDescription property,
			Object serializedValue
		)
		{
			// The name is fixed at compile time and names the implementation, not this proxy.
			const string __currentMethodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentReferencedObjectIdConverter.FromSerializedValue";
			{
				// The argument text is built with string interpolation. Each argument's ToString
				// therefore runs on every call, whether or not debug output is enabled, and a null
				// argument renders as an empty segment.
				var sb = new StringBuilder();
				sb.Append(
					$"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyPropertyDescription property = {property} "
				);
				sb.Append(
					$"object serializedValue = {serializedValue} "
				);
				this._logger.Debug("{MethodName} is called {Arguments}", __currentMethodName, sb.ToString());
			}

			// Timing starts only after the argument log, so the cost of formatting is not counted
			// in the elapsed milliseconds.
			Stopwatch __stopwatch = Stopwatch.StartNew();
			try
			{
				Eldeza.ModelsRepository.PredefinedFamilies.OneOfReferencedObjectIds __logInterceptor_Result = this.__item0.FromSerializedValue(
					property,
					serializedValue
				);
				// The stopwatch is stopped before the result is logged, so the cost of writing the
				// log is not counted either.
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
				// Failures are logged with the exception as a structured value and then rethrown
				// with the bare throw, which keeps the original stack trace. No elapsed time is
				// logged for a failed call.
				this._logger.Warning("{MethodName} throws {@Exception}", __currentMethodName, __item);
				throw;
			}
		}

		public Object ToSerializedValue(
			Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyPropertyDescription property,
			Eldeza.ModelsRepository.PredefinedFamilies.OneOfReferencedObjectIds referencedObjectId
		)
		{
			// Uses the same pattern as FromSerializedValue, with the other conversion direction as
			// its name.
			const string __currentMethodName = "Eldeza.ModelsRepository.Implementation.FamilyFacades.ConcurrentReferencedObjectIdConverter.ToSerializedValue";
			{
				// Each argument's ToString output, including that of the id union, is embedded in
				// the debug message.
				var sb = new StringBuilder();
				sb.Append(
					$"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyPropertyDescription property = {property} "
				);
				sb.Append(
					$"Eldeza.ModelsRepository.PredefinedFamilies.OneOfReferencedObjectIds referencedObjectId = {referencedObjectId} "
				);
				this._logger.Debug("{MethodName} is called {Arguments}", __currentMethodName, sb.ToString());
			}

			Stopwatch __stopwatch = Stopwatch.StartNew();
			try
			{
				Object __logInterceptor_Result = this.__item0.ToSerializedValue(
					property,
					referencedObjectId
				);
				// The elapsed time is logged only on success; the catch block does not read the
				// stopwatch.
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
				// The warning is logged, then the same exception is rethrown without wrapping.
				this._logger.Warning("{MethodName} throws {@Exception}", __currentMethodName, __item);
				throw;
			}
		}
	}
}
