using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.BasicData.Constructions
{
    /// <summary>
    /// Семейство конструкции.
    /// </summary>
    public interface IConstruction : ISingleFamilyFacade,
                                     IProductFilter,
                                     IAuxiliaryGraphics
    {
        /// <summary>
        /// Номер конструкции.
        /// </summary>
        [FamilyProperty(nameof(Number), "ConstructionNumber", "Construction", PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        string Number { get; }

        /// <summary>
        /// Наименование конструкции.
        /// </summary>
        [FamilyProperty(nameof(Name), "ConstructionName", "Construction", PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        string Name { get; }
    }
}
