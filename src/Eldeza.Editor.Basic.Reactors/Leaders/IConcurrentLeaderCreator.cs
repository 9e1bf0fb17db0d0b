using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.Editor.Basic.Reactors.Leaders;

/// <summary>
/// Adds a leader of a given type to a view, bound to a product instance or placed at global positions.
/// </summary>
internal interface IConcurrentLeaderCreator
{
    /// <summary>
    /// Adds the leader to the view; a valid instance id binds its position to that instance, else the positions are
    /// taken as global. A name, when given, is the leader family's name.
    /// </summary>
    void Create(IRepositoryReadAccess access, IProductView view, LeaderType type, ProductInstanceId boundProductInstanceId,
        in LeaderPositionParameters position, string? name = null);
}
