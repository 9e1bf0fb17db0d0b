namespace Eldeza.ModelsRepository.SpaceModel;

/// <summary>
/// Marks a provider of connection points of products and product instances, placed in the model;
/// its members are on <see cref="IConcurrentConnectionPointInstanceFromRepositoryProvider"/>, since the
/// container's name check wants every member interface of a shared component named "IConcurrent".
/// </summary>
public interface IConnectionPointInstanceFromRepositoryProvider
{
}
