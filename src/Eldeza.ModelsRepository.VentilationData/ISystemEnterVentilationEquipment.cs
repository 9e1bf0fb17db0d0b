using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.ModelsRepository.VentilationData.FacadeComparers;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.VentilationData
{
    //имя вывести в свойстве GUID - GUID наследника общей абстракции
    // Ид -> имя семейства в dll
    [PredefinedFamily("{96355998-2F16-4361-9C4E-A267AE0B855D}", "VentilationSystemEnter")]
    //в атрибуте указать тип компаратора который будет переопределять сравнение фасадов
    [FacadeComparer(typeof(SystemEnterVentilationEquipmentEqualityComparer))]
    [TsInterface(Kind = TsInterfaceKind.EntityFacade)]
    public interface ISystemEnterVentilationEquipment : IVentilationEquipmentForCalculations, ISingleFamilyFacade
    {
        /// <summary>
        /// Тип системы
        /// </summary>
        [FamilyProperty("VentilationSystemType", "SystemType", "Ventilation", PropertyEditMode.ReadOnly, lockState: LockState.LockDefault)]
        VentilationSystemType SystemType { get; }

        /// <summary>
        /// Максимальная скорость потока в системе
        /// </summary>
        [FamilyProperty("VentilationSystemMaxSpeed", "MaxAirSpeed", "Ventilation", PropertyEditMode.ReadOnly, lockState: LockState.LockDefault)]
        Speed MaxSpeed { get; }

        /// <summary>
        /// Температура движущегося воздуха в системе
        /// </summary>
        [FamilyProperty("VentilationSystemAirTemperature", "AirTemperature", "Ventilation", PropertyEditMode.ReadOnly, lockState: LockState.LockDefault)]
        Temperature AirTemperature { get; } 

        /// <summary>
        /// Эквивалентный диаметр
        /// </summary>
        [FamilyProperty(nameof(EquivalentDiameter), "EquivalentDiameter", "Ventilation", PropertyEditMode.Editable)]
        Length EquivalentDiameter { get; }
              
        /// <summary>
        /// Цвета различных диапазонов скоростей потока в системе
        /// </summary>
        [FamilyProperty(nameof(ColorTable), "ColorTable", "Ventilation", PropertyEditMode.ReadOnly)]
        IReadOnlyList<SpeedColorPair> ColorTable { get; }
    }
}
