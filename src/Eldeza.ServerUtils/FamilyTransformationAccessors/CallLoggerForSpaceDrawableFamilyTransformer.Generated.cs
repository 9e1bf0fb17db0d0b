/*
 * Adds call logging to an object that offers four roles: clone transformation, moved-family
 * transformation, reading a family's transformation matrix, and the family accessor. The
 * constructor casts the one wrapped value to each role's interface and keeps a separate reference
 * for each role. Each member records its arguments at debug level before calling through. It times
 * only the delegated call, then logs the duration and any return value. A failure is logged as a
 * warning and rethrown as is. No state outlives a single call apart from the readonly references
 * and the logger.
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
	/// With DebuggerStepThrough, stepping into a member skips these logging bodies and goes into
	/// the wrapped object's code.
	/// </summary>
	[InterceptorProxyClass]
	[DebuggerStepThrough]
	internal sealed class CallLoggerForSpaceDrawableFamilyTransformer : global::Eldeza.ServerUtils.FamilyTransformationAccessors.IMovedFamilyTransformationSetter,
		global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyAccessor,
		global::Eldeza.ServerUtils.FamilyTransformationAccessors.IClonedFamilyTransformationSetter,
		global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyTransformationGetter
	{
		/// <summary>
		/// Fields are numbered by interface name rather than by declaration order. __item2 is the
		/// transformation getter and __item3 is the moved setter, so TransformBy goes through
		/// __item3.
		/// </summary>
		readonly global::Eldeza.ServerUtils.FamilyTransformationAccessors.IClonedFamilyTransformationSetter __item0;
		readonly global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyAccessor __item1;
		readonly global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyTransformationGetter __item2;
		readonly global::Eldeza.ServerUtils.FamilyTransformationAccessors.IMovedFamilyTransformationSetter __item3;

		readonly ILogger _logger;

		internal CallLoggerForSpaceDrawableFamilyTransformer(object __value, ILogger logger)
		{
			// Guard checks both arguments before any assignment.
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			// Each cast throws InvalidCastException if the value lacks that interface, so only a
			// value that implements all four can be wrapped.
			__item0 = (global::Eldeza.ServerUtils.FamilyTransformationAccessors.IClonedFamilyTransformationSetter)__value;
			__item1 = (global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyAccessor)__value;
			__item2 = (global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyTransformationGetter)__value;
			__item3 = (global::Eldeza.ServerUtils.FamilyTransformationAccessors.IMovedFamilyTransformationSetter)__value;
		}

		/// <summary>
		/// Hands the clone transformation to __item0 unchanged, with debug entries before and after
		/// and a warning if it throws.
		/// </summary>
		public void TransformClonedFamily(global::Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess, global::Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily sourceFamily, global::Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily clonedFamily, global::Prisarix.Common.ValueObjects.Common.TransformationMatrix transformBy, global::Eldeza.ModelsRepository.Cloning.ICloneMap cloneMap)
		{
			var __method = "Eldeza.ServerUtils.FamilyTransformationAccessors.SpaceDrawableFamilyTransformer.TransformClonedFamily";
			// String interpolation turns each argument into type, name, equals sign and ToString
			// text, followed by a space, and a null argument shows as empty text. This happens
			// outside the try, so a throwing ToString is not logged as a warning.
			var builder = new StringBuilder();

			builder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");

			builder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily sourceFamily = {sourceFamily} ");

			builder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily clonedFamily = {clonedFamily} ");

			builder.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix transformBy = {transformBy} ");

			builder.Append($"Eldeza.ModelsRepository.Cloning.ICloneMap cloneMap = {cloneMap} ");

			_logger.Debug("{MethodName} is called {Arguments}", __method, builder.ToString());

			// Starting the stopwatch here excludes argument formatting from ElapsedTime.
			var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{

				__item0.TransformClonedFamily(readAccess, sourceFamily, clonedFamily, transformBy, cloneMap);

				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __method, __stopwatch.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				// This failure path writes no timing, and the bare throw preserves the original
				// stack trace for the caller.
				_logger.Warning("{MethodName} throws {@Exception}", __method, ex);
				throw;
			}
		}

		/// <summary>
		/// This is the only member with a non-Type return value. It asks __item2 for the family's
		/// matrix, and the return entry logs that matrix before passing it back unchanged.
		/// </summary>
		public global::Prisarix.Common.ValueObjects.Common.TransformationMatrix GetTransformationMatrix(global::Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily family)
		{
			var __method = "Eldeza.ServerUtils.FamilyTransformationAccessors.SpaceDrawableFamilyTransformer.GetTransformationMatrix";
			var builder = new StringBuilder();

			// The single family argument is the only argument segment in the call entry.
			builder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily family = {family} ");

			_logger.Debug("{MethodName} is called {Arguments}", __method, builder.ToString());

			var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{

				var creturn = __item2.GetTransformationMatrix(family);

				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, creturn, __stopwatch.ElapsedMilliseconds);
				return creturn;
			}
			catch (Exception ex)
			{
				// If the getter throws, nothing is returned; the exception is logged as a warning
				// and propagates unchanged.
				_logger.Warning("{MethodName} throws {@Exception}", __method, ex);
				throw;
			}
		}

		/// <summary>
		/// Uses __item3, the IMovedFamilyTransformationSetter reference, with the four arguments in
		/// the order received.
		/// </summary>
		public void TransformBy(global::Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily family, global::Eldeza.ServerUtils.Moving.DependencyProviders.MovedObjectAdditionalParameters additionalParameters, global::Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess, global::Prisarix.Common.ValueObjects.Common.TransformationMatrix transformationMatrix)
		{
			var __method = "Eldeza.ServerUtils.FamilyTransformationAccessors.SpaceDrawableFamilyTransformer.TransformBy";
			var builder = new StringBuilder();

			builder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily family = {family} ");

			builder.Append($"Eldeza.ServerUtils.Moving.DependencyProviders.MovedObjectAdditionalParameters additionalParameters = {additionalParameters} ");

			builder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");

			builder.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix transformationMatrix = {transformationMatrix} ");

			_logger.Debug("{MethodName} is called {Arguments}", __method, builder.ToString());

			var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{

				// Elapsed time for this call is logged only when it returns normally.
				__item3.TransformBy(family, additionalParameters, readAccess, transformationMatrix);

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
		/// Without parameters, the builder stays empty and the call entry lists no arguments. The
		/// return entry then adds the Type taken from __item1.
		/// </summary>
		public global::System.Type BaseSupportingFamilyType {
			get {
				var __method = "Eldeza.ServerUtils.FamilyTransformationAccessors.SpaceDrawableFamilyTransformer.get_BaseSupportingFamilyType";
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
