using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.ModelsRepository.Cloning;

/// <summary>
/// Fills a product view cloned from another with what the view's own kind needs.
/// </summary>
public interface IProductViewCloner
{
    void Clone(IReadOnlyProductView sourceView, IReadOnlyProductView clonedView, CloningParameters cloningParameters);
}
