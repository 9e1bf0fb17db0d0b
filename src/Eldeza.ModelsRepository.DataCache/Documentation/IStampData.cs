using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

/// <summary>
///     Информация о заполнении штампа
/// </summary>
public interface IStampData
    : IDrawableFamilyDataDefinedByFacade<IStamp>
{
    /// <summary> Кеш текста для заполнения штампа </summary>
    IDataCacheEntry<StampSourceTexts> StampTexts { get; }

    /// <summary> Источники значений для заполнения листов в штампе </summary>
    IDataCacheEntry<DocumentationSheetStampSources> SheetSources { get; }

    /// <summary> Источник значений для заполнения листов в основном штампе</summary>
    IDataCacheEntry<IStamp> OwnerStamp { get; }

    /// <summary> Признак включения режима переопределения.<br/>
    /// То есть если в ячейке используется складной штамп и включено переопределение,
    /// то весь нижний входящий в ячейку штамп будет проигнорирован.
    /// </summary>
    bool IsPlacementOverridden { get; }
}
