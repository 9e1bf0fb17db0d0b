using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.VentilationData.FacadeComparers;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.VentilationData
{
    //имя вывести в свойстве GUID - GUID наследника общей абстракции
    //можно задать свое имя
    // Ид -> имя семейства в dll
    [PredefinedFamily("{067ECD4F-2824-4107-8FC4-03BB29E29ECF}", "LinearVentilationEquipment")]
    //в атрибуте указать тип компаратора который будет переопределять сравнение фасадов
    [FacadeComparer(typeof(LinearVentilationEquipmentEqualityComparer))]
    [TsInterface(Kind = TsInterfaceKind.EntityFacade)]
    public interface ILinearVentilationEquipment : IVentilationEquipmentForCalculations, ISingleFamilyFacade
    {
        /// <summary>
        /// Эквивалентный диаметр
        /// </summary>
        [FamilyProperty(nameof(EquivalentDiameter), "EquivalentDiameter", "LinearVentilationEquipment", PropertyEditMode.ReadOnly)]
        Length EquivalentDiameter { get; }

        /// <summary>
        /// Абсолютная шероховатость
        /// </summary>
        [FamilyProperty(nameof(AbsoluteRoughness), "AbsoluteRoughness", "LinearVentilationEquipment", PropertyEditMode.ReadOnly)]
        Length AbsoluteRoughness { get; }

        /// <summary>
        /// Длина участка 
        /// </summary>
        [FamilyProperty(nameof(Length), "Length", "LinearVentilationEquipment", PropertyEditMode.ReadOnly)]
        Distance Length { get; }
    }
}
