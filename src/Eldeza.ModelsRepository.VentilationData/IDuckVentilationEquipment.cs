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
    [PredefinedFamily("{999669D9-6077-428B-BA53-EAAA0C671F53}", "Duck")]
    //в атрибуте указать тип компаратора который будет переопределять сравнение фасадов
    [FacadeComparer(typeof(DuckVentilationEquipmentEqualityComparer))]
    [TsInterface(Kind = TsInterfaceKind.EntityFacade)]
    public interface IDuckVentilationEquipment : IVentilationEquipmentForCalculations, ISingleFamilyFacade
    {
        /// <summary>
        /// Длина
        /// </summary>
        [FamilyProperty(nameof(Length), "Length", "Duck", PropertyEditMode.ReadOnly)]
        Length Length { get; }
        
        /// <summary>
        /// Сдвиг
        /// </summary>
        [FamilyProperty(nameof(Shift), "Shift", "Duck", PropertyEditMode.ReadOnly)]
        Length Shift { get; }

        /// <summary>
        /// Угол отвода
        /// </summary>
        [FamilyProperty(nameof(Angle), "Angle", "Duck", PropertyEditMode.ReadOnly)]
        PrincipalAngle Angle { get; }

        /// <summary>
        /// Высота сечения воздуховода
        /// </summary>
        [FamilyProperty(nameof(ProfileHeight), "ProfileHeight", "Duck", PropertyEditMode.ReadOnly)]
        Length ProfileHeight { get; }

        /// <summary>
        /// Ширина сечения воздуховода
        /// </summary>
        [FamilyProperty(nameof(ProfileWidth), "ProfileWidth", "Duck", PropertyEditMode.ReadOnly)]
        Length ProfileWidth { get; }
    }
}
