/*
 * Fills a data source with default hydraulic reference tables read from an installation XML file
 * and links existing pipes to them. The public entry wraps all work in a typed-source update and
 * does nothing when there are no pipes. It then builds pressure-loss tables, followed by
 * local-resistance coefficient tables. Each table is added as a new data object, filled with rows
 * and saved. It is then assigned to every pipe whose material matches, and each changed pipe is
 * saved back through SetParamToTubes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.HydraulicCalculationsTableServiceClasses;
using Prisarix.Platform.Localization;
using Prisarix.PipingDB.CalcData;
using Prisarix.PipingDB.HydralicTable.HelpClasses;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;
using OS;

namespace Prisarix.PipingDB.HydralicTable
{
  [Obsolete]
  [Component]
  internal sealed class HydraulicCalculationsTableService:IOldHydraulicCalculationsTableService
  {
    #region Private Fields

    /// <summary>
    /// Deserialized once in the constructor; every table built by this instance comes from it.
    /// </summary>
    private readonly HydralicCalculationTableServiceInfo _info;
    private readonly IDirectories _directories;

    #endregion

    #region Properties

    /// <summary>
    /// Путь к инфо-файлу.
    /// </summary>
    private string InfoPath => PathCombiner.Combine(_directories.ProgramInstallation,@"CalcData\Hydraulic\","HydralicInfo.xml");

    #endregion

    #region Constructors

    public HydraulicCalculationsTableService(IDirectories directories)
    {
      _directories = directories;
      // The file is read once here, so later changes to it are not seen by this instance.
      _info =
        new Studio.Serializer<HydralicCalculationTableServiceInfo>().Deserialize(InfoPath);
    }

    #endregion

    #region Реализация IOldHydraulicCalculationsTableService

    /// <summary>
    /// Создать стандарный набор таблиц потерь напора.
    /// </summary>
    /// <param name="dataSource">Источник данных.</param>
    public void CreateDefaultHydraulicTables(IDataSource dataSource)
    {
      try
      {
        // Paired with EndUpdateTypedSources in the finally block, so the update is closed on the
        // early return and on failure too.
        dataSource.BeginUpdateTypedSources();

        // With no pipes nothing would be linked, so the method returns and adds no tables.
        bool isEmpty = !dataSource.DataTypedSources[typeof (DbPipe)].DataObjects.Any();
        if (isEmpty)
          return;

        // Pressure-loss tables are built and assigned before the coefficient tables, and each step
        // saves the pipes it touches.
        CreateDefaultPreassureLossTables(dataSource);
        CreateDefaultCoefficientsOfLocalResistanceTables(dataSource);
      }
      catch
      {
        // Any exception ends the call without being rethrown, and tables and pipes saved before it
        // stay in place.
        return;
      }
      finally
      {
        dataSource.EndUpdateTypedSources();
      }
    }

    /// <summary>
    /// Builds four tables: copper, metal-polymer and two steel types, each with its own pipe
    /// filter.
    /// </summary>
    private void CreateDefaultPreassureLossTables(IDataSource dataSource)
    {
      // One typed source receives all four tables.
      var preassureLossSource = dataSource.DataTypedSources[typeof(DbPipePreassureLoss)];
      
      //Медная трамба.
      CreatePreassureLossTable(preassureLossSource,
        new List<PreassureLossConverterInfo>
        {
          new PreassureLossConverterInfo(_info.CooperTubes)
        },
        PipingDBLocalizationDictionary.Медные.GetLocalizedString(),
        pipe => pipe.PipeMaterial == WsPipeMaterial.Cooper);

      //Металопластиковая трамба.
      CreatePreassureLossTable(preassureLossSource,
        new List<PreassureLossConverterInfo>
        {
          new PreassureLossConverterInfo(_info.MetalPolymerTubes)
        },
        PipingDBLocalizationDictionary.Металлопластиковые.GetLocalizedString(),
        pipe => pipe.PipeMaterial == WsPipeMaterial.MetalPlastic);

      //Водогазопроводная
      CreatePreassureLossTable(preassureLossSource,
      new List<PreassureLossConverterInfo>
                {
                  new PreassureLossConverterInfo(_info.SteelWaterAndGas95Tubes),
                  new PreassureLossConverterInfo(_info.SteelWaterAndGas130Tubes,130d)
                },
      PipingDBLocalizationDictionary.Водогазопроводные.GetLocalizedString(),
      pipe => pipe.PipeMaterial == WsPipeMaterial.Steel && pipe.SteelType == WsSteelType.WaterAndGas);

      //Электросварная.
      CreatePreassureLossTable(preassureLossSource,
      new List<PreassureLossConverterInfo>
                {
                  new PreassureLossConverterInfo(_info.SteelElectroWelded95Tubes),
                  new PreassureLossConverterInfo(_info.SteelElectroWelded130Tubes,130d)
                },
      PipingDBLocalizationDictionary.ЭлектросварныеПрямошовные.GetLocalizedString(),
      pipe => pipe.PipeMaterial == WsPipeMaterial.Steel && pipe.SteelType == WsSteelType.ElectroWelded);
    }

    /// <summary>
    /// Applies paramSetter to each data object holding a DbPipe that passes pipeFilter, then saves
    /// it; objects that are not pipes are ignored.
    /// </summary>
    private void SetParamToTubes(IEnumerable<IDataObject> pipes, Func<DbPipe, bool> pipeFilter, Action<DbPipe> paramSetter)
    {
      // The matching set is materialized with ToList before any object is changed or saved.
      pipes
        .Where(pipe => pipe.Object is DbPipe && pipeFilter((DbPipe)pipe.Object))
        .ToList()
        .ForEach(pipe =>
                   {
                     var pipeObj = pipe.Object as DbPipe;
                     if (pipeObj != null)
                     {
                      paramSetter(pipeObj);
                       pipe.SaveObject(pipeObj, false);
                     }
                   });
    }

    /// <summary>
    /// Создать таблицу потерь напора.
    /// </summary>
    private void CreatePreassureLossTable(IDataTypedSource preassureLossSource,
      IEnumerable<PreassureLossConverterInfo> preassureLossConverterInfos,
      string name, Func<DbPipe, bool> pipeFilter)
    {
      // A new object is added on every call, with no check for an existing table of the same name.
      IDataObject source = preassureLossSource.AddNewDataObject();

      object obj = source.Object;
      var preassureLoss = obj as DbPipePreassureLoss;
      // If the new object is not a pressure-loss table, nothing is saved and no pipe is changed.
      if (preassureLoss == null)
        return;

      preassureLoss.DbName = name;
      // Steel tables pass two converters, at 95 and 130 degrees, so rows of both go into one
      // table: 3 entries at 95 and 2 at 130 for one diameter give 5 rows.
      foreach (PreassureLossConverterInfo converterInfo in preassureLossConverterInfos)
      {
        foreach (var pair in converterInfo.DiameterInfoes)
        {
          foreach (var diameterInfo in pair.Value.DiameterInfos)
          {
            // One row per flow entry, carrying the dictionary key as diameter and the converter's
            // temperature.
            var prls = new DbPipePreassureLossRow
            {
              Diameter         = pair.Key,
              CoolandFlow      = diameterInfo.CoolandFlow,
              PreasureLoss     = diameterInfo.PreasureLoss,
              Velocity         = diameterInfo.Velocity,
              Temperature      = converterInfo.Temperature
            };
            preassureLoss.List.Add(prls);
          }
        }
      }

      // Saved before the pipes are updated, so they point at a stored table.
      source.SaveObject(preassureLoss);

      //Заполняем сохраненной потерей каждую трубу с тем же материалом.
      SetParamToTubes(((IDataSourceProvider)preassureLossSource).DataSource.DataTypedSources[typeof(DbPipe)].DataObjects,
        pipeFilter, 
        pipeObj =>
          {
            // All matching pipes share this one table instance.
            pipeObj.PipePreassureLoss = preassureLoss;
            return;
          });
    }

    /// <summary>
    /// Создать стандартные таблицы коэффициентов местного сопротивления.
    /// </summary>
    /// <param name="dataSource">Источник данных для создания таблиц коэффициентов мест.сопротивлений.</param>
    private void CreateDefaultCoefficientsOfLocalResistanceTables(IDataSource dataSource)
    {
      // Fetched once and reused for every material below.
      IDataObjectCollection dataPipes = dataSource.DataTypedSources[typeof(DbPipe)].DataObjects;

      IDataTypedSource tableSource = dataSource.DataTypedSources[typeof(DbPipeCoefficientOfLocalResistance)];
      // One coefficient table per material key in the info file, named after that key's string
      // value.
      foreach (KeyValuePair<WsPipeMaterial, MaterialLocalResistanceCoefficientsByDiameter> kpWsPipeMaterialMaterialLocalResistanceCoefficientsByDiameter in _info.LocalResistanceCoefficients)
      {
        IDataObject source = tableSource.AddNewDataObject();

        object obj = source.Object;
        var coefficients = obj as DbPipeCoefficientOfLocalResistance;
        // A non-matching object ends the whole method, so later materials get no table.
        if (coefficients == null)
          return;

        coefficients.DbName = kpWsPipeMaterialMaterialLocalResistanceCoefficientsByDiameter.Key.GetStringValue();
        foreach (var currentDiameterInfo in kpWsPipeMaterialMaterialLocalResistanceCoefficientsByDiameter.Value.Coefficients)
        {
          // One row per connection type for each diameter: a material with 2 diameters and 3
          // connection types yields 6 rows.
          currentDiameterInfo.Value.Coefficients.Select(coefficient => new DbCoefficientOfLocalResistanceRow
          {
              Diameter       = currentDiameterInfo.Key,
              ConnectionType = coefficient.Key,
              Coefficient    = coefficient.Value
            }).ForEach(row => coefficients.List.Add(row));
        }

        source.SaveObject(coefficients);

        WsPipeMaterial currentMaterial = kpWsPipeMaterialMaterialLocalResistanceCoefficientsByDiameter.Key;
        // Pipes of this material get the table just saved, while pipes of materials absent from
        // the info keep their current coefficient.
        SetParamToTubes(dataPipes, 
          pipe => pipe.PipeMaterial == currentMaterial, 
          pipe => 
          {
            pipe.CoefficientOfLocalResistance = coefficients;
          });
      }
    }
    
    #endregion

    #region Nested classes.

    /// <summary>
    /// Pairs a diameter-keyed set of flow entries with the temperature written into every row made
    /// from it; the default is 95.
    /// </summary>
    private sealed class PreassureLossConverterInfo
    {
      /// <summary>
      /// Инициализирует объект с заданными параметрами.
      /// </summary>
      /// <param name="diameterInfoes">Информация о трубе для диаметров</param>
      /// <param name="temperature">температура.</param>
      public PreassureLossConverterInfo(Dictionary<double, DiameterInfoList> diameterInfoes, double temperature = 95d)
      {
        Temperature = temperature;
        DiameterInfoes = diameterInfoes;
      }

      /// <summary>
      /// Температура.
      /// </summary>
      public double Temperature { get; }

      /// <summary>
      /// Информация о диаметрах труб.
      /// </summary>
      public Dictionary<double, DiameterInfoList> DiameterInfoes { get; }
    }

    #endregion
  }

}
