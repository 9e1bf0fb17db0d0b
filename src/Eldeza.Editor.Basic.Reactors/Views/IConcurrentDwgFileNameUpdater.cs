using Eldeza.ModelsRepository.Views;

namespace Eldeza.Editor.Basic.Reactors.Views;

/// <summary>
/// Gives a view the drawing file name its id and projection flag make.
/// </summary>
public interface IConcurrentDwgFileNameUpdater
{
    /// <summary>
    /// Sets the file name of <paramref name="view"/>; false when the view lacks the families it needs.
    /// </summary>
    bool TryHandle(IProductView view);
}
