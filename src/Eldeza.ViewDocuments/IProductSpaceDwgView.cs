namespace Eldeza.ViewDocuments;

/// <summary>
/// Writable drawing view of a product's model space (3D view, projection or documentation sheet).
/// </summary>
public interface IProductSpaceDwgView : IProductDwgView
{
}
