#region

using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

#endregion

namespace Eldeza.Editor.Basic.Reactors.Levels;

using Core.Container.Attributes;
using Core.Container.LifetimeScopes;
using Editor.Basic.Events.Levels;
using Interceptors;
using ModelsRepository;
using ModelsRepository.BasicData.Levels;
using ModelsRepository.DataProvider;
using ModelsRepository.Views;
using RepositoryCommands.Handlers.Base;

/// <summary>
///     An auto-generated proxy type that decorates calls to <see cref="ConcurrentGetCurrentLevelCommandHandler" /> with logs.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentGetCurrentLevelCommandHandler :
	IConcurrentRepositoryCommandHandler<FamilyId, GetCurrentLevelCommand>
{
	private readonly IConcurrentRepositoryCommandHandler __item0;
	private readonly IConcurrentRepositoryCommandHandler<FamilyId, GetCurrentLevelCommand> __item1;
	private readonly ILogger _logger;

	/// <summary>
	///     Creates a new instance of the <see cref="CallLoggerForConcurrentGetCurrentLevelCommandHandler" /> class.
	/// </summary>
	internal CallLoggerForConcurrentGetCurrentLevelCommandHandler(object __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		__item0 = (IConcurrentRepositoryCommandHandler)__value;
		__item1 = (IConcurrentRepositoryCommandHandler<FamilyId, GetCurrentLevelCommand>)__value;
	}

	/// <summary>
	///     A decorator that calls the corresponding method on wrapped objects.
	/// </summary>
	public bool TryHandle(
		GetCurrentLevelCommand input,
		[MaybeNullWhen(false)] out FamilyId output)
	{
		var method = "Eldeza.Editor.Basic.Reactors.Levels.ConcurrentGetCurrentLevelCommandHandler.TryHandle";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.Editor.Basic.Events.Levels.GetCurrentLevelCommand input = {input} ");

		_logger.Debug("{MethodName} is called {Arguments}", method, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();

		try
		{
			var returnValue = __item1.TryHandle(
				input,
				out output);
			stopwatch.Stop();
			_logger.Debug(
				"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method, returnValue,
				stopwatch.ElapsedMilliseconds);
			return returnValue;
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", method, exception);
			throw;
		}
	}
}
