using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Basic.Events.InsertProductInstance;

/// <summary>
/// A command that places an instance in a product view.
/// </summary>
public interface IPlaceInView
{
    /// <summary>
    /// The view the instance is placed in.
    /// </summary>
    ViewId ViewId { get; }
}
