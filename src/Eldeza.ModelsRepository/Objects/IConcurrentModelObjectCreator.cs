using Eldeza.Interceptors.Enhancement.ConcurrentFoundation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Objects;

/// <summary>
/// Marked Concurrent, so implementations are expected to serve calls from several threads.
/// </summary>
[Concurrent]
public interface IConcurrentModelObjectCreator
{
	/// <summary>
	/// Creates a new model object and populates fields of its data using <paramref name="dataDescriptor"/> and <paramref name="id"/>.
	/// </summary>
	/// <param name="connection">A data access of a connected models repository.</param>
	/// <param name="dataDescriptor">Provides a data associated with a type of the created object.</param>
	/// <param name="id">An identifier of the created model object.</param>
	/// <returns>A model object to work within a connected models repository.</returns>
	public IRepositoryObject NewModelObject(
		IRepositoryConnectionDataAccess connection,
		IDataDescriptor dataDescriptor,
		InstanceId id);
}
