namespace Eldeza.RepositoryCommands.VCS;

/// <summary>
/// How a command that talks to the collaboration server ended: successfully, or with the error
/// to show.
/// </summary>
public sealed class VcsCommandResult
{
    public VcsCommandResult(bool isSuccessful, string errorMessage)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(errorMessage);

        IsSuccessful = isSuccessful;
        ErrorMessage = errorMessage;
    }

    public bool IsSuccessful { get; }

    /// <summary>
    /// Empty when the command succeeded.
    /// </summary>
    public string ErrorMessage { get; }
}
