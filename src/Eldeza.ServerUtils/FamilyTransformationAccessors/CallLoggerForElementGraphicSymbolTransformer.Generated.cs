/*
 * Places a logging layer in front of an object that serves three interfaces: clone transformation,
 * moved-family transformation and the family accessor. The constructor casts the one supplied
 * instance to each interface and keeps three typed references to it. Each public member writes a
 * debug entry listing its arguments and then calls the matching reference under a stopwatch. On
 * success it logs the elapsed milliseconds, and any return value, at debug level. On failure it
 * logs a warning and rethrows the same exception.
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
	/// DebuggerStepThrough keeps the debugger out of these logging bodies, so stepping into a call
	/// goes on into the wrapped object.
	/// </summary>
	[InterceptorProxyClass]
	[DebuggerStepThrough]
	internal sealed class CallLoggerForElementGraphicSymbolTransformer : global::Eldeza.ServerUtils.FamilyTransformationAccessors.IMovedFamilyTransformationSetter,
		global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyAccessor,
		global::Eldeza.ServerUtils.FamilyTransformationAccessors.IClonedFamilyTransformationSetter
	{
		/// <summary>
		/// The three references share one target. __item0 serves TransformClonedFamily, __item1
		/// serves BaseSupportingFamilyType and __item2 serves TransformBy.
		/// </summary>
		readonly global::Eldeza.ServerUtils.FamilyTransformationAccessors.IClonedFamilyTransformationSetter __item0;
		readonly global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyAccessor __item1;
		readonly global::Eldeza.ServerUtils.FamilyTransformationAccessors.IMovedFamilyTransformationSetter __item2;

		readonly ILogger _logger;

		internal CallLoggerForElementGraphicSymbolTransformer(object __value, ILogger logger)
		{
			// Both arguments pass through Guard before the logger and casts are stored.
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			// An explicit cast throws InvalidCastException when the value does not implement the
			// interface. A value missing any one of the three therefore cannot be wrapped.
			__item0 = (global::Eldeza.ServerUtils.FamilyTransformationAccessors.IClonedFamilyTransformationSetter)__value;
			__item1 = (global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyAccessor)__value;
			__item2 = (global::Eldeza.ServerUtils.FamilyTransformationAccessors.IMovedFamilyTransformationSetter)__value;
		}

		/// <summary>
		/// Passes the clone transformation straight to __item0. Arguments, order and exceptions are
		/// unchanged, and only logging is added.
		/// </summary>
		public void TransformClonedFamily(global::Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess, global::Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily sourceFamily, global::Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily clonedFamily, global::Prisarix.Common.ValueObjects.Common.TransformationMatrix transformBy, global::Eldeza.ModelsRepository.Cloning.ICloneMap cloneMap)
		{
			var __method = "Eldeza.ServerUtils.FamilyTransformationAccessors.ElementGraphicSymbolTransformer.TransformClonedFamily";
			// Each parameter becomes one segment, made of its declared type, its name and its
			// interpolated ToString text, followed by a space. A null argument shows as empty
			// text, and a ToString that throws does so before the try, so no warning is logged.
			var builder = new StringBuilder();

			builder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");

			builder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily sourceFamily = {sourceFamily} ");

			builder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily clonedFamily = {clonedFamily} ");

			builder.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix transformBy = {transformBy} ");

			builder.Append($"Eldeza.ModelsRepository.Cloning.ICloneMap cloneMap = {cloneMap} ");

			_logger.Debug("{MethodName} is called {Arguments}", __method, builder.ToString());

			// The stopwatch measures only the wrapped call, because the argument text has already
			// been built and logged.
			var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{

				__item0.TransformClonedFamily(readAccess, sourceFamily, clonedFamily, transformBy, cloneMap);

				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __method, __stopwatch.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				// The warning carries the exception object itself. The bare throw then propagates
				// it with its original stack trace, and no timing entry is written.
				_logger.Warning("{MethodName} throws {@Exception}", __method, ex);
				throw;
			}
		}

		/// <summary>
		/// Forwards the moved-family transformation to __item2 with the same four arguments,
		/// wrapped in the same logging steps as the clone method.
		/// </summary>
		public void TransformBy(global::Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily family, global::Eldeza.ServerUtils.Moving.DependencyProviders.MovedObjectAdditionalParameters additionalParameters, global::Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess, global::Prisarix.Common.ValueObjects.Common.TransformationMatrix transformationMatrix)
		{
			var __method = "Eldeza.ServerUtils.FamilyTransformationAccessors.ElementGraphicSymbolTransformer.TransformBy";
			var builder = new StringBuilder();

			builder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily family = {family} ");

			builder.Append($"Eldeza.ServerUtils.Moving.DependencyProviders.MovedObjectAdditionalParameters additionalParameters = {additionalParameters} ");

			builder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");

			builder.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix transformationMatrix = {transformationMatrix} ");

			_logger.Debug("{MethodName} is called {Arguments}", __method, builder.ToString());

			var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{

				__item2.TransformBy(family, additionalParameters, readAccess, transformationMatrix);

				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __method, __stopwatch.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __method, ex);
				throw;
			}
		}

		/// <summary>
		/// With no arguments, the builder is left empty, and the return entry records the Type
		/// obtained from __item1.
		/// </summary>
		public global::System.Type BaseSupportingFamilyType {
			get {
				var __method = "Eldeza.ServerUtils.FamilyTransformationAccessors.ElementGraphicSymbolTransformer.get_BaseSupportingFamilyType";
				var builder = new StringBuilder();
				_logger.Debug("{MethodName} is called {Arguments}", __method, builder.ToString());

				var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
				try
				{

					var creturn = __item1.BaseSupportingFamilyType;

					__stopwatch.Stop();
					// The returned Type is logged alongside the timing and returned unchanged.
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
