namespace Eldeza.ModelsRepository.DataCache.ProductViews;

/// <summary>
///     Данные представления ссылочного документа в комплекте документации
/// </summary>
public interface IReferenceDocumentViewData : IDocumentationSetViewData
{
}
