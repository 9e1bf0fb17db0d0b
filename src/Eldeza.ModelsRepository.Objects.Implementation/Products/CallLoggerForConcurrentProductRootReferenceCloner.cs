/*
 * Wraps a concurrent product root-reference cloner and logs each CloneObject call. The arguments
 * are logged at debug level before the call is delegated, and the result and elapsed milliseconds
 * are logged after it returns. Any exception is logged as a warning and then rethrown unchanged.
 * The constructor casts the wrapped object to both cloner interfaces, so an object that lacks
 * either one fails construction with an invalid cast.
 */
using System;
using Eldeza.Cloning.Data;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Logging;
using System.Diagnostics;

namespace Eldeza.ModelsRepository.Objects.Implementation.Products;

using IConcurrentCloner = Cloning.IConcurrentDataPropertyReferenceCloner<IReadOnlyProduct>;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductRootReferenceCloner : IConcurrentCloner, Cloning.IConcurrentDataPropertyReferenceCloner
{
	internal CallLoggerForConcurrentProductRootReferenceCloner(object __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));

		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		_logger = logger;

		__item0 = (Cloning.IConcurrentDataPropertyReferenceCloner)__value;

		__item1 = (IConcurrentCloner)__value;
	}
	/// <summary>
	/// Target of the non-generic CloneObject call below; __item1 is not read in this class.
	/// </summary>
	private readonly Cloning.IConcurrentDataPropertyReferenceCloner __item0;

	private readonly IConcurrentCloner __item1;

	private readonly ILogger _logger;

	public IRepositoryObject CloneObject(IReadWriteRepositoryRootObject destinationOwner, IReadOnlyRepositoryObject sourceObject, ICloningSession cloningSession, CloningParameters cloningParameters)
	{
		// Names ConcurrentProductRootReferenceCloner rather than this wrapper, so the log lines
		// read as calls on the wrapped cloner.
		string method_name = "Eldeza.ModelsRepository.Objects.Implementation.Products.ConcurrentProductRootReferenceCloner.CloneObject";

		var stringBuilder = new System.Text.StringBuilder();

		// Each argument is interpolated with a trailing space, so a null argument shows as empty
		// text after its equals sign.
		stringBuilder.Append(@$"Eldeza.ModelsRepository.Objects.IReadWriteRepositoryRootObject destinationOwner = {destinationOwner} ");
		stringBuilder.Append(@$"Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject = {sourceObject} ");
		stringBuilder.Append(@$"Eldeza.ModelsRepository.Cloning.ICloningSession cloningSession = {cloningSession} ");
		stringBuilder.Append(@$"Eldeza.Cloning.Data.CloningParameters cloningParameters = {cloningParameters} ");

		var method_arguments = stringBuilder.ToString();

		_logger.Debug(
			"{MethodName} is called {Arguments}",
			method_name,
			method_arguments);

		// Started only after the arguments are formatted and logged, so the elapsed time covers
		// just the delegated call.
		var stopwatch = Stopwatch.StartNew();

		try
		{
			var returnValue = __item0.CloneObject(
				destinationOwner,
				sourceObject,
				cloningSession,
				cloningParameters);

			stopwatch.Stop();

			_logger.Debug(
				"{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
				method_name,
				returnValue,
				stopwatch.ElapsedMilliseconds);

			return returnValue;
		}
		catch (Exception exception)
		{
			// On failure no elapsed time is logged, only the method name and the exception.
			_logger.Warning(
				"{MethodName} throws {@Exception}",
				method_name,
				exception);

			// A bare throw keeps the original exception and stack trace for the caller.
			throw;
		}
	}
}
