namespace Eldeza.Api.CollaborationRepository.Reading;

/// <summary>
/// Читает из репозитория значение типа <typeparamref name="T"/> в сеансе <see cref="IEldezaReadSession"/>.
/// </summary>
public interface IEldezaReader<out T>
{
    /// <summary>
    /// Читает значение через контекст, действующий только на время вызова.
    /// </summary>
    T Read(IEldezaReadContext context);
}
