using System.Diagnostics;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.CadCommands.Implementation.Project
{
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForProjectCommandDescriptionRegister
	{
		private readonly ILogger _logger;
		
		internal CallLoggerForProjectCommandDescriptionRegister(
		  object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
		}
	}
}
