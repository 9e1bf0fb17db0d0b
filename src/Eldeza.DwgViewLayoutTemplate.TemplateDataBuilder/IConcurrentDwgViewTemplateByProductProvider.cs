using Eldeza.ModelsRepository.Products;

namespace Eldeza.DwgViewLayoutTemplate.TemplateDataBuilder
{
    /// <summary>
    /// Builds the view design template a DWG view template product describes.
    /// </summary>
    public interface IConcurrentDwgViewTemplateByProductProvider
    {
        ViewDesignTemplate GetViewTemplate(IReadOnlyProduct templateProduct);
    }
}
