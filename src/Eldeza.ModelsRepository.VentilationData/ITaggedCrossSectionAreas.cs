using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.VentilationData.FacadeComparers;
using Prisarix.Common.CodeConventions.Attributes;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.VentilationData
{

    // Ид -> имя семейства в dll
    [PredefinedFamily("8ADFF706-5937-46A6-B43C-32D5B80FAFD9", "TaggedCrossSectionAreas")]
    //в атрибуте указать тип компаратора который будет переопределять сравнение фасадов
    [FacadeComparer(typeof(TaggedCrossSectionAreasEqualityComparer))]
    //доступ к семейству с ограничениями
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
    [TsInterface(Kind = TsInterfaceKind.EntityFacade)]
    public interface ITaggedCrossSectionAreas : ISingleFamilyFacade
    {
        /// <summary>
        /// Коллекция тегированных площадей поперечных сечений
        /// </summary>
        [FamilyProperty("CrossSectionAreas", "TaggedCrossSectionAreas", "Ventilation", PropertyEditMode.Editable)]
        IReadOnlyList<TaggedCrossSectionArea> TaggedCrossSectionAreas { get; }
    }
}
