using Eldeza.ModelsRepository.BasicData.Documentation;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

/// <summary>
///     Описывает создание реализации <see cref="IDrawableFamilyData" /> для семейств таблиц расположенной в штампе.
/// </summary>
/// <typeparam name="TTableInStamp">Тип <see cref="ITableInStamp" /> для семейства таблицы.</typeparam>
public interface ITableInStampData<out TTableInStamp>
    : IDrawableFamilyDataDefinedByFacade<TTableInStamp>
    where TTableInStamp : class, ITableInStamp
{
    /// <summary> Материал штампа к которому привязана таблица </summary>
    IDataCacheEntry<IStampData> StampData { get; }

    /// <summary> Источник значений для заполнения таблиц в штампе</summary>
    IDataCacheEntry<DocumentationSheetStampSources> SheetSources { get; }

    /// <summary> Данные, описывающие складываемые части этой таблицы в элементе документации </summary>
    ConstantList<IDataCacheEntry<IStampData>> Parts { get; }
}
