using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ServerUtils.CloningPreprocessing;

/// <summary>Представляет набор объектов репозитория, среди которых у исходда клонирования есть цели клонирования.</summary>
public interface ICloneCandidates
{
	/// <summary>Возвращает <see langword="true"/>, если во множестве кандидатов есть <paramref name="repositoryObject"/>, иначе <see langword="false"/>.</summary>
	bool Contains(IReadOnlyRepositoryObject repositoryObject);
	
	/// <summary>Возвращает <see langword="true"/>, если <paramref name="repositoryObject"/> может быть клонирован, иначе <see langword="false"/>.</summary>
	bool CanBeCloned(IReadOnlyRepositoryObject repositoryObject);
}
