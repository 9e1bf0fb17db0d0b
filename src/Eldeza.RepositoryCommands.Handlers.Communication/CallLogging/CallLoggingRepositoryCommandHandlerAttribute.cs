using System;

namespace Eldeza.RepositoryCommands.Handlers.Communication.CallLogging;

/// <summary>
/// Marks a repository command handler whose calls are logged; the logging proxy itself is the
/// <c>CallLoggerFor*</c> class the interceptors generator writes for a registered handler.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class CallLoggingRepositoryCommandHandlerAttribute : Attribute
{
}
