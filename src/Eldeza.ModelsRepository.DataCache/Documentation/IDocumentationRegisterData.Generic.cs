using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

/// <summary>
///     Базовый интерфейс данных графического объекта таблицы регистрации изменений документации.
/// </summary>
public interface
    IDocumentationRegisterData<out TRegister, out TTemplates> : IDocumentationRegisterData,
        IDrawableFamilyData<TRegister>
    where TRegister : class, IDocumentationRegister
    where TTemplates : class
{
    /// <summary> Шаблоны для отображения таблицы. </summary>
    IDataCacheEntry<TTemplates> Templates { get; }
}
