using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Фасад для доступа к параметрам вида документа.
    /// </summary>
    [PredefinedFamily("{352CFC87-EDB9-4FA5-8F0F-FE60F02F5CE4}", "DwgViewParameters")]
    [FacadeComparer(typeof(DwgViewParametersEqualityComparer))]
    public interface IDwgViewParameters:
        IViewDocumentFamily,
        ISingleFamilyFacade
    {
        /// <summary>
        /// Получает масштаб вида.
        /// </summary>
        [FamilyProperty("ViewScale", "Scale", "ViewParameters", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
        double ViewScale { get; }

        /// <summary>
        /// Получает имя DWG файла, по которому сгенерирован вид.
        /// </summary>
        [FamilyProperty("DwgFileName", "DwgFileName", "ViewParameters", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
        string DwgFileName { get; }

        /// <summary>
        /// Получает масштаб вида документа.
        /// </summary>
        [FamilyProperty("DocumentScale_V2", "DocumentScale", "ViewParameters", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        PositiveScalar DocumentScale { get; }
    }
}
