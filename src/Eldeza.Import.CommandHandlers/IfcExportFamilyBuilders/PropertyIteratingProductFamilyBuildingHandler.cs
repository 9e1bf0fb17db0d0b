using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.Utils;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;

/// <summary>
/// Обработчик построения семейства продукта с итерацией по свойствам семейства.
/// </summary>
internal sealed class PropertyIteratingProductFamilyBuildingHandler
{
    private readonly IProductPropertyBuildingHandler _propertyHandler;
    private readonly IErrorsCollector _errorsCollector;
    private readonly IIfcDefaultPropertyMappingPolicy? _defaultMappingPolicy;

    /// <summary>
    /// Инициализирует экземпляр класса.
    /// </summary>
    /// <param name="propertyHandler">Обработчик построения свойства продукта.</param>
    /// <param name="errorsCollector">Сборщик ошибок.</param>
    /// <param name="defaultMappingPolicy">Политика использования сопоставлений IFC по умолчанию.
    /// Если не указана, используются все сопоставления.</param>
    public PropertyIteratingProductFamilyBuildingHandler(
        IProductPropertyBuildingHandler propertyHandler,
        IErrorsCollector errorsCollector,
        IIfcDefaultPropertyMappingPolicy? defaultMappingPolicy = null)
    {
        Guard.ThrowIf.Argument.IsNull(propertyHandler);
        Guard.ThrowIf.Argument.IsNull(errorsCollector);

        _propertyHandler = propertyHandler;
        _errorsCollector = errorsCollector;
        _defaultMappingPolicy = defaultMappingPolicy;
    }

    /// <summary>
    /// Обрабатывает семейство свойств.
    /// </summary>
    /// <param name="family">Семейство свойств.</param>
    /// <param name="builder">Построитель объекта передачи данных семейства продукта.</param>
    /// <param name="handledProperties">Коллекция ранее обработанных свойств.</param>
    public void Handle(ReadOnlyProductFamily family, ObjectTypeDataTransferObjectBuilder builder,
        HashSet<InstanceFieldId> handledProperties)
    {
        Guard.ThrowIf.Argument.IsNull(builder);
        Guard.ThrowIf.Argument.IsNull(handledProperties);

        // The set is shared across families and passes, so a field id that was already handled is
        // skipped.
        foreach (var property in family.GetProperties())
        {
            if (handledProperties.Contains(property.FieldId))
            {
                continue;
            }

            // A handler with no policy maps everything. Otherwise, a property is allowed by its
            // family facade plus data field id.
            if (_defaultMappingPolicy is not null)
            {
                var dataFieldId = new FamilyFieldId(family.FamilyDescription.FacadeId, property.FieldId.DataFieldId);
                if (!_defaultMappingPolicy.AllowsMapping(dataFieldId))
                {
                    continue;
                }
            }

            // A property is recorded only when the handler accepts it, so a later pass can retry
            // properties that were declined.
            if (_propertyHandler.TryHandle(builder, property, family.FamilyDescription,
                    _errorsCollector))
            {
                handledProperties.Add(property.FieldId);
            }
        }
    }
}
