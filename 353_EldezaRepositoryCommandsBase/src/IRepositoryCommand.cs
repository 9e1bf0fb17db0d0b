namespace Eldeza.RepositoryCommands.Base;

/// <summary>
/// A command sent to the models repository; its handler answers with an output of type
/// <typeparamref name="TOutput"/>.
/// </summary>
public interface IRepositoryCommand<TOutput>
{
    /// <summary>
    /// The command's name, shown to the user when it fails or is canceled.
    /// </summary>
    string Name { get; }
}
