/*
 * Logs every call to a typed merge-conflict data provider and passes it through unchanged. The
 * constructor casts one supplied object to both the untyped and the typed provider interface.
 * GetData writes a debug entry with the arguments, then times the typed target's GetData with a
 * Stopwatch. It then logs either the result with the elapsed milliseconds or a warning with the
 * exception, which it rethrows.
 */
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.DictionaryElement;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.DictionaryElement
{
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentRemoveVsSetReferenceIdInDictionaryConflictDataProvider
		: IConcurrentSpecificMergeConflictDataProvider<RemoveVsSetReferenceIdInDictionaryConflict, RemoveVsSetReferenceIdInDictionaryConflictData>
	{
		private readonly IConcurrentSpecificMergeConflictDataProvider _untypedTarget;
		private readonly IConcurrentSpecificMergeConflictDataProvider<RemoveVsSetReferenceIdInDictionaryConflict, RemoveVsSetReferenceIdInDictionaryConflictData> _target;
		private readonly ILogger _logger;

		/// <summary>
		/// The casts are explicit, so an object that lacks either provider interface fails here
		/// with an InvalidCastException rather than on the first call.
		/// </summary>
		internal CallLoggerForConcurrentRemoveVsSetReferenceIdInDictionaryConflictDataProvider(object __value, ILogger logger)
		{
			Argument.IsNull( __value, nameof( __value ) );
			Argument.IsNull( logger, nameof( logger ) );

			_logger = logger;
			_untypedTarget = (IConcurrentSpecificMergeConflictDataProvider)__value;
			_target = (IConcurrentSpecificMergeConflictDataProvider<RemoveVsSetReferenceIdInDictionaryConflict, RemoveVsSetReferenceIdInDictionaryConflictData>)__value;
		}

		public RemoveVsSetReferenceIdInDictionaryConflictData GetData( IMergeRepositoryReadAccess readAccess, RemoveVsSetReferenceIdInDictionaryConflict conflict )
		{
			// Names the wrapped provider's method, not this proxy's, so log entries identify the
			// target.
			const string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.DictionaryElement.ConcurrentRemoveVsSetReferenceIdInDictionaryConflictDataProvider.GetData";

			// Each argument is written as its full type name, parameter name and string form,
			// followed by a space; a null argument interpolates as empty text.
			var arguments = new StringBuilder();
			arguments.Append( $"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} " );
			arguments.Append( $"Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.DictionaryElement.RemoveVsSetReferenceIdInDictionaryConflict conflict = {conflict} " );
			LoggerExtensions.Debug( _logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString() );

			var stopwatch = Stopwatch.StartNew();
			try
			{
				var result = _target.GetData( readAccess, conflict );
				// Stopping before the second log keeps the logging out of the measured time.
				// ElapsedMilliseconds counts whole milliseconds, so a 2.7 ms call logs as 2.
				stopwatch.Stop();
				LoggerExtensions.Debug( _logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds );
				return result;
			}
			catch ( Exception exception )
			{
				LoggerExtensions.Warning( _logger, "{MethodName} throws {@Exception}", methodName, exception );
				// A bare throw rethrows the same exception with its stack trace intact; no elapsed
				// time is logged on this path.
				throw;
			}
		}
	}
}
