using Eldeza.Api.Model.Output;

namespace Eldeza.Api.CollaborationRepository.Reading;

/// <summary>
/// Сеанс чтения подготовленного репозитория коллаборации; владеет репозиторием до освобождения.
/// </summary>
public interface IEldezaReadSession : IDisposable
{
    /// <summary>
    /// Читает значение; исключение читателя выходит наружу.
    /// </summary>
    T Read<T>(IEldezaReader<T> reader);

    /// <summary>
    /// Читает значение; исключение читателя становится ошибкой результата.
    /// </summary>
    OperationResult<T> TryRead<T>(IEldezaReader<T> reader);
}
