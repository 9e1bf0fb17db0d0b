using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.VentilationData
{
    /// <summary>
    /// Заданный расход воздуха: расход, который указан для изделия, а не получен расчётом.
    /// </summary>
    [PredefinedFamily("{68CCEA53-0230-48B6-9853-0415DF243C2B}", "EditableAirConsumption")]
    [TsInterface(Kind = TsInterfaceKind.EntityFacade)]
    public interface IEditableAirConsumption : IAirConsumption, ISingleFamilyFacade
    {
    }
}
