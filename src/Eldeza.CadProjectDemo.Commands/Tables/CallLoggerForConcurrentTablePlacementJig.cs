// Код сгенерирован средством Eldeza.Roslyn.Generators (Interceptors)
#nullable enable
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.CadCommands;
using Eldeza.CadPlatform;
using Eldeza.CadProjectDemo.Commands.Tables;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.CadProjectDemo.Commands.Tables
{
	/// <summary>
	/// Представляет <see cref="IConcurrentTablePlacementJig"/> c поддержкой
	/// журналирования вызовов перехватываемых методов.
	/// </summary>
	[InterceptorProxyClass]
	[DebuggerStepThrough]
	internal sealed class CallLoggerForConcurrentTablePlacementJig: IConcurrentTablePlacementJig
	{
		/// <summary>
		/// This is the wrapped jig. Each call is forwarded to it unchanged, and this class only
		/// adds logging around the call.
		/// </summary>
		private readonly IConcurrentTablePlacementJig __item0;
		private readonly Prisarix.Common.Logging.ILogger _logger;

		internal CallLoggerForConcurrentTablePlacementJig(
			IConcurrentTablePlacementJig __value,
			Prisarix.Common.Logging.ILogger logger)
		{
			// Both arguments are checked before use; the ! on the cast only silences nullable
			// warnings after that check.
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;
			__item0 = (IConcurrentTablePlacementJig)__value!;
		}
		public bool TryAcquire(CadEnvironment environment, ProjectDocumentCommandParameters parameters, ITablePlacementCommands placementCommands, [MaybeNullWhen(false)] out IFallibleRepositoryCommand<EmptyOutput> command)
		{
			const string __method = 
				"Eldeza.CadProjectDemo.Commands.Tables.ConcurrentTablePlacementJig.TryAcquire";

			var __arguments = new StringBuilder();
			// The environment is written as fixed text, while the other two arguments are logged
			// through their string form.
			__arguments.Append(@"Eldeza.CadPlatform.CadEnvironment environment = RefLike type without ToString() method ");
			__arguments.Append($@"Eldeza.CadCommands.ProjectDocumentCommandParameters parameters = {parameters} ");
			__arguments.Append($@"Eldeza.CadProjectDemo.Commands.Tables.ITablePlacementCommands placementCommands = {placementCommands} ");

			_logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
			// The stopwatch starts after the argument text is built, so it times only the
			// forwarded call.
			Stopwatch __stopwatch = Stopwatch.StartNew();
			try
			{
				// The out command is passed straight through from the wrapped jig. Only the bool
				// result is logged, not the command itself.
				bool __result = __item0.TryAcquire(environment,parameters,placementCommands, out command);

				__stopwatch.Stop();
				_logger.Debug(
					"{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
					__method,
					__result,
					__stopwatch.ElapsedMilliseconds);
				return __result;
			}

			catch (Exception __exception)
			{
				
				// A failure is logged at Warning level with the exception, without an elapsed
				// time. The bare throw then rethrows it, so callers see the original exception and
				// stack trace.
				_logger.Warning("{MethodName} throws {@Exception}", __method, __exception);
				throw;
			}
		}
	} // class CallLoggerForConcurrentTablePlacementJig
} // namespace Eldeza.CadProjectDemo.Commands.Tables
#nullable restore
