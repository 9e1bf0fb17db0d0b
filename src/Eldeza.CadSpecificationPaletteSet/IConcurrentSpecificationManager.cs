using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadSpecificationPaletteSet;

/// <summary>
/// Shows a specification view in the project's specification palette and closes the palette when
/// the view on display is removed.
/// </summary>
public interface IConcurrentSpecificationManager
{
    void ShowSpecificationFor(ViewId specificationViewId);

    void RemoveSpecificationView(ViewId specificationViewId);
}
