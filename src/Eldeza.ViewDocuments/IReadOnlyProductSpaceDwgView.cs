namespace Eldeza.ViewDocuments;

/// <summary>
/// Read-only drawing view of a product's model space.
/// </summary>
public interface IReadOnlyProductSpaceDwgView : IReadOnlyProductDwgView
{
}
