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
    [PredefinedFamily("{97DAF32D-52AB-49A2-896F-C81D3446BB91}", "CrossVentilationEquipment")]
    //в атрибуте указать тип компаратора который будет переопределять сравнение фасадов
    [FacadeComparer(typeof(CrossVentilationEquipmentEqualityComparer))]
    [TsInterface(Kind = TsInterfaceKind.EntityFacade)]
    public interface ICrossVentilationEquipment : IVentilationEquipmentForCalculations, ISingleFamilyFacade
    {
        /// <summary>
        /// Угол ответвления
        /// </summary>
        [FamilyProperty(nameof(BranchAngle), "BranchAngle", "CrossVentilationEquipment", PropertyEditMode.ReadOnly)]
        PrincipalAngle BranchAngle { get; }
                
        /// <summary>
        /// Длина участка магистрали
        /// </summary>
        [FamilyProperty(nameof(TrunkLength), "TrunkLength", "CrossVentilationEquipment", PropertyEditMode.ReadOnly)]
        Length TrunkLength { get; }

        /// <summary>
        /// Длина участка ответвления
        /// </summary>
        [FamilyProperty(nameof(BranchLength), "BranchLength", "CrossVentilationEquipment", PropertyEditMode.ReadOnly)]
        Length BranchLength { get; }

        /// <summary>
        /// Расстояние до пересечения
        /// </summary>
        [FamilyProperty(nameof(DistanceToIntersection), "DistanceToIntersection", "CrossVentilationEquipment", 
            PropertyEditMode.ReadOnly,
            clarification: "DistanceToIntersectionClarification")]
        Distance DistanceToIntersection { get; }
    }
}
