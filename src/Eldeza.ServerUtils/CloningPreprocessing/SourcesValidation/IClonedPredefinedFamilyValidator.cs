using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation;

/// <summary>Представляет объект, определяющий, возможно ли клонирование предопределённого семейства.</summary>
internal interface IClonedPredefinedFamilyValidator
{
    /// <summary>Возвращает <see langword="true"/>, если клонирование предопределённого семейства возможно, иначе <see langword="false"/>.</summary>
    bool CanCloneFamily(IReadOnlyProduct destinationProduct, ViewsCloningContext viewCloningContext, IReadOnlyPredefinedFamily newFamily, IRepositoryReadAccess connection, ICloneCandidates cloneCandidates, out string? errorDescription);
}
