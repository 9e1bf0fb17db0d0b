/*
 * Decorates an object that implements IClonedFamilyTransformationSetter and IFamilyAccessor,
 * adding logging around each call without changing its results. Both interface fields are cast
 * from the single constructor argument, so one underlying instance serves both members. Each
 * member logs its inputs at debug level, measures the wrapped call with a stopwatch, and logs the
 * outcome. An exception from the wrapped call is logged as a warning and rethrown.
 */
#pragma warning disable
using System;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;

namespace Eldeza.ServerUtils.FamilyTransformationAccessors
{
	/// <summary>
	/// Because of DebuggerStepThrough, debugging steps over this wrapper and goes straight into the
	/// wrapped implementation.
	/// </summary>
	[InterceptorProxyClass]
	[DebuggerStepThrough]
	internal sealed class CallLoggerForClonedGraphicSymbolTransformer : global::Eldeza.ServerUtils.FamilyTransformationAccessors.IClonedFamilyTransformationSetter,
		global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyAccessor
	{
		/// <summary>
		/// Both fields point at the same object; each member reads only the field for its own
		/// interface.
		/// </summary>
		readonly global::Eldeza.ServerUtils.FamilyTransformationAccessors.IClonedFamilyTransformationSetter __item0;
		readonly global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyAccessor __item1;

		readonly ILogger _logger;

		internal CallLoggerForClonedGraphicSymbolTransformer(object __value, ILogger logger)
		{
			// The value and the logger go through Guard before any field is set.
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			// The casts throw InvalidCastException unless the value implements both interfaces, so
			// a mismatch fails here and not on a later call.
			__item0 = (global::Eldeza.ServerUtils.FamilyTransformationAccessors.IClonedFamilyTransformationSetter)__value;
			__item1 = (global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyAccessor)__value;
		}

		/// <summary>
		/// Delegates to __item0 with the arguments in their original order, bracketed by debug
		/// entries.
		/// </summary>
		public void TransformClonedFamily(global::Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess, global::Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily sourceFamily, global::Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily clonedFamily, global::Prisarix.Common.ValueObjects.Common.TransformationMatrix transformBy, global::Eldeza.ModelsRepository.Cloning.ICloneMap cloneMap)
		{
			var __method = "Eldeza.ServerUtils.FamilyTransformationAccessors.ClonedGraphicSymbolTransformer.TransformClonedFamily";
			// Every argument is interpolated as the name of its declared type and parameter, then
			// its ToString text. All of this happens outside the try, so a throwing ToString is
			// not logged as a warning.
			var builder = new StringBuilder();

			builder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");

			builder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily sourceFamily = {sourceFamily} ");

			builder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily clonedFamily = {clonedFamily} ");

			builder.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix transformBy = {transformBy} ");

			builder.Append($"Eldeza.ModelsRepository.Cloning.ICloneMap cloneMap = {cloneMap} ");

			_logger.Debug("{MethodName} is called {Arguments}", __method, builder.ToString());

			// Started after the call entry, so formatting cost is excluded from ElapsedTime.
			var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{

				__item0.TransformClonedFamily(readAccess, sourceFamily, clonedFamily, transformBy, cloneMap);

				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __method, __stopwatch.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				// No elapsed time is recorded on this path, and the bare throw keeps the original
				// stack trace.
				_logger.Warning("{MethodName} throws {@Exception}", __method, ex);
				throw;
			}
		}

		/// <summary>
		/// There is no argument to describe, so the builder stays untouched and the returned Type
		/// is logged together with the timing.
		/// </summary>
		public global::System.Type BaseSupportingFamilyType {
			get {
				var __method = "Eldeza.ServerUtils.FamilyTransformationAccessors.ClonedGraphicSymbolTransformer.get_BaseSupportingFamilyType";
				var builder = new StringBuilder();
				_logger.Debug("{MethodName} is called {Arguments}", __method, builder.ToString());

				var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
				try
				{

					var creturn = __item1.BaseSupportingFamilyType;

					__stopwatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, creturn, __stopwatch.ElapsedMilliseconds);
					return creturn;
				}
				catch (Exception ex)
				{
					_logger.Warning("{MethodName} throws {@Exception}", __method, ex);
					throw;
				}
			}
		}

	}
}
#pragma warning restore
