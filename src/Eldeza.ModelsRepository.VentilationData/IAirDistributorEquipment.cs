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
    // Ид -> имя семейства в dll
    [PredefinedFamily("{CF77DAAE-E280-4F6C-9D1B-DDC589F21E4C}", "AirDistributorEquipment")]
    //в атрибуте указать тип компаратора который будет переопределять сравнение фасадов
    [FacadeComparer(typeof(AirDistributorEquipmentEqualityComparer))]
    [TsInterface(Kind = TsInterfaceKind.EntityFacade)]
    public interface IAirDistributorEquipment : IVentilationEquipmentForCalculations, ISingleFamilyFacade
    {
        /// <summary>
        /// Потерь напора при подаче воздуха на входе в воздухораспределитель
        /// </summary>
        [FamilyProperty(nameof(PressureLossOnVolumetricFlowDependenceInflow), "AirSupplyPressureLossGraph", "AirDistributorEquipment", PropertyEditMode.ReadOnly)]
        IReadOnlyList<VolumetricFlowPressurePair> PressureLossOnVolumetricFlowDependenceInflow { get; }

        /// <summary>
        /// Потери напора при выбросе воздуха на входе в воздухораспределитель
        /// </summary>
        [FamilyProperty(nameof(PressureLossOnVolumetricFlowDependenceExhaust), "AirRemovalPressureLossGraph", "AirDistributorEquipment", PropertyEditMode.ReadOnly)]
        IReadOnlyList<VolumetricFlowPressurePair> PressureLossOnVolumetricFlowDependenceExhaust { get; }

        /// <summary>
        /// Эквивалентный диаметр
        /// </summary>
        [FamilyProperty(nameof(EquivalentDiameter), "EquivalentDiameter", "AirDistributorEquipment", PropertyEditMode.Editable)]
        Length EquivalentDiameter { get; }
    }
}
