using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.JointElementsSelectionProfile.CommandHandlers;

/// <summary>
/// Фабрика объектов, которые содержат наименования типов соединительных элементов.
/// </summary>
internal static class JointElementTypeNamesFactory
{
    /// <summary>
    /// Создаёт объект, который содержит наименования типов соединительных элементов.
    /// </summary>
    /// <param name="facadeSchema">Объект, предоставляющий доступ к схеме предопределённых семейств.</param>
    /// <param name="elementTypes">Коллекция типов соединительных элементов.</param>
    /// <returns>Объект, который содержит наименования типов соединительных элементов.</returns>
    public static JointElementTypeNames Create(
        IConcurrentFamilyFacadeSchema facadeSchema, 
        ConstantList<SelectionProfileJointElementType> elementTypes)
    {
        Guard.ThrowIf.Argument.IsNull(facadeSchema, nameof(facadeSchema));
        // A default, uninitialised list is rejected; an empty list is allowed and gives an empty
        // dictionary.
        Guard.ThrowIf.Argument.IsStructNotInitialized(elementTypes.IsValid, nameof(elementTypes));

        // Each type is keyed by itself, so duplicate types in the list would give duplicate keys.
        ConstantDictionary<SelectionProfileJointElementType, string> namesByTypes = elementTypes.ToConstantDictionary(
            elementType => elementType,
            elementType => facadeSchema.GetPredefinedFamilyDescription(elementType.EquipmentFacadeId).Name);

        // The unknown-type string is the name returned for types missing from this dictionary.
        return new JointElementTypeNames(namesByTypes, Resources.Strings.UnknownJointElementType);
    }
}
