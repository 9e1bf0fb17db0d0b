/*
 * Wraps an IConcurrentFamilyFacadeDataCreator and logs both of its creation calls: the family
 * description at Debug on entry, the created facade data with elapsed milliseconds at Debug on
 * return, and any exception at Warning before rethrowing it. Results come straight from the
 * wrapped creator. The only state is the wrapped instance and the logger, both set in the
 * constructor.
 */
using Eldeza.Container;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Eldeza.ServerUtils;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentFamilyFacadeDataCreator : IConcurrentFamilyFacadeDataCreator
{
	private readonly IConcurrentFamilyFacadeDataCreator _item0;
	private readonly ILogger _logger;

	/// <summary>
	/// Null arguments are rejected here, so the forwarding methods can call through without checks.
	/// </summary>
	internal CallLoggerForConcurrentFamilyFacadeDataCreator(IConcurrentFamilyFacadeDataCreator value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(value);
		Guard.ThrowIf.Argument.IsNull(logger);
		_logger = logger;
		_item0 = value;
	}

	public IFamilyFacadeData CreateFamilyData(IFamilyDescription familyDescription)
	{
		const string methodName = "Eldeza.ServerUtils.ConcurrentFamilyFacadeDataCreator.CreateFamilyData";

		var argumentsBuilder = new StringBuilder();
		// The description is rendered with its own ToString, so how much detail the log shows
		// depends on that implementation.
		argumentsBuilder.Append($"Eldeza.ModelsRepository.Families.IFamilyDescription familyDescription = {familyDescription} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

		var stopWatch = Stopwatch.StartNew();
		try
		{
			var result = _item0.CreateFamilyData(familyDescription);

			stopWatch.Stop();

			// The created data is passed to the logger as a template argument, not pre-formatted
			// into a string like the arguments.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);

			return result;
		}
		catch (Exception e)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
			// The bare throw keeps the original stack trace. No elapsed time is logged on this
			// path.
			throw;
		}
	}

	public IFamilyFacadeData CreateProgramFamilyData(IFamilyDescription familyDescription)
	{
		const string methodName = "Eldeza.ServerUtils.ConcurrentFamilyFacadeDataCreator.CreateProgramFamilyData";

		var argumentsBuilder = new StringBuilder();
		argumentsBuilder.Append($"Eldeza.ModelsRepository.Families.IFamilyDescription familyDescription = {familyDescription} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

		var stopWatch = Stopwatch.StartNew();
		try
		{
			var result = _item0.CreateProgramFamilyData(familyDescription);

			stopWatch.Stop();

			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);

			return result;
		}
		catch (Exception e)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
			throw;
		}
	}

}
