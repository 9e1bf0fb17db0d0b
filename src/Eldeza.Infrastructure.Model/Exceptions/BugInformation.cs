namespace Eldeza.Infrastructure.Model.Exceptions;

/// <summary>
/// An error report for the support service: short summary, the exception, the environment it
/// happened in and a comment with additional information.
/// </summary>
public sealed class BugInformation
{
    public BugInformation(string summary, string exceptionDescription, string environment, string comment)
    {
        Guard.ThrowIf.Argument.IsNull(summary);
        Guard.ThrowIf.Argument.IsNull(exceptionDescription);
        Guard.ThrowIf.Argument.IsNull(environment);
        Guard.ThrowIf.Argument.IsNull(comment);

        Summary = summary;
        ExceptionDescription = exceptionDescription;
        Environment = environment;
        Comment = comment;
    }

    public string Summary { get; }

    public string ExceptionDescription { get; }

    public string Environment { get; }

    public string Comment { get; }
}
