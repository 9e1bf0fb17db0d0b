using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.VentilationData.FacadeComparers;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.VentilationData
{
    //имя вывести в свойстве GUID - GUID наследника общей абстракции
    
    // Ид -> имя семейства в dll
    [PredefinedFamily("{5673DC57-57BF-4578-827F-AD0AC9DF94CA}", "MinimumAllowableCrossSectionalArea")]
    //в атрибуте указать тип компаратора который будет переопределять сравнение фасадов
    [FacadeComparer(typeof(MinimumAllowableCrossSectionalAreaEqualityComparer))]
    [TsInterface(Kind = TsInterfaceKind.EntityFacade)]
    public interface IMinimumAllowableCrossSectionalArea : IVentilationCalculatedFamily, ISingleFamilyFacade
    {
        /// <summary>
        /// Мин. дост. сечение
        /// </summary>
        [FamilyProperty(nameof(MinimumAllowableCrossSectionalArea), "MinimumAllowableCrossSectionalArea", "Ventilation", PropertyEditMode.ReadOnly)]
        Area MinimumAllowableCrossSectionalArea { get; }

        
    }
}
