/*
 * Wraps a stamp transformer and logs every call made through it. It logs the call and its
 * arguments at Debug level, the elapsed milliseconds on return, and any exception at Warning level
 * before rethrowing it. Both interfaces forward to the same wrapped instance, so callers get the
 * same results with timing added.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ServerUtils.Moving.DependencyProviders;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.FamilyTransformationAccessors;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForStampTransformer : IMovedFamilyTransformationSetter, IFamilyAccessor
{
	private readonly IFamilyAccessor _familyAccessor;
	private readonly IMovedFamilyTransformationSetter _transformationSetter;
	private readonly ILogger _logger;

	/// <summary>
	/// The instance must implement both interfaces. Otherwise the casts throw InvalidCastException
	/// here, at construction, rather than on first use.
	/// </summary>
	internal CallLoggerForStampTransformer(object instance, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(instance);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		_familyAccessor = (IFamilyAccessor)instance;
		_transformationSetter = (IMovedFamilyTransformationSetter)instance;
	}

	public void TransformBy(
		IPredefinedFamily family,
		MovedObjectAdditionalParameters additionalParameters,
		IRepositoryReadAccess readAccess,
		TransformationMatrix transformationMatrix)
	{
		const string methodName = "Eldeza.ServerUtils.FamilyTransformationAccessors.StampTransformer.TransformBy";
		var arguments = new StringBuilder();
		// Each argument is rendered through string interpolation with a trailing space. The string
		// is built even when Debug logging is disabled.
		arguments.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily family = {family} ");
		arguments.Append($"Eldeza.ServerUtils.Moving.DependencyProviders.MovedObjectAdditionalParameters additionalParameters = {additionalParameters} ");
		arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
		arguments.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix transformationMatrix = {transformationMatrix} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

		var stopwatch = Stopwatch.StartNew();
		try
		{
			_transformationSetter.TransformBy(family, additionalParameters, readAccess, transformationMatrix);
			// Stopping the stopwatch before logging keeps the logger's own cost out of the
			// reported time.
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
		}
		catch(Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			// A bare throw keeps the original stack trace, so the caller still receives the
			// exception unchanged after it is logged.
			throw;
		}
	}

	public Type BaseSupportingFamilyType
	{
		get
		{
			const string methodName = "Eldeza.ServerUtils.FamilyTransformationAccessors.StampTransformer.get_BaseSupportingFamilyType";
			// The property takes no arguments, so an empty string is logged in their place.
			var arguments = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

			var stopwatch = Stopwatch.StartNew();
			try
			{
				var result = _familyAccessor.BaseSupportingFamilyType;
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch(Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}
}
