/*
 * Adds call logging to a wrapped IConcurrentObjectCloneTranslator without changing its behaviour.
 * For both the translation method and the ObjectType getter, it logs entry with arguments at Debug
 * level, runs the wrapped member under a stopwatch, and logs the returned value with elapsed
 * milliseconds. If the wrapped member throws, it logs the exception as a Warning and rethrows it.
 * The wrapped instance and the logger come from the internal constructor, which rejects null for
 * either. The member name in every log line is a fixed constant, whatever instance is wrapped.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.CloneComparer;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.Products
{
	[DebuggerStepThrough]
	[Eldeza.Interceptors.InterceptorProxyClass]
	public sealed class CallLoggerForConcurrentProductCloneTranslator : IConcurrentObjectCloneTranslator
	{
		private readonly IConcurrentObjectCloneTranslator __item0;
		private readonly ILogger _logger;
		internal CallLoggerForConcurrentProductCloneTranslator(IConcurrentObjectCloneTranslator __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}
		public bool TryTranslateObject(IReadOnlyRepositoryRootObject destinationRootObject, IReadOnlyRepositoryObject sourceObject, [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject)
		{
			// The name is a fixed literal, so it does not follow the runtime type of the wrapped
			// instance.
			const string __member = "Eldeza.ModelsRepository.Products.ConcurrentProductCloneTranslator.TryTranslateObject";
			var __arguments = new StringBuilder();
			// Arguments are rendered through string interpolation, which calls each object's
			// ToString.
			__arguments.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryRootObject destinationRootObject = {destinationRootObject} ");
			__arguments.Append($"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject = {sourceObject} ");
			_logger.Debug("{MethodName} is called {Arguments}", __member, __arguments.ToString());
			Stopwatch __stopWatch = Stopwatch.StartNew();
			try
			{
				// The out parameter is forwarded directly, and its value is whatever the inner
				// translator set.
				Boolean __result = __item0.TryTranslateObject(destinationRootObject, sourceObject, out translatedObject);
				// Stopping the watch here keeps logging time out of the reported milliseconds.
				__stopWatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __member, __result, __stopWatch.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception __exception)
			{
				// The {@Exception} placeholder passes the exception as a structured value. The
				// bare throw that follows preserves the original stack trace.
				_logger.Warning("{MethodName} throws {@Exception}", __member, __exception);
				throw;
			}
		}

		public Type ObjectType
		{
			get
			{
				const string __member = "Eldeza.ModelsRepository.Products.ConcurrentProductCloneTranslator.get_ObjectType";
				var __arguments = new StringBuilder();
				// The builder is never appended to here, so the logged arguments are empty.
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
