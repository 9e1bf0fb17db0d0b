namespace Eldeza.RepositoryCommands.Base;

/// <summary>
/// The output of a repository command that answers with no data.
/// </summary>
public sealed record EmptyOutput;
