/*
 * Wraps another backward-reference provider and logs every call to it. The argument is logged at
 * debug level, the inner call is timed with a stopwatch, and the result is logged with the elapsed
 * milliseconds. If the inner call throws, the exception is logged as a warning and rethrown. The
 * returned enumerable is passed through untouched. If it is lazy, enumerating it happens after the
 * stopwatch stops, so that work is not counted in the logged time.
 */
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Implementation.Families
{
	[System.Diagnostics.DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentFamilyBackwardReferenceProvider : Eldeza.ModelsRepository.Families.IConcurrentFamilyBackwardReferenceProvider
	{
		#region Variables

		/// <summary>
		/// The inner provider that receives every call; this wrapper adds only logging around it.
		/// </summary>
		private readonly Eldeza.ModelsRepository.Families.IConcurrentFamilyBackwardReferenceProvider __item0;
		private readonly ILogger _logger;

		#endregion


		#region Construction and destruction

		internal CallLoggerForConcurrentFamilyBackwardReferenceProvider(Eldeza.ModelsRepository.Families.IConcurrentFamilyBackwardReferenceProvider __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;
			__item0 = __value;
		}

		#endregion


		#region Interception

		public IEnumerable<Eldeza.ModelsRepository.Families.IReadOnlyCustomFamily> GetBackwardReferences(Eldeza.ModelsRepository.Families.IReadOnlyCustomFamilyDescription family)
		{
			// The logged name is the concrete implementation's method, not this wrapper's, so log
			// entries point at the real provider.
			const string methodName = "Eldeza.ModelsRepository.Implementation.Families.ConcurrentFamilyBackwardReferenceProvider.GetBackwardReferences";
			var argumentsBuilder = new StringBuilder();
			// The description is formatted through its ToString; a null family prints as empty
			// text, and the inner provider decides whether to reject it.
			argumentsBuilder.Append($"Eldeza.ModelsRepository.Families.IReadOnlyCustomFamilyDescription family = {family} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

			var stopwatch = System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var returnValue = __item0.GetBackwardReferences(family);
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				// A bare throw keeps the original stack trace after logging.
				throw;
			}
		}

		#endregion
	}

}
