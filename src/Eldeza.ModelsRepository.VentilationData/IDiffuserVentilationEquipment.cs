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
    [PredefinedFamily("{86B2D1DE-8BD9-4C55-83F9-B695B7479406}", "VentilationDiffuser")]
    //в атрибуте указать тип компаратора который будет переопределять сравнение фасадов
    [FacadeComparer(typeof(DiffuserVentilationEquipmentEqualityComparer))]
    [TsInterface(Kind = TsInterfaceKind.EntityFacade)]
    public interface IDiffuserVentilationEquipment : IVentilationEquipmentForCalculations, ISingleFamilyFacade
    {
        /// <summary>
        /// Длина
        /// </summary>
        [FamilyProperty(nameof(Length), "Length", "VentilationDiffuser", PropertyEditMode.ReadOnly)]
        Distance Length { get; }

        /// <summary>
        /// Эквивалентный диаметр первого торца
        /// </summary>
        [FamilyProperty(nameof(FirstEndEquivalentDiameter), "FirstEndEquivalentDiameter", "VentilationDiffuser", PropertyEditMode.ReadOnly)]
        Length FirstEndEquivalentDiameter { get; }

        /// <summary>
        /// Эквивалентный диаметр второго торца
        /// </summary>
        [FamilyProperty(nameof(SecondEndEquivalentDiameter), "SecondEndEquivalentDiameter", "VentilationDiffuser", PropertyEditMode.ReadOnly)]
        Length SecondEndEquivalentDiameter { get; }
    }
}
