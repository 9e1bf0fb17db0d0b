using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

/// <summary> Класс содержит данные, применимые к таблице регистрации изменений документации расположенной в штампе. </summary>
/// <typeparam name="TRegisterInStamp"> Тип фасад этой таблицы. </typeparam>
/// <typeparam name="TTemplates"> Тип данных шаблона используемого для таблицы. </typeparam>
public interface IDocumentationRegisterInStampData<out TRegisterInStamp, out TTemplates>
    : ITableInStampData<TRegisterInStamp>
    where TRegisterInStamp : class, IDocumentationRegisterInStamp
    where TTemplates : class
{
    /// <summary> Контент таблицы </summary>
    IDataCacheEntry<DocumentationRegisterContent> Content { get; }
    /// <summary> Шаблоны для отображения таблицы. </summary>
    IDataCacheEntry<TTemplates> Templates { get; }
}
