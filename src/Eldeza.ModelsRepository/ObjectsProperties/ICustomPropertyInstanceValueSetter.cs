/*
 * Writes a custom property value through a repository write access and reports a forced read-only
 * check.
 */
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.ModelsRepository.ObjectsProperties;

public interface ICustomPropertyInstanceValueSetter
{
	public bool IsReadOnlyForced();
	
	public void SetValue(object? value, RepositoryWriteAccess writeAccess);
}
