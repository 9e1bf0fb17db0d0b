using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.ModelsRepository.VentilationData
{
    //имя вывести в свойстве GUID - GUID наследника общей абстракции
    
    [TsInterface(Kind = TsInterfaceKind.EntityFacade)]
    public interface IAirConsumption : IVentilationCalculatedFamily
    {
        /// <summary>
        /// Расход воздуха
        /// </summary>
        [FamilyProperty(nameof(AirConsumption), "AirConsumption", "Ventilation", PropertyEditMode.ReadOnly)]
        VolumetricFlow AirConsumption { get; }

        
    }
}
