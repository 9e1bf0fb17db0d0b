/*
 * Logging decorator for the profile extractor. ExtractProfile logs the root tree item at Debug,
 * forwards it to the wrapped extractor and logs the resulting mapping data with elapsed
 * milliseconds; on any exception it logs a Warning and rethrows unchanged.
 */
using Prisarix.Common.Guard;
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

#nullable enable
namespace Eldeza.IfcMapping.Visualization.Implementation
{
	[InterceptorProxyClass]
	[DebuggerStepThrough]
	internal sealed class CallLoggerForIfcMappingProfileFromTreeExtractor : IIfcMappingProfileFromTreeExtractor
	{
		/// <summary>
		/// Extractor that builds the result; the wrapper neither inspects nor alters the tree it is
		/// given.
		/// </summary>
		private readonly IIfcMappingProfileFromTreeExtractor __item0;
		private readonly ILogger _logger;
		
		internal CallLoggerForIfcMappingProfileFromTreeExtractor(IIfcMappingProfileFromTreeExtractor __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value);
			Guard.ThrowIf.Argument.IsNull(logger);
			_logger = logger;
			__item0 = __value;
		}
		public Eldeza.IfcMapping.IfcMappingData ExtractProfile(Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileRootTreeItem treeRoot)
		{
			var methodName = "Eldeza.IfcMapping.Visualization.Implementation.IfcMappingProfileFromTreeExtractor.ExtractProfile";
			var arguments = new StringBuilder();
			// The whole root is logged through its ToString, so the text size depends on how that
			// tree item formats itself.
			arguments.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileRootTreeItem treeRoot = {treeRoot} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var result = __item0.ExtractProfile(treeRoot);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
    }
}
