/*
 * Intercepts calls to one object through three interfaces and records each call in the log. Fields
 * for the clone setter, the family accessor and the moved setter are all cast from the same
 * constructor argument. Every member follows a fixed sequence. It builds a text of its arguments,
 * logs a debug call entry, then starts a stopwatch and calls the wrapped member. It then logs
 * either the result and timing or a warning. Exceptions are rethrown unchanged, so callers behave
 * as they would without the wrapper.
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
	/// DebuggerStepThrough lets a debugger skip over this wrapper's bodies and stop in the wrapped
	/// implementation instead.
	/// </summary>
	[InterceptorProxyClass]
	[DebuggerStepThrough]
	internal sealed class CallLoggerForLeaderBaseFamilyTransformer : global::Eldeza.ServerUtils.FamilyTransformationAccessors.IMovedFamilyTransformationSetter,
		global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyAccessor,
		global::Eldeza.ServerUtils.FamilyTransformationAccessors.IClonedFamilyTransformationSetter
	{
		/// <summary>
		/// One target is held under three interface types. Which field a member uses depends only
		/// on the interface that member belongs to.
		/// </summary>
		readonly global::Eldeza.ServerUtils.FamilyTransformationAccessors.IClonedFamilyTransformationSetter __item0;
		readonly global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyAccessor __item1;
		readonly global::Eldeza.ServerUtils.FamilyTransformationAccessors.IMovedFamilyTransformationSetter __item2;

		readonly ILogger _logger;

		/// <summary>
		/// Guard checks the value and the logger before anything is assigned.
		/// </summary>
		internal CallLoggerForLeaderBaseFamilyTransformer(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			// These casts run in sequence, and the first interface the value lacks throws
			// InvalidCastException, so the object is never built partly wired.
			__item0 = (global::Eldeza.ServerUtils.FamilyTransformationAccessors.IClonedFamilyTransformationSetter)__value;
			__item1 = (global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyAccessor)__value;
			__item2 = (global::Eldeza.ServerUtils.FamilyTransformationAccessors.IMovedFamilyTransformationSetter)__value;
		}

		/// <summary>
		/// Calls __item0's TransformClonedFamily with the arguments as received and adds log
		/// entries around the call.
		/// </summary>
		public void TransformClonedFamily(global::Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess, global::Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily sourceFamily, global::Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily clonedFamily, global::Prisarix.Common.ValueObjects.Common.TransformationMatrix transformBy, global::Eldeza.ModelsRepository.Cloning.ICloneMap cloneMap)
		{
			var __method = "Eldeza.ServerUtils.FamilyTransformationAccessors.LeaderBaseFamilyTransformer.TransformClonedFamily";
			// The builder gets one segment per parameter, in declaration order, each formatted as
			// type, name, equals sign and ToString text, then a space. Formatting happens outside
			// the try, so an exception from ToString escapes with no warning entry.
			var builder = new StringBuilder();

			builder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");

			builder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily sourceFamily = {sourceFamily} ");

			builder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily clonedFamily = {clonedFamily} ");

			builder.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix transformBy = {transformBy} ");

			builder.Append($"Eldeza.ModelsRepository.Cloning.ICloneMap cloneMap = {cloneMap} ");

			_logger.Debug("{MethodName} is called {Arguments}", __method, builder.ToString());

			// Timing begins after the call entry is written, so only the wrapped call counts
			// toward ElapsedTime.
			var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{

				__item0.TransformClonedFamily(readAccess, sourceFamily, clonedFamily, transformBy, cloneMap);

				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __method, __stopwatch.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				// On failure the exception is logged as a warning and the bare throw rethrows it
				// with its stack trace. The stopwatch is not read on this path.
				_logger.Warning("{MethodName} throws {@Exception}", __method, ex);
				throw;
			}
		}

		/// <summary>
		/// Routes the moved-family transformation to __item2, repeating the argument formatting,
		/// timing and rethrow steps of the clone method.
		/// </summary>
		public void TransformBy(global::Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily family, global::Eldeza.ServerUtils.Moving.DependencyProviders.MovedObjectAdditionalParameters additionalParameters, global::Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess, global::Prisarix.Common.ValueObjects.Common.TransformationMatrix transformationMatrix)
		{
			var __method = "Eldeza.ServerUtils.FamilyTransformationAccessors.LeaderBaseFamilyTransformer.TransformBy";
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
		/// No parameters exist to format, so the call entry is logged from a builder that nothing
		/// was appended to.
		/// </summary>
		public global::System.Type BaseSupportingFamilyType {
			get {
				var __method = "Eldeza.ServerUtils.FamilyTransformationAccessors.LeaderBaseFamilyTransformer.get_BaseSupportingFamilyType";
				var builder = new StringBuilder();
				_logger.Debug("{MethodName} is called {Arguments}", __method, builder.ToString());

				var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
				try
				{

					var creturn = __item1.BaseSupportingFamilyType;

					__stopwatch.Stop();
					// The return entry adds the Type read from __item1 before the value is handed
					// back unchanged.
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
