using Prisarix.Common.Logging;
using System.Diagnostics;

namespace Eldeza.CadPlatform.Implementation {
	// This wrapper keeps no reference to the value it is given and forwards nothing; it only
	// checks its arguments and holds the logger.
	[DebuggerStepThrough]
	[Eldeza.Interceptors.InterceptorProxyClass]
#pragma warning disable CA1712 // Do not prefix enum values with type name
	internal sealed class CallLoggerForPoweredByPrinter {
#pragma warning restore CA1712 // Do not prefix enum values with type name
		#region Constructors and fields
		readonly ILogger _logger;

		/// <summary>
		/// Initializes new instance of CallLoggerForPoweredByPrinter type instance
		/// </summary>
		/// <param name="__value">Instance of object with implementaton of interface Eldeza.CadPlatform.IConcurrentPoweredByPrinter</param>
		/// <param name="logger">Logger for type 'Eldeza.CadPlatform.Implementation.PoweredByPrinter'</param>
		internal CallLoggerForPoweredByPrinter(object __value, ILogger logger) {
			// The value is still required to be non-null, even though it is not stored.
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
		}
		#endregion
	}
}
