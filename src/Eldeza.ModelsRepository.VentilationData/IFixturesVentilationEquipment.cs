using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.VentilationData.FacadeComparers;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.VentilationData
{
    //имя вывести в свойстве GUID - GUID наследника общей абстракции
    // Ид -> имя семейства в dll
    [PredefinedFamily("{062EA363-9D92-49A4-9BF4-DAB0841A0B5E}", "FixturesVentilationEquipment")]
    //в атрибуте указать тип компаратора который будет переопределять сравнение фасадов
    [FacadeComparer(typeof(FixturesVentilationEquipmentEqualityComparer))]
    [TsInterface(Kind = TsInterfaceKind.EntityFacade)]
    public interface IFixturesVentilationEquipment : IVentilationEquipmentForCalculations, ISingleFamilyFacade
    {
        /// <summary>
        /// Длина
        /// </summary>
        [FamilyProperty(nameof(Length), "Length", "FixturesVentilationEquipment", PropertyEditMode.ReadOnly)]
        Distance Length { get; }
        
        /// <summary>
        /// Потери напора на зависимости объемного расхода
        /// </summary>
        [FamilyProperty(nameof(PressureLossOnVolumetricFlowDependence), "PressureLossGraph", "FixturesVentilationEquipment", PropertyEditMode.ReadOnly)]
        IReadOnlyList<VolumetricFlowPressurePair> PressureLossOnVolumetricFlowDependence { get; }
    }
}
