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
    [PredefinedFamily("57130BBC-78E5-4886-B566-E3D111BB6609", "VentilationPlug")]
    //в атрибуте указать тип компаратора который будет переопределять сравнение фасадов
    [FacadeComparer(typeof(PlugVentilationEquipmentEqualityComparer))]
    [TsInterface(Kind = TsInterfaceKind.EntityFacade)]
    public interface IPlugVentilationEquipment : IVentilationEquipmentForCalculations, ISingleFamilyFacade

{
        /// <summary>
        /// Эквивалентный диаметр
        /// </summary>
        [FamilyProperty(nameof(EquivalentDiameter), "EquivalentDiameter", "VentilationPlug", PropertyEditMode.Editable)]
        Length EquivalentDiameter{ get; }
    }
}
