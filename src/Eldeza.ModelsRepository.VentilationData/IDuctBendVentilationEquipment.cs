using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.VentilationData.FacadeComparers;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.VentilationData
{
    //имя вывести в свойстве GUID - GUID наследника общей абстракции
    // Ид -> имя семейства в dll
    [PredefinedFamily("{323E5A9B-4E76-45BD-9A02-15C68B6E1ABC}", "DuctBend")]
    //в атрибуте указать тип компаратора который будет переопределять сравнение фасадов
    [FacadeComparer(typeof(DuctBendVentilationEquipmentEqualityComparer))]
    [TsInterface(Kind = TsInterfaceKind.EntityFacade)]
    public interface IDuctBendVentilationEquipment : IVentilationEquipmentForCalculations, ISingleFamilyFacade
    {
        /// <summary>
        /// Радиус закругления
        /// </summary>
        [FamilyProperty(nameof(RoundingRadius), "RoundingRadius", "DuctBend", PropertyEditMode.ReadOnly)]
        Length RoundingRadius { get; }

        /// <summary>
        /// Угол отвода
        /// </summary>
        [FamilyProperty(nameof(Angle), "Angle", "DuctBend", PropertyEditMode.ReadOnly)]
        PrincipalAngle Angle { get; }

        /// <summary>
        /// Высота сечения воздуховода
        /// </summary>
        [FamilyProperty(nameof(ProfileHeight), "ProfileHeight", "DuctBend", PropertyEditMode.ReadOnly)]
        Length ProfileHeight { get; }

        /// <summary>
        /// Ширина сечения воздуховода
        /// </summary>
        [FamilyProperty(nameof(ProfileWidth), "ProfileWidth", "DuctBend", PropertyEditMode.ReadOnly)]
        Length ProfileWidth { get; }
    }
}
