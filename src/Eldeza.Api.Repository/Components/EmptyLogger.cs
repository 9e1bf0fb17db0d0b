/*
 * Provides a logger that discards every message: each Log overload, whether plain, formatted with
 * one to three typed parameters, or given a params array, has an empty body.
 */
using System.Diagnostics.CodeAnalysis;

using Prisarix.Common.Logging;

#pragma warning disable EV20001

namespace Eldeza.Api.Repository.Components;

/// <summary>
/// Format strings and parameters are neither formatted nor checked.
/// </summary>
[ExcludeFromCodeCoverage]
internal sealed class EmptyLogger : ILogger
{
    /// <inheritdoc />
    public void Log(LogEventLevel level, string message) {}

    /// <inheritdoc />
    public void Log<T>(LogEventLevel level, string format, T parameter) {}

    /// <inheritdoc />
    public void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2) {}

    /// <inheritdoc />
    public void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3) {}

    /// <inheritdoc />
    public void Log(LogEventLevel level, string format, params object[] parameters) {}
}
