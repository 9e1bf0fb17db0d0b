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
	/// Представляет <see cref="ITableReferencePlacementCommands"/> c поддержкой
	/// журналирования вызовов перехватываемых методов.
	/// </summary>
	[InterceptorProxyClass]
	[DebuggerStepThrough]
	internal sealed class CallLoggerForTableReferencePlacementCommands: ITableReferencePlacementCommands, ITablePlacementCommands
	{
		/// <summary>
		/// Both fields are set from the same constructor argument, seen through each interface this
		/// proxy implements.
		/// </summary>
		private readonly ITablePlacementCommands __item0;
		private readonly ITableReferencePlacementCommands __item1;
		private readonly Prisarix.Common.Logging.ILogger _logger;

		internal CallLoggerForTableReferencePlacementCommands(
			object __value,
			Prisarix.Common.Logging.ILogger logger)
		{
			// The null checks run before the casts, so a null value is reported as an argument
			// error.
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;
			// An explicit cast from object throws InvalidCastException if the value lacks the
			// interface, so a wrong value fails here at construction rather than on the first
			// call.
			__item0 = (ITablePlacementCommands)__value!;
			__item1 = (ITableReferencePlacementCommands)__value!;
		}
		/// <summary>
		/// Logs the call, forwards it to the wrapped object, then logs the returned command and the
		/// elapsed milliseconds. The command is returned as is.
		/// </summary>
		public IFallibleRepositoryCommand<EmptyOutput> CreateInsertCommand(ViewId sheetId, TransformationMatrix transformation)
		{
			const string __method = 
				"Eldeza.CadProjectDemo.Commands.Tables.TableReferencePlacementCommands.CreateInsertCommand";

			var __arguments = new StringBuilder();
			// Each argument is logged through its string form, in parameter order.
			__arguments.Append($@"Eldeza.ModelsRepository.DataProvider.ViewId sheetId = {sheetId} ");
			__arguments.Append($@"Prisarix.Common.ValueObjects.Common.TransformationMatrix transformation = {transformation} ");

			_logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
			Stopwatch __stopwatch = Stopwatch.StartNew();
			try
			{
				// The call is forwarded through the ITablePlacementCommands view of the wrapped
				// object.
				IFallibleRepositoryCommand<EmptyOutput> __result = __item0.CreateInsertCommand(sheetId,transformation);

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
				
				// On failure only the exception is logged, at Warning level. The bare throw keeps
				// the stack trace intact.
				_logger.Warning("{MethodName} throws {@Exception}", __method, __exception);
				throw;
			}
		}
		/// <summary>
		/// Uses the same logging and timing pattern as CreateInsertCommand, with the stamp family
		/// id in place of the transformation.
		/// </summary>
		public IFallibleRepositoryCommand<EmptyOutput> CreatePlaceInStampCommand(ViewId sheetId, FamilyId stampId)
		{
			const string __method = 
				"Eldeza.CadProjectDemo.Commands.Tables.TableReferencePlacementCommands.CreatePlaceInStampCommand";

			var __arguments = new StringBuilder();
			__arguments.Append($@"Eldeza.ModelsRepository.DataProvider.ViewId sheetId = {sheetId} ");
			__arguments.Append($@"Eldeza.ModelsRepository.DataProvider.FamilyId stampId = {stampId} ");

			_logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
			Stopwatch __stopwatch = Stopwatch.StartNew();
			try
			{
				// This call is also forwarded through the ITablePlacementCommands view.
				IFallibleRepositoryCommand<EmptyOutput> __result = __item0.CreatePlaceInStampCommand(sheetId,stampId);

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
				
				_logger.Warning("{MethodName} throws {@Exception}", __method, __exception);
				throw;
			}
		}
	} // class CallLoggerForTableReferencePlacementCommands
} // namespace Eldeza.CadProjectDemo.Commands.Tables
#nullable restore
