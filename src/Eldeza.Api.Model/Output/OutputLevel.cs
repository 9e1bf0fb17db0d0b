namespace Eldeza.Api.Model.Output;

/// <summary>
/// The level of a diagnostic entry; errors fail an operation, warnings do not.
/// </summary>
public enum OutputLevel
{
    Info,
    Warning,
    Error
}
