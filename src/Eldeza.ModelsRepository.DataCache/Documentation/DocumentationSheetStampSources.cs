using Eldeza.ModelsRepository.BasicData.Documentation;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

/// <summary>
/// Применительно только к листам, которые являются таблицами.
/// </summary>
public sealed class DocumentationSheetStampSources : IDataWithInnerEntries
{
    /// <summary>
    /// Initializes new instance of the <see cref="DocumentationSheetStampSources"/> class.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="sheetTexts"/> is <see langword="null" />; <br/>
    /// <paramref name="setTexts"/> is <see langword="null" />; <br/>
    /// <paramref name="projectTexts"/> is <see langword="null" />; <br/>
    /// <paramref name="templates"/> is <see langword="null" />.
    /// </exception>
    public DocumentationSheetStampSources(
        IDataCacheEntry<StampSourceTexts> sheetTexts,
        IDataCacheEntry<StampSourceTexts> setTexts,
        IDataCacheEntry<StampSourceTexts> projectTexts,
        IDataCacheEntry<DocumentationSetStampTemplateEntries> templates,
        DocumentationSubtype subtype)
    {
        // Constructor arguments are checked before any assignment, so a failing call leaves no
        // partly built instance.
        Guard.ThrowIf.Argument.IsNull(sheetTexts, nameof(sheetTexts));
        Guard.ThrowIf.Argument.IsNull(setTexts, nameof(setTexts));
        Guard.ThrowIf.Argument.IsNull(projectTexts, nameof(projectTexts));
        Guard.ThrowIf.Argument.IsNull(templates, nameof(templates));

        SheetTexts = sheetTexts;
        SetTexts = setTexts;
        ProjectTexts = projectTexts;
        Templates = templates;
        Subtype = subtype;
    }

    /// <summary>
    /// Источник текста штампа для каждого конкретного листа. <br/>
    /// Указатель на элемент словаря, который содержит конкретный лист, а нужный текст 
    /// для одного листа может отличаться от другого листа и даже на одном листе
    /// могут быть текст для ячеек штампа, которые располагаются на разных ЛО.
    /// </summary>
    public IDataCacheEntry<StampSourceTexts> SheetTexts { get; }
    
    /// <summary>
    /// Источник текста штампа для комплекта, к которому относится лист. <br/>
    /// Текст для того или иного листа будет запрошен только в том случае, если не удалось
    /// получить текст для одной или нескольких ячеек штампа из <see cref="SheetTexts" />.
    /// </summary>
    public IDataCacheEntry<StampSourceTexts> SetTexts { get; }
    
    /// <summary>
    /// Источник текста штампа для проекта, к которому относится лист. <br/>
    /// Текст для того или иного листа будет запрошен только в том случае, если не удалось
    /// получить текст для одной или нескольких ячеек штампа из <see cref="SheetTexts" /> или
    /// <see cref="SetTexts" />.
    /// </summary>
    public IDataCacheEntry<StampSourceTexts> ProjectTexts { get; }

    /// <summary>
    /// Источник шаблонов форматок к которым относится лист.
    /// </summary>
    public IDataCacheEntry<DocumentationSetStampTemplateEntries> Templates { get; }
    
    /// <summary>
    /// К какому подтипу комплекта относится лист.
    /// Указанный подтип определяет, как заполняются надписи основных ячеек штампа.
    /// </summary>
    public DocumentationSubtype Subtype { get; }

    /// <inheritdoc />
    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
    {
        get
        {
            // All three text sources and the templates are always reported, even when a lookup
            // never falls back past the sheet texts, so a change in set or project texts still
            // invalidates data built from this record.
            yield return SheetTexts;
            yield return SetTexts;
            yield return ProjectTexts;
            // Subtype is a plain value rather than a cache entry, so it is not reported as a
            // dependency.
            yield return Templates;
        }
    }
}
