using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository;

namespace Eldeza.Api.CollaborationRepository.Importing;

/// <summary>
/// Импортирует модель обмена в Eldeza-репозиторий,
/// </summary>
public interface IExchangeModelToEldezaImporter
{
    /// <summary>
    /// Импортирует в репозиторий модель обмена.
    /// </summary>
    OperationResult<Unit> Import(
        IConcurrentRepository repository,
        IReadOnlyExchangeModel model);

    /// <summary>
    /// Импортирует данные из потока. Каждая запись в потоке - результат отдельного вызова Serialization Interface Model.ToStream
    /// <para>Формат записи:</para>
    /// <para>Размер пакета (4 байта, 32-битное целое)</para>
    /// <para>Данные пакета</para>
    /// </summary>
    OperationResult<Unit> ImportFromStream(
        IConcurrentRepository repository,
        Stream serializedModel);

    /// <summary>
    /// Импортирует данные из файла по пути. Каждая запись в файле - результат отдельного вызова Serialization Interface Model.ToStream
    /// <para>Формат записи:</para>
    /// <para>Размер пакета (4 байта, 32-битное целое)</para>
    /// <para>Данные пакета</para>
    /// </summary>
    OperationResult<Unit> ImportFromFile(
        IConcurrentRepository repository,
        string serializedModelFilePath);
}
