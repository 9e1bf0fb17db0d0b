#region

using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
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
using ModelsRepository.Connection;
using ModelsRepository.DataProvider;
using ModelsRepository.SpaceModel;
using RepositoryCommands.Handlers.Base;

/// <summary>
///     An auto-generated proxy type that decorates calls to <see cref="ConcurrentGetLevelPositionCommandHandler" /> with logs.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentGetLevelPositionCommandHandler :
	IConcurrentRepositoryCommandHandler<Position3D, GetLevelPositionCommand>
{
	private readonly IConcurrentRepositoryCommandHandler __item0;
	private readonly IConcurrentRepositoryCommandHandler<Position3D, GetLevelPositionCommand> __item1;
	private readonly ILogger _logger;

	/// <summary>
	///     Creates a new instance of the <see cref="CallLoggerForConcurrentGetLevelPositionCommandHandler" /> class.
	/// </summary>
	internal CallLoggerForConcurrentGetLevelPositionCommandHandler(object __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		__item0 = (IConcurrentRepositoryCommandHandler)__value;
		__item1 = (IConcurrentRepositoryCommandHandler<Position3D, GetLevelPositionCommand>)__value;
	}

	/// <summary>
	///     A decorator that calls the corresponding method on wrapped objects.
	/// </summary>
	public bool TryHandle(
		GetLevelPositionCommand input,
		[MaybeNullWhen(false)] out Position3D output)
	{
		var method = "Eldeza.Editor.Basic.Reactors.Levels.ConcurrentGetLevelPositionCommandHandler.TryHandle";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.Editor.Basic.Events.Levels.GetLevelPositionCommand input = {input} ");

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
