namespace Eldeza.RepositoryCommands.Base;

/// <summary>
/// A repository command that may fail: its handler answers with the output or with the errors.
/// </summary>
public interface IFallibleRepositoryCommand<TOutput> : IRepositoryCommand<IFallibleCommandOutput<TOutput>>
{
}
