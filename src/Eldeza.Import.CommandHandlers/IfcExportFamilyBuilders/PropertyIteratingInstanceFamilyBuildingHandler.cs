using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.Utils;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;

/// <summary>
/// Обработчик построения семейства с итерацией по свойствам семейства.
/// </summary>
internal sealed class PropertyIteratingInstanceFamilyBuildingHandler
{
    private readonly IInstancePropertyBuildingHandler _propertyHandler;
    private readonly IErrorsCollector _errorsCollector;
    private readonly IIfcDefaultPropertyMappingPolicy? _defaultMappingPolicy;

    /// <summary>
    /// Инициализирует экземпляр класса.
    /// </summary>
    /// <param name="propertyHandler">Обработчик построения свойства экземпляра объекта передачи данных.</param>
    /// <param name="errorsCollector">Сборщик ошибок.</param>
    /// <param name="defaultMappingPolicy">Политика использования сопоставлений IFC по умолчанию.
    /// Если не указана, используются все сопоставления.</param>
    public PropertyIteratingInstanceFamilyBuildingHandler(
        IInstancePropertyBuildingHandler propertyHandler,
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
    /// <param name="context">Контекст построения семейств экземпляра объекта.</param>
    /// <param name="family">Семейство, для которого строится семейство экземпляра объекта передачи данных.</param>
    /// <param name="handledProperties">Коллекция ранее обработанных свойств.</param>
    public void Handle(InstanceFamilyBuildingContext context, IReadOnlyFamily family,
        HashSet<InstanceFieldId> handledProperties)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(family);
        Guard.ThrowIf.Argument.IsNull(handledProperties);
        
        // The set is shared across families and passes, so a property with the same field id seen
        // again is skipped.
        foreach (var property in family.GetProperties())
        {
            if (handledProperties.Contains(property.FieldId))
            {
                continue;
            }

            // A handler with no policy maps every property. With a policy, a property is checked
            // by its family facade and data field before it is handled.
            if (_defaultMappingPolicy is not null)
            {
                var dataFieldId = new FamilyFieldId(family.FamilyDescription.FacadeId, property.FieldId.DataFieldId);
                if (!_defaultMappingPolicy.AllowsMapping(dataFieldId))
                {
                    continue;
                }
            }

            // A property is marked as handled only on success. If it fails or is declined, a later
            // pass may still handle it.
            if (_propertyHandler.TryHandle(context, property, family.FamilyDescription, _errorsCollector))
            {
                handledProperties.Add(property.FieldId);
            }
        }
    }
}
