using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.CloningPreprocessing;

namespace Eldeza.ServerUtils.CloningAdapters;

/// <summary>Представляет объект, способный определить, возможно ли клонирование экземпляра.</summary>
public interface IClonedProductInstanceValidator
{
	/// <summary>Возвращает <see langword="true"/>, если клонирование экземпляра возможно, иначе <see langword="false"/>.</summary>
	bool CanClone(IReadOnlyProductInstance cloneSource, InsertionDetails details, IRepositoryReadAccess readAccess, ICloneCandidates cloneCandidates, [MaybeNullWhen(true)] out string? errorDescription);
}
