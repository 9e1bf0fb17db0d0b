namespace Eldeza.Infrastructure.Model.Exceptions;

/// <summary>
/// The one-line summary an error report is filed under.
/// </summary>
public static class ExceptionSummaryExtensions
{
    /// <summary>
    /// The exception's type and the method that threw it, for example
    /// "InvalidOperationException in ConcurrentCadCommandMapper.RegisterCommands"; the type alone
    /// when the exception was never thrown.
    /// </summary>
    public static string GenerateSummary(this Exception exception)
    {
        Guard.ThrowIf.Argument.IsNull(exception);

        var site = exception.TargetSite;
        return site is null
            ? exception.GetType().Name
            : $"{exception.GetType().Name} in {site.DeclaringType?.Name}.{site.Name}";
    }
}
