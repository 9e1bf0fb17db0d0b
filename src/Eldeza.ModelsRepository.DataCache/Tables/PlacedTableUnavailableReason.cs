namespace Eldeza.ModelsRepository.DataCache.Tables;

/// <summary> Причины, по которым табличное представление недоступно для отрисовки. </summary>
public enum PlacedTableUnavailableReason
{
    /// <summary> Представление, из которого берется таблица, не найдено. </summary>
    SourceViewNotFound,

    /// <summary> Профиль таблицы, который не может быть создан. </summary>
    ProfileNotFound,

    /// <summary> Шаблон таблицы ещё не загружен. </summary>
    TemplateNotCaptured,

    /// <summary> Нет подходящих колонок для вывода таблицы. </summary>
    NoDocumentColumns,

    /// <summary> Таблица регистрации ещё не попала в набор документации. </summary>
    DocumentationRegisterNotInSet,

    /// <summary> Шаблон таблицы регистрации не найден. </summary>
    DocumentationRegisterTemplateNotFound,
}
