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
    [PredefinedFamily("{D3683782-9200-44CE-B11C-F2F970B44512}", "PressureLoss")]
    //в атрибуте указать тип компаратора который будет переопределять сравнение фасадов
    [FacadeComparer(typeof(PressureLossEqualityComparer))]
    [TsInterface(Kind = TsInterfaceKind.EntityFacade)]
    public interface IPressureLoss : ISingleFamilyFacade
    {
        /// <summary>
        /// Потери напора
        /// </summary>
        [FamilyProperty(nameof(PressureLoss), "PressureLoss", "Ventilation", PropertyEditMode.ReadOnly)]
        Pascal PressureLoss { get; }

        
    }
}
