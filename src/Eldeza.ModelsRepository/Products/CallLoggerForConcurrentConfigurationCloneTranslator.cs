/*
 * Wraps another IConcurrentObjectCloneTranslator and logs every call made through it. Each member
 * logs a Debug entry with its arguments, times the call to the wrapped translator, and then logs
 * the result and elapsed milliseconds. If the wrapped call throws, it logs a Warning and rethrows
 * the exception. The wrapped translator and the logger are set once in the constructor and shared
 * by both members. The logged member name is a constant string, so it stays the same whatever
 * translator is wrapped.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.CloneComparer;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.Products
{
	[DebuggerStepThrough]
	[Eldeza.Interceptors.InterceptorProxyClass]
	public sealed class CallLoggerForConcurrentConfigurationCloneTranslator : IConcurrentObjectCloneTranslator
	{
		private readonly IConcurrentObjectCloneTranslator __item0;
		private readonly ILogger _logger;
		/// <summary>
		/// Both arguments are null-checked before being stored, so the members below use them
		/// without further checks.
		/// </summary>
		internal CallLoggerForConcurrentConfigurationCloneTranslator(IConcurrentObjectCloneTranslator __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}
		public bool TryTranslateObject(IReadOnlyRepositoryRootObject destinationRootObject, IReadOnlyRepositoryObject sourceObject, [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject)
		{
			const string __member = "Eldeza.ModelsRepository.Products.ConcurrentConfigurationCloneTranslator.TryTranslateObject";
			// Each argument is written as its type, name and ToString value, followed by a space.
			var __arguments = new StringBuilder();
			__arguments.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryRootObject destinationRootObject = {destinationRootObject} ");
			__arguments.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject = {sourceObject} ");
			_logger.Debug("{MethodName} is called {Arguments}", __member, __arguments.ToString());
			// The stopwatch starts after the entry log and stops before the result log, so the
			// elapsed time covers only the wrapped call.
			Stopwatch __stopWatch = Stopwatch.StartNew();
			try
			{
				// The out value is passed straight through, so the caller receives exactly what
				// the wrapped translator assigned.
				Boolean __result = __item0.TryTranslateObject(destinationRootObject, sourceObject, out translatedObject);
				__stopWatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __member, __result, __stopWatch.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception __exception)
			{
				// No elapsed time is logged on failure. The bare throw rethrows the same exception
				// with its original stack trace.
				_logger.Warning("{MethodName} throws {@Exception}", __member, __exception);
				throw;
			}
		}

		public Type ObjectType
		{
			get
			{
				const string __member = "Eldeza.ModelsRepository.Products.ConcurrentConfigurationCloneTranslator.get_ObjectType";
				var __arguments = new StringBuilder();
				// A getter has no arguments, so an empty string is logged.
				_logger.Debug("{MethodName} is called {Arguments}", __member, __arguments.ToString());
				Stopwatch __stopWatch = Stopwatch.StartNew();
				try
				{
					Type __result = __item0.ObjectType;
					__stopWatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __member, __result, __stopWatch.ElapsedMilliseconds);
					return __result;
				}
				catch (Exception __exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", __member, __exception);
					throw;
				}
			}
		}
	}
}
