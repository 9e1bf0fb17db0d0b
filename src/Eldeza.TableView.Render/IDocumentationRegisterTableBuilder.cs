using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.TableView.Render;

/// <summary>
/// Строит промежуточное представление реестра документации.
/// </summary>
public interface IDocumentationRegisterTableBuilder
{
    /// <summary>
    /// Тип входных данных, которые принимает построитель.
    /// </summary>
    Type InputType { get; }

    /// <summary>
    /// Строит таблицу реестра по входным данным типа <see cref="InputType" />.
    /// </summary>
    DocumentationRegisterTable Build(DocumentationRegisterFillInput input);
}
