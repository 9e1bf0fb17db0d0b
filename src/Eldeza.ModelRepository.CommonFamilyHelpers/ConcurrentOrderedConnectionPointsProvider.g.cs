using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.Logging;

using System;
using System.Text;
using System.Diagnostics;
using System.Collections.Generic;
using Eldeza.Interceptors;

namespace Eldeza.ModelRepository.CommonFamilyHelpers;

#nullable enable

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentOrderedConnectionPointsProvider : IConcurrentOrderedConnectionPointsProvider
{
	internal CallLoggerForConcurrentOrderedConnectionPointsProvider( IConcurrentOrderedConnectionPointsProvider __value, ILogger logger )
	{
		Guard.ThrowIf.Argument.IsNull( __value, nameof( __value ) );
		Guard.ThrowIf.Argument.IsNull( logger, nameof( logger ) );
		_logger = logger;
		__item0 = __value;
	}

	public bool TryGetAxisBeginEndConnectionPoints<TConnectionPoint>(
		Position3D beginAxisGlobalPosition,
		Position3D endAxisGlobalPosition,
		IEnumerable<ConnectionPointAdapter<TConnectionPoint>> connectionPoints,
		out ConnectionPointAdapter<TConnectionPoint> beginConnectionPoint,
		out ConnectionPointAdapter<TConnectionPoint> endConnectionPoint )
	{
		const string MethodName = "Eldeza.ModelRepository.CommonFamilyHelpers.ConcurrentOrderedConnectionPointsProvider.TryGetAxisBeginEndConnectionPoints";
		var stringBuilder = new StringBuilder();
		stringBuilder.Append( $"Prisarix.Common.ValueObjects.Common.Position3D beginAxisGlobalPosition = {beginAxisGlobalPosition} " );
		stringBuilder.Append( $"Prisarix.Common.ValueObjects.Common.Position3D endAxisGlobalPosition = {endAxisGlobalPosition} " );
		stringBuilder.Append( $"System.Collections.Generic.IEnumerable<Eldeza.ModelRepository.CommonFamilyHelpers.ConnectionPointAdapter<TConnectionPoint>> connectionPoints = {connectionPoints} " );

		_logger.Debug( "{MethodName} is called {Arguments}", MethodName, stringBuilder.ToString() );
		var stopwatch = Stopwatch.StartNew();

		try
		{
			var returnValue = __item0.TryGetAxisBeginEndConnectionPoints( beginAxisGlobalPosition, endAxisGlobalPosition, connectionPoints, out beginConnectionPoint, out endConnectionPoint );
			stopwatch.Stop();

			_logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, returnValue, stopwatch.ElapsedMilliseconds );
			return returnValue;
		}
		catch( Exception exception )
		{
			_logger.Warning( "{MethodName} throws {@Exception}", MethodName, exception );
			throw;
		}
	}

	public void DetermineConnectionPointsOrder<TConnectionPoint>( TransformationMatrix connectionPointsOwnerTransformationMatrix, ref ConnectionPointAdapter<TConnectionPoint> firstConnectionPoint, ref ConnectionPointAdapter<TConnectionPoint> secondConnectionPoint )
	{
		const string MethodName = "Eldeza.ModelRepository.CommonFamilyHelpers.ConcurrentOrderedConnectionPointsProvider.DetermineConnectionPointsOrder";
		var stringBuilder = new StringBuilder();
		stringBuilder.Append( $"Prisarix.Common.ValueObjects.Common.TransformationMatrix connectionPointsOwnerTransformationMatrix = {connectionPointsOwnerTransformationMatrix} " );
		stringBuilder.Append( $"Eldeza.ModelRepository.CommonFamilyHelpers.ConnectionPointAdapter<TConnectionPoint> firstConnectionPoint = {firstConnectionPoint} " );
		stringBuilder.Append( $"Eldeza.ModelRepository.CommonFamilyHelpers.ConnectionPointAdapter<TConnectionPoint> secondConnectionPoint = {secondConnectionPoint} " );

		_logger.Debug( "{MethodName} is called {Arguments}", MethodName, stringBuilder.ToString() );
		var stopwatch = Stopwatch.StartNew();

		try
		{
			__item0.DetermineConnectionPointsOrder( connectionPointsOwnerTransformationMatrix, ref firstConnectionPoint, ref secondConnectionPoint );
			stopwatch.Stop();

			_logger.Debug( "{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds );
		}
		catch( Exception exception )
		{
			_logger.Warning( "{MethodName} throws {@Exception}", MethodName, exception );
			throw;
		}
	}

	private readonly IConcurrentOrderedConnectionPointsProvider __item0;
	private readonly ILogger _logger;
}
