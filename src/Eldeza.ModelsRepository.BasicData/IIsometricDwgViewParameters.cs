using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Фасад для доступа к параметрам вида документа.
    /// </summary>
    [PredefinedFamily("{96DF03D6-4B10-4475-81ED-0AA64B8E45BA}", "IsometricDwgViewParameters")]
    [FacadeComparer(typeof(IsometricDwgViewParametersEqualityComparer))]
    public interface IIsometricDwgViewParameters : IViewDocumentFamily, ISingleFamilyFacade
    {
        /// <summary>
        /// Получает матрицу проекции.
        /// </summary>
        [FamilyProperty
        (
            "CameraDirection", 
            "CameraDirection", 
            "ViewParameters", 
            PropertyEditMode.ReadOnly, 
            null, 
            LockState.AlwaysLock
        )]
        ProjectionTransformationMatrix ProjectionTransformationMatrix { get; }

        /// <summary>
        /// Контролирует возможность отображения вспомогательной графики.
        /// </summary>
        [FamilyProperty
        (
            "HideTraceInternals", 
            "HideAuxiliaryGraphics", 
            "ViewParameters", 
            PropertyEditMode.ReadOnly, 
            null, 
            LockState.AlwaysLock, 
            "HideAuxiliaryGraphicsClarification"
        )]
        bool HideAuxiliaryGraphics { get; }
    }
}
