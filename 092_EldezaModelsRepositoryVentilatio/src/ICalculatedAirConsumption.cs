using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.VentilationData
{
    /// <summary>
    /// Расчётный расход воздуха: расход, полученный аэродинамическим расчётом.
    /// </summary>
    [PredefinedFamily("{5B0E7C52-8D4F-4A51-9A3E-2C6F1D8B4E70}", "CalculatedAirConsumption")]
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
    [TsInterface(Kind = TsInterfaceKind.EntityFacade)]
    public interface ICalculatedAirConsumption : IAirConsumption, ISingleFamilyFacade
    {
    }
}
