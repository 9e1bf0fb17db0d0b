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
    [PredefinedFamily("{E4BBED66-112A-4C55-B231-6F36448B3ECF}", "TeeVentilationEquipment")]
    //в атрибуте указать тип компаратора который будет переопределять сравнение фасадов
    [FacadeComparer(typeof(TeeVentilationEquipmentEqualityComparer))]
    [TsInterface(Kind = TsInterfaceKind.EntityFacade)]
    public interface ITeeVentilationEquipment : IVentilationEquipmentForCalculations, ISingleFamilyFacade
{
        /// <summary>
        /// Угол ответвления
        /// </summary>
        [FamilyProperty(nameof(BranchAngle), "BranchAngle", "TeeVentilationEquipment", PropertyEditMode.ReadOnly)]
        PrincipalAngle BranchAngle { get; }

        /// <summary>
        /// Длина участка магистрали
        /// </summary>
        [FamilyProperty(nameof(TrunkLength), "TrunkLength", "TeeVentilationEquipment", PropertyEditMode.ReadOnly)]
        Length TrunkLength { get; }

        /// <summary>
        /// Длина участка ответвления
        /// </summary>
        [FamilyProperty(nameof(BranchLength), "BranchLength", "TeeVentilationEquipment", PropertyEditMode.ReadOnly)]
        Length BranchLength { get; }

        /// <summary>
        /// Расстояние до пересечения
        /// </summary>
        [FamilyProperty(nameof(DistanceToIntersection), "DistanceToIntersection", "TeeVentilationEquipment", 
            PropertyEditMode.ReadOnly,
            clarification: "DistanceToIntersectionClarification")]
        Distance DistanceToIntersection { get; }
}
}
