namespace Eldeza.ModelsRepository;

/// <summary>
/// A repository opened from outside the project; disposing it closes the repository.
/// </summary>
public interface IExternalRepository : IDisposable;
