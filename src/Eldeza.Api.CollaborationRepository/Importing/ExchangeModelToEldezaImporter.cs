using Eldeza.Api.CollaborationRepository.Publishing;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.Api.Model.Serialization;
using Eldeza.Api.Model.Serialization.Interfaces;
using Eldeza.ModelsRepository;

namespace Eldeza.Api.CollaborationRepository.Importing;

/// <summary>
/// Импортер модели обмена в репозиторий <c>eldeza</c>.
/// </summary>
internal sealed class ExchangeModelToEldezaImporter : IExchangeModelToEldezaImporter
{
    private readonly IExchangeModelDeserializer _deserializer;

    internal ExchangeModelToEldezaImporter(IExchangeModelDeserializer deserializer)
    {
        Guard.ThrowIf.Argument.IsNull(deserializer, nameof(deserializer));

        _deserializer = deserializer;
    }

    /// <inheritdoc />
    public OperationResult<Unit> Import(IConcurrentRepository repository, IReadOnlyExchangeModel model)
    {
        // Both arguments are checked before the publisher is created, so no repository work starts
        // on a null model.
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

        // A new publisher is made for every call, so no state is kept between imports.
        return ExchangeModelToEldezaPublisherFactory.Create(repository).Publish(model);
    }

    /// <inheritdoc />
    public OperationResult<Unit> ImportFromStream(IConcurrentRepository repository, Stream serializedModel)
    {
        Guard.ThrowIf.Argument.IsNull(serializedModel, nameof(serializedModel));
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

        // Deserialization errors are thrown here and not turned into an OperationResult, since
        // Import runs only after a model is built.
        return Import(repository, _deserializer.Deserialize(serializedModel));
    }

    /// <inheritdoc />
    public OperationResult<Unit> ImportFromFile(IConcurrentRepository repository, string serializedModelFilePath)
    {
        Guard.ThrowIf.Argument.IsNull(serializedModelFilePath, nameof(serializedModelFilePath));
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

        return Import(repository, _deserializer.Deserialize(serializedModelFilePath));
    }
}

/// <summary>
/// Фабрика импортеров модели обмена в репозиторий <c>eldeza</c>.
/// </summary>
public static class ExchangeModelToEldezaImporterFactory
{
    /// <summary>
    /// Создает импортер модели обмена в репозиторий <c>eldeza</c> с поставщиком конвертеров по умолчанию.
    /// </summary>
    /// <returns>Импортер модели обмена.</returns>
    public static IExchangeModelToEldezaImporter Create() => Create(DtoConvertersProviderAccessor.Default);

    /// <summary>
    /// Создает импортер с поставщиком конвертеров модели обмена.
    /// </summary>
    /// <param name="convertersProvider">Поставщик конвертеров модели обмена.</param>
    /// <returns>Импортер модели обмена.</returns>
    internal static IExchangeModelToEldezaImporter Create(IDtoConvertersProvider convertersProvider)
    {
        Guard.ThrowIf.Argument.IsNull(convertersProvider, nameof(convertersProvider));

        // Each importer gets its own deserializer built from the given converters, and the public
        // overload always uses the default provider.
        return new ExchangeModelToEldezaImporter(ExchangeModelSerializerFactory.CreateDeserializer(convertersProvider));
    }
}
