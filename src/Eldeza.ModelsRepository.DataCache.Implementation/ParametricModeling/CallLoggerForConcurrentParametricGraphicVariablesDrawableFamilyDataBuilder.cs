/*
 * Wraps a predefined drawable-family data builder and forwards both the entry lookup and the
 * facade type to it. Each call is logged at Debug with arguments, result and elapsed milliseconds,
 * or at Warning before any exception is rethrown. The constructor takes the builder interface
 * directly, so unlike the sibling loggers it needs no casts.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache.GraphicRepresentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling
{
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentParametricGraphicVariablesDrawableFamilyDataBuilder : ISpecificPredefinedDrawableFamilyDataBuilder
	{
		private readonly ISpecificPredefinedDrawableFamilyDataBuilder _builder;
		private readonly ILogger _logger;

		internal CallLoggerForConcurrentParametricGraphicVariablesDrawableFamilyDataBuilder(ISpecificPredefinedDrawableFamilyDataBuilder __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			// Stored as given; the method names logged below name the parametric-graphic-variables
			// builder type, not this wrapper.
			_builder = __value;
		}

		public IDataCacheEntry<IDrawableFamilyData> GetOrAddDataCacheEntry(FamilyId familyId)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling.ConcurrentParametricGraphicVariablesDrawableFamilyDataBuilder.GetOrAddDataCacheEntry";
			var arguments = new StringBuilder()
				.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ")
				.ToString();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// The wrapped builder fetches or creates the entry for the family id, and that
				// entry is returned unchanged.
				IDataCacheEntry<IDrawableFamilyData> result = _builder.GetOrAddDataCacheEntry(familyId);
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

		public Type FacadeType
		{
			get
			{
				const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling.ConcurrentParametricGraphicVariablesDrawableFamilyDataBuilder.get_FacadeType";
				// The getter has no arguments, so it logs an empty string for the Arguments
				// placeholder.
				_logger.Debug("{MethodName} is called {Arguments}", methodName, string.Empty);
				var stopwatch = Stopwatch.StartNew();
				try
				{
					Type result = _builder.FacadeType;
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
}
