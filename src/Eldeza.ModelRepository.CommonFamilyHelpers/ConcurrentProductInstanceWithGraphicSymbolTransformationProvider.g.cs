using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.Logging;

using System;
using System.Text;
using System.Diagnostics;
using Eldeza.Interceptors;

namespace Eldeza.ModelRepository.CommonFamilyHelpers;

#nullable enable

[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentProductInstanceWithGraphicSymbolTransformationProvider : IConcurrentProductInstanceWithGraphicSymbolTransformationProvider
{
	internal CallLoggerForConcurrentProductInstanceWithGraphicSymbolTransformationProvider( IConcurrentProductInstanceWithGraphicSymbolTransformationProvider __value, ILogger logger )
	{
		Guard.ThrowIf.Argument.IsNull( __value, nameof( __value ) );
		Guard.ThrowIf.Argument.IsNull( logger, nameof( logger ) );
		_logger = logger;
		__item0 = __value;
	}

	public TransformationMatrixStruct GetProductInstanceWithGraphicSymbolTransformation( TransformationMatrixStruct initialProductInstanceTransformation, TransformationMatrixStruct viewProjectionTransformation )
	{
		const string MethodName = "Eldeza.ModelRepository.CommonFamilyHelpers.ConcurrentProductInstanceWithGraphicSymbolTransformationProvider.GetProductInstanceWithGraphicSymbolTransformation";
		var stringBuilder = new StringBuilder();
		stringBuilder.Append( $"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct initialProductInstanceTransformation = {initialProductInstanceTransformation} " );
		stringBuilder.Append( $"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct viewProjectionTransformation = {viewProjectionTransformation} " );

		_logger.Debug( "{MethodName} is called {Arguments}", MethodName, stringBuilder.ToString() );
		var stopwatch = Stopwatch.StartNew();

		try
		{
			var returnValue = __item0.GetProductInstanceWithGraphicSymbolTransformation( initialProductInstanceTransformation, viewProjectionTransformation );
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

	private readonly IConcurrentProductInstanceWithGraphicSymbolTransformationProvider __item0;
	private readonly ILogger _logger;
}
