using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.TableView.Render;

public sealed partial class ConcurrentDocumentationRegisterRenderStructureComposer
{
    /// <summary>
    /// Строит таблицу реестра построителем, зарегистрированным для типа входных данных.
    /// </summary>
    private DocumentationRegisterTable NewTable(DocumentationRegisterFillInput input)
    {
        return _tableBuilders[input.GetType()].Build(input);
    }
}
