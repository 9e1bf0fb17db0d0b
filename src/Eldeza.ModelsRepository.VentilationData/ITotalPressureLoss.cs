using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.VentilationData.FacadeComparers;

namespace Eldeza.ModelsRepository.VentilationData
{
    //имя вывести в свойстве GUID - GUID наследника общей абстракции
    
    // Ид -> имя семейства в dll
    [PredefinedFamily("{3A94045D-E587-4146-8138-B1F9F36BEB29}", "TotalPressureLoss")]
    //в атрибуте указать тип компаратора который будет переопределять сравнение фасадов
    [FacadeComparer(typeof(TotalPressureLossEqualityComparer))]
    [TsInterface(Kind = TsInterfaceKind.EntityFacade)]
    public interface ITotalPressureLoss : ISingleFamilyFacade
    {
        /// <summary>
        /// Общие потери напора в контуре
        /// </summary>
        [FamilyProperty(nameof(TotalPressureLoss), "TotalPressureLoss", "Ventilation", PropertyEditMode.ReadOnly)]
        Pascal TotalPressureLoss { get; }
    }
}
