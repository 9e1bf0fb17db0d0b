namespace Prisarix.WS.DbObjects;

using System.Collections.Generic;
using System.Linq;
using Prisarix.Data;
using Prisarix.Platform.Localization;
using Prisarix.PipingDB;
using Prisarix.PipingDB.CalcData;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;

/// <summary>
/// Class converter.
/// </summary>
public static class DbPipeConverter
{
    /// <summary>
    /// Конвертация.
    /// </summary>
    /// <param name="dataSource">Источник данных.</param>
    /// <param name="converters">Конвертеры колонок.</param>
    /// <param name="progressState">Статус прогресса.</param>
    /// <param name="wsPipeKindService">Сервис управления трубами.</param>
    public static void Convert(IDataSource dataSource, Dictionary<IDataField, DataOldFieldNameAttributeBase> converters, IProgressState progressState, IWsPipeKindService wsPipeKindService)
    {
        progressState.ProgressHeaderText = PipingDBLocalizationDictionary.КонвертированиеБД_Трубы.GetLocalizedString();
        IDataTypedSource ltTable = dataSource.DataTypedSources[typeof(DbPipe)];
        // Count is the number of pipes, matching the loop below, which runs once per pipe.
        int count = ltTable.DataObjects.Count;
        // If there are no pipes, count is 0 and the step becomes infinity. The
        // cast of that to int for ProgressValue is not defined to give any particular number.
        double step = 100.0 / count;
        
        double value = 0;
        
        DataOldFieldNameAttributeBase? sortConverter = converters.Values.FirstOrDefault();
        // Only the first converter's old column name is used as the sort source.
        if (sortConverter == null) return;
        
        foreach (IDataObject dataObject in ltTable.DataObjects)
        {
            // The raw value is read from the old column before that column is dropped at the end.
            // A non-string value yields null, which resolves to the default water-supply kind.
            string? sort = dataObject.GetSqlValue(sortConverter.OldName) as string;
            if (((IItemObject)dataObject).Object is DbPipe pipe)
            {
                pipe.DbSort = sort;
                wsPipeKindService.GetPipeTypeParamsByOldSort(sort, out WsPipeType pipeType, out WsPipeMaterial pipeMaterial, out WsPipeInnerCover pipeInnerCover);
                pipe.PipeMaterial = pipeMaterial;
                pipe.PipeInnerCover = pipeInnerCover;
                pipe.PipeType = pipeType;
                dataObject.As<IItemObject>().SaveObject(pipe);
            }

            value += step;
            progressState.ProgressValue = (int)value;
        }

        // The old column is removed only after every pipe has been saved with its new material,
        // cover and type.
        ltTable.RemoveSqlColumn(sortConverter.OldName);
    }
}
