/*
 * Wraps a single object and logs every call made through the three interfaces it implements,
 * leaving the behaviour seen by callers unchanged. The constructor casts that one instance to each
 * interface, and each member forwards to the field typed for its own interface. Every forwarded
 * call follows the same path. It writes the arguments into one string and logs the call at debug
 * level. It then times only the inner call and logs either the return and elapsed milliseconds, or
 * a warning before rethrowing.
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
	/// DebuggerStepThrough makes the debugger step over this wrapper's code, so stepping into a
	/// call continues into the wrapped object.
	/// </summary>
	[InterceptorProxyClass]
	[DebuggerStepThrough]
	internal sealed class CallLoggerForAxisFamilyTransformer : global::Eldeza.ServerUtils.FamilyTransformationAccessors.IMovedFamilyTransformationSetter,
		global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyAccessor,
		global::Eldeza.ServerUtils.FamilyTransformationAccessors.IClonedFamilyTransformationSetter
	{
		/// <summary>
		/// All three fields hold the same instance, typed once for each interface, and none changes
		/// after construction.
		/// </summary>
		readonly global::Eldeza.ServerUtils.FamilyTransformationAccessors.IClonedFamilyTransformationSetter __item0;
		readonly global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyAccessor __item1;
		readonly global::Eldeza.ServerUtils.FamilyTransformationAccessors.IMovedFamilyTransformationSetter __item2;

		/// <summary>
		/// Shared by every member; Debug is used for call and return entries and Warning for
		/// failures.
		/// </summary>
		readonly ILogger _logger;

		/// <summary>
		/// Both arguments are passed to Guard before anything is stored.
		/// </summary>
		internal CallLoggerForAxisFamilyTransformer(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			// Each explicit cast throws InvalidCastException if the value lacks that interface, so
			// construction succeeds only for a value that implements all three.
			__item0 = (global::Eldeza.ServerUtils.FamilyTransformationAccessors.IClonedFamilyTransformationSetter)__value;
			__item1 = (global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyAccessor)__value;
			__item2 = (global::Eldeza.ServerUtils.FamilyTransformationAccessors.IMovedFamilyTransformationSetter)__value;
		}

		/// <summary>
		/// Forwards the clone transformation unchanged to the wrapped
		/// IClonedFamilyTransformationSetter, adding a call entry, a timing entry and a failure
		/// warning around it.
		/// </summary>
		public void TransformClonedFamily(global::Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess, global::Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily sourceFamily, global::Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily clonedFamily, global::Prisarix.Common.ValueObjects.Common.TransformationMatrix transformBy, global::Eldeza.ModelsRepository.Cloning.ICloneMap cloneMap)
		{
			var __method = "Eldeza.ServerUtils.FamilyTransformationAccessors.AxisFamilyTransformer.TransformClonedFamily";
			// String interpolation renders each argument with its ToString and follows it with a
			// space, and a null argument renders as nothing after the equals sign. This runs
			// before the try block, so an exception from an argument's ToString escapes without a
			// warning entry.
			var builder = new StringBuilder();

			builder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");

			builder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily sourceFamily = {sourceFamily} ");

			builder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily clonedFamily = {clonedFamily} ");

			builder.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix transformBy = {transformBy} ");

			builder.Append($"Eldeza.ModelsRepository.Cloning.ICloneMap cloneMap = {cloneMap} ");

			// The method string is fixed per member, so entries for the same member can be matched
			// even when the arguments differ.
			_logger.Debug("{MethodName} is called {Arguments}", __method, builder.ToString());

			// Timing starts only after the arguments have been formatted and logged, so
			// ElapsedTime covers the wrapped call alone.
			var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{

				__item0.TransformClonedFamily(readAccess, sourceFamily, clonedFamily, transformBy, cloneMap);

				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __method, __stopwatch.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				// A failed call logs no elapsed time. The bare throw rethrows the original
				// exception with its stack trace, so callers see exactly what the wrapped object
				// threw.
				_logger.Warning("{MethodName} throws {@Exception}", __method, ex);
				throw;
			}
		}

		/// <summary>
		/// Handles the moved-family transformation through __item2, using the same logging pattern
		/// as the clone method.
		/// </summary>
		public void TransformBy(global::Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily family, global::Eldeza.ServerUtils.Moving.DependencyProviders.MovedObjectAdditionalParameters additionalParameters, global::Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess, global::Prisarix.Common.ValueObjects.Common.TransformationMatrix transformationMatrix)
		{
			var __method = "Eldeza.ServerUtils.FamilyTransformationAccessors.AxisFamilyTransformer.TransformBy";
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
		/// The getter takes no arguments, so nothing is appended to the builder before the call
		/// entry is logged.
		/// </summary>
		public global::System.Type BaseSupportingFamilyType {
			get {
				var __method = "Eldeza.ServerUtils.FamilyTransformationAccessors.AxisFamilyTransformer.get_BaseSupportingFamilyType";
				var builder = new StringBuilder();
				_logger.Debug("{MethodName} is called {Arguments}", __method, builder.ToString());

				var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
				try
				{

					var creturn = __item1.BaseSupportingFamilyType;

					__stopwatch.Stop();
					// This return entry also records the returned Type, which is passed back to
					// the caller untouched.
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
