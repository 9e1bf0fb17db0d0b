namespace Eldeza.RepositoryCommands.Base;

/// <summary>
/// The answer to a fallible repository command: its output, or the errors that kept it from one.
/// </summary>
public interface IFallibleCommandOutput<TOutput>
{
}
