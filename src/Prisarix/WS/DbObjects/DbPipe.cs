/*
 * Describes a pipe record in the piping database: sizes, insulation, sort, connection type and the
 * hydraulic tables, all exposed as data fields through attributes. Changing Diameter raises the
 * category notifications, because Category builds its path from DbCategory, Sort and the diameter.
 * Pipe kinds are looked up from the material through an injected IWsPipeKindService. Derived sizes
 * for notes and calculations are computed on read from Diameter, OutDiameter and WallThickness.
 * PipeFilter limits the type's records to materials listed by PipeMaterialsResolver, and
 * OutDiameterPipeConverter, named in the attributes, adjusts outer diameters in older data.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Db.Eldeza.Attributes;
using Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Product;
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.Extensions;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit.Reflection;
using Prisarix.PipingDB;
using Prisarix.PipingDB.CalcData;
using Prisarix.PipingDB.Localization;
using static Prisarix.PipingDB.PropertyVisible.PropertyVisible;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.WS.Model;
using Guard = Prisarix.Common.Guard.Guard;
using PlatformLocalizationDictionary = Prisarix.Platform.Localization.PlatformLocalizationDictionary;

namespace Prisarix.WS.DbObjects;

[UsedImplicitly]
[DataType (Name     = "Pipe",
           Text     = PipingDBLocalizationDictionary.Труба,
           Category = PipingDBLocalizationDictionary.Устройства_Трубы,
           PreFilter = typeof (PipeFilter))]
[DbConverter(typeof(HydraulicHeatingParamsConverter))]
[DbConverter(typeof(OutDiameterPipeConverter))]
[CategoryOrders (PlatformLocalizationDictionary.ТехническиеДанные,  10,
                 PlatformLocalizationDictionary.Характеристики,      20,
                 PipingDBLocalizationDictionary.СтруктурнаяИзоляция, 30,
                 PlatformLocalizationDictionary.Габариты,           40,
                 PlatformLocalizationDictionary.Прочее,             50)]
public sealed class DbPipe :
    DbPipingDevice,
    IDbPipe
{
    /// <summary>
    /// Used only by the SewerPipeKind and WsPipeKind getters; it is set once in the constructor and
    /// is never null.
    /// </summary>
    private readonly IWsPipeKindService _wsPipeKindService;
    private double _diameter;
    private double _insulationThickness;

    #region Конструкторы

    /// <summary>
    /// Resolves the service from the platform container, so this constructor needs that service
    /// registered before any DbPipe is created.
    /// </summary>
    public DbPipe() : this (CwPlatform.ResolveNotNull<IWsPipeKindService>())
    {
    }
    
    public DbPipe(IWsPipeKindService wsPipeKindService)
    {
        // Throws on a null service, which keeps the kind getters from failing later with a null
        // reference.
        Guard.ThrowIf.Argument.IsNull (wsPipeKindService, nameof (wsPipeKindService));
        _wsPipeKindService = wsPipeKindService;
    }
    #endregion Конструкторы

    #region Overrides

    /// <summary>
    /// Pipes supply no 3D view graphic.
    /// </summary>
    public override IDbGraphic Db3dView => null;

    public override string Category
    {
        get
        {
            // For example, with DbCategory A and Sort B, the path is A\B\ followed by the
            // localized Ду text and the formatted diameter. An empty Sort or DbCategory drops that
            // level.
            string category = PipingDBLocalizationDictionary.Ду.GetLocalizedString ()
                              + DoubleParser.ToString (Diameter, null);
            string sort = string.IsNullOrEmpty (Sort) ? category : Sort + "\\" + category;
            return string.IsNullOrEmpty (DbCategory) ? sort : DbCategory + "\\" + sort;
        }
    }

    #endregion Overrides

    #region Сортировка

    /// <summary>
    /// Exposes Sort as a data field in the technical data category. Reads and writes go straight
    /// through to Sort.
    /// </summary>
    [PropertyOrder (120)]
    [DataOldDbSortFieldName ("Sort")]
    [DataFieldPrimitive (Text = PlatformLocalizationDictionary.Сортамент, Category = PlatformLocalizationDictionary.ТехническиеДанные)]
    public string DbSort
    {
        get => Sort;
        set => Sort = value;
    }

    #endregion Сортировка

    #region Свойства

    [PropertyOrder (202)]
    [DataFieldParent (Text        = PipingDBLocalizationDictionary.ТаблицыПотерьДавленияИСкоростей,
                      Category    = PlatformLocalizationDictionary.Характеристики,
                      Application = [ApplicationTypeEnum.VentiluationWater],
                      HasResetMenuItem = true)]
    public DbPipePreassureLoss PipePreassureLoss { get; set; }

    [PropertyOrder (203)]
    [DataFieldParent (Text        = PipingDBLocalizationDictionary.ТаблицыКоэффициентовМестныхСопротивлений,
                      Category    = PlatformLocalizationDictionary.Характеристики, Application = [ApplicationTypeEnum.VentiluationWater],
                      HasResetMenuItem = true)]
    public DbPipeCoefficientOfLocalResistance CoefficientOfLocalResistance { get; set; }
    
    [PropertyOrder (204)]
    [DataFieldParent (Text        = PipingDBLocalizationDictionary.ТаблицаУдельныхГидравлическихХарактеристик,
                      Category    = PlatformLocalizationDictionary.Характеристики, 
                      Application = [ApplicationTypeEnum.PipingDbWater],
                      HasResetMenuItem = true)]
    public DbPipeNominalHydraulicTkTable HydraulicTkTable { get; set; }

    public override string Sort
    {
        get => base.Sort;
        set => base.Sort = value;
    }

    [NoteField (Text = PipingDBLocalizationDictionary.ТипСоединения)]
    [PropertyOrder (185)]
    [DataFieldPrimitive (Text = PipingDBLocalizationDictionary.ТипСоединения, Category = PlatformLocalizationDictionary.ТехническиеДанные, DefaultValue = LinkTypes.Fitting)]
    public LinkTypes LinkType { get; set; }


    [PropertyOrder (200)]
    [DataFieldPrimitive (Text = PipingDBLocalizationDictionary.ТипТрубы, Category = PlatformLocalizationDictionary.Характеристики,
        DefaultValue = WsPipeType.WaterSupply, Application = [ApplicationTypeEnum.PipingDbWater])]
    public WsPipeType PipeType { get; set; }

    /// <summary>
    /// Hidden and marked obsolete. It only holds a default value.
    /// </summary>
    [DataFieldPrimitive (DefaultValue = WsSteelType.WaterAndGas, Visible = false)] [Obsolete]
    public WsSteelType SteelType { get; set; }
    
    [PropertyOrder (202)]
    [DataFieldPrimitive (Text = PipingDBLocalizationDictionary.ВнутреннееПокрытиеТрубы, DefaultValue = WsPipeInnerCover.WithoutCover,
        Category = PlatformLocalizationDictionary.Характеристики)]
    [DynamicPropertyFilter(typeof(PipeTypeIsWaterSupplyAndPipeMaterialIsSteelOrCastIron))]
    public WsPipeInnerCover PipeInnerCover { get; set; }
    
    /// <summary>
    /// Reports the localized М entry as the unit of measure; the Eldeza setter named in the
    /// attribute passes it to the product catalog.
    /// </summary>
    [EldezaProperty (typeof (EldezaProductMeasurementUnitPropertySetter))]
    public string MeasureUnits => DataBaseLocalizationDictionary.М.GetLocalizedString ();

    /// <summary>
    /// Both kinds are computed on every read from PipeMaterial, and WsPipeKind also uses
    /// PipeInnerCover. Nothing is cached, so changing those fields takes effect at once.
    /// </summary>
    public SewerPipeKind SewerPipeKind => _wsPipeKindService.GetSwPipeKind (PipeMaterial);

    public WSPipeKind WsPipeKind           => _wsPipeKindService.GetWsPipeKind (PipeMaterial, PipeInnerCover);

    #region Наружный диаметр и его размер

    [NoteField (Text = PipingDBLocalizationDictionary.УсловныйПроход_Мм)]
    [PropertyOrder (320)]
    [DataFieldPrimitive (Text = PipingDBLocalizationDictionary.УсловныйПроход_Мм, Category = PlatformLocalizationDictionary.Габариты)]
    public double Diameter
    {
        get
        {
            return _diameter;
        }
        set
        {
            // The change is bracketed by the category notifications because Category includes the
            // diameter; setting the field alone would leave listeners with a stale path.
            OnCategoryChanging ();
            _diameter = value;
            OnCategoryChanged ();
        }
    }

    [PropertyOrder (300)]
    [DataFieldPrimitive (Text = PipingDBLocalizationDictionary.НаружныйДиаметр_Мм, Category = PlatformLocalizationDictionary.Габариты)]
    [NoteField (Text = PipingDBLocalizationDictionary.НаружныйДиаметр_Мм)]
    public double OutDiameter { get; set; }

    [NoteField (Text = PipingDBLocalizationDictionary.ТолщинаСтенки_Мм)]
    [PropertyOrder (310)]
    [DataFieldPrimitive (Text = PipingDBLocalizationDictionary.ТолщинаСтенки_Мм, Category = PlatformLocalizationDictionary.Габариты)]
    public double WallThickness { get; set; }
    #endregion

    #region Структирная изоляция

    [NoteField (Text = PipingDBLocalizationDictionary.НаличиеИзоляции)]
    [PropertyOrder (100)]
    [DataFieldPrimitive (Text         = PipingDBLocalizationDictionary.НаличиеИзоляции,
                         Category     = PipingDBLocalizationDictionary.СтруктурнаяИзоляция,
                         DefaultValue = false)]
    public bool HasInsulation { get; set; }

    [NoteField (Text = PipingDBLocalizationDictionary.ТолщинаИзоляцииМм)]
    [PropertyOrder (110)]
    [DataFieldPrimitive (Text         = PipingDBLocalizationDictionary.ТолщинаИзоляцииМм,
                         Category     = PipingDBLocalizationDictionary.СтруктурнаяИзоляция,
                         DefaultValue = 0)]
    [DynamicPropertyFilter (typeof (IsUseManufacturePipeInsulation))]
    public double InsulationThickness
    {
        get => _insulationThickness;
        set
        {
            // A negative value is silently ignored and the previous thickness stays. For example,
            // after setting 5 and then -1, the thickness is still 5.
            if (value < 0)
            {
                return;
            }
            _insulationThickness = value;
        }
    }

    #endregion Структирная изоляция

    #endregion Свойства

    #region Методы

    public override void SetEmptyObject (IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    #endregion Методы

    #region Свойства

    public static IDbObject EmptyObjRef { get; private set; }

    public double DesignDiameter
    {
        get
        {
            double diameter = Diameter;
            // Falls back to the bore when the nominal diameter is unset or invalid. For example,
            // Diameter 0, OutDiameter 57 and WallThickness 3.5 give 57 - 7 = 50.
            return diameter <= 0 || double.IsNaN (diameter) ? OutDiameter - 2 * WallThickness : Diameter;
        }
    }

    /// <summary>
    /// When the two diameters are equal, it returns OutDiameter, which has the same value.
    /// </summary>
    public double BiggestDiameter => Diameter > OutDiameter ? Diameter : OutDiameter;

    public string NotePipeSize
    {
        get
        {
            // Prefers OutDiameter when it is at least Diameter. Otherwise it rebuilds the outer
            // size as Diameter plus two walls, so Diameter 50, OutDiameter 0 and wall 3 give 56. A
            // positive wall adds x and the wall, for example 56x3.
            string pipeSize = OutDiameter >= Diameter ? DoubleParser.ToString (OutDiameter, null) : DoubleParser.ToString (Diameter + 2 * WallThickness, null);
            if (WallThickness > 0)
            {
                pipeSize = pipeSize + "x" + WallThickness.ToInvariantString (null);
            }

            return pipeSize;
        }
    }

    #endregion Свойства

    public string CountType => PlatformLocalizationDictionary.Длина.GetLocalizedString ();

    public double GetHydraulicKt()
    {
        // Gives 0 when no hydraulic table is assigned. Otherwise the table computes the value from
        // the three sizes.
        return HydraulicTkTable?.GetKt (Diameter, OutDiameter, WallThickness) ?? 0;
    }

    #region Вспомогательные классы

    public static int DefaultDiameter => 15;

    /// <summary>
    /// Offers PipeMaterialsResolver.Materials as the value list, the same list PipeFilter checks
    /// against.
    /// </summary>
    public sealed class PipeMaterialValuesConverter : ValueListConverter<object, WsPipeMaterial>
    {
        protected override List<WsPipeMaterial> GetValues (object obj)
        {
            return PipeMaterialsResolver.Materials;
        }
    }

    public sealed class PipeFilter : IDataTypePreFilter
    {
        public bool DataTypeFilter (object dbObj)
        {
            // Rejects objects that are not DbPipe and pipes whose material is not in the
            // resolver's list.
            return dbObj is DbPipe dbPipe && PipeMaterialsResolver.Materials.Contains (dbPipe.PipeMaterial);
        }
    }

    /// <summary>
    /// Explicit IDbPipe implementation that reads and writes the inherited ShortName.
    /// </summary>
    string IDbPipe.ShortName
    {
        get => base.ShortName;
        set => base.ShortName = value;
    }

    #endregion Вспомогательные классы
}
