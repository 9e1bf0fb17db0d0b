using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.VentilationData.FacadeComparers;

namespace Eldeza.ModelsRepository.VentilationData
{
    //имя вывести в свойстве GUID - GUID наследника общей абстракции
    // Ид -> имя семейства в dll
    [PredefinedFamily("{0D3656B0-1469-4529-8CFB-E1E9BB10B7E2}", "CalculatedSpeed")]
    //в атрибуте указать тип компаратора который будет переопределять сравнение фасадов
    [FacadeComparer(typeof(CalculatedSpeedEqualityComparer))]
    //доступ к семейству с ограничениями
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
    [TsInterface(Kind = TsInterfaceKind.EntityFacade)]
    public interface ICalculatedSpeed : IVentilationCalculatedFamily, ISingleFamilyFacade
    {
        /// <summary>
        /// Расчетная скорость
        /// </summary>
        [FamilyProperty(nameof(CalculatedSpeed), "CalculatedSpeed", "Ventilation", PropertyEditMode.ReadOnly)]
        Speed CalculatedSpeed { get; }

    }
}
