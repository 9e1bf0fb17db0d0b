namespace Eldeza.RepositoryCommands.Base;

/// <summary>
/// A command sent to the models repository; its handler answers with an output of type
/// <typeparamref name="TOutput"/>.
/// </summary>
public interface IRepositoryCommand<TOutput> : IRepositoryCommand
{
}
