using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.VentilationData
{
    /// <summary>
    /// Расчётный расход воздуха: расход, который получен расчётом вентиляционной системы.
    /// </summary>
    [PredefinedFamily("{0858ECAA-E113-457E-8DBA-6FD80B812929}", "CalculatedAirConsumption")]
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
    [TsInterface(Kind = TsInterfaceKind.EntityFacade)]
    public interface ICalculatedAirConsumption : IAirConsumption, ISingleFamilyFacade
    {
    }
}
