using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.TableView.Render;

/// <summary>
/// Компонует структуру отрисовки реестра документации.
/// </summary>
public interface IConcurrentDocumentationRegisterRenderStructureComposer
{
    /// <summary>
    /// Компонует реестр по его входным данным.
    /// </summary>
    TableRenderStructure Compose(DocumentationRegisterFillInput input);
}
