/*
 * Models a fire sprinkler database type whose hydraulic inputs are held with floors: capacity
 * coefficient at least 0.01, protected area and activation time at least 1, pressures at least 0,
 * with the maximum read never below the minimum. The K factor is exposed both raw and multiplied
 * by 14.4. An intensity-versus-pressure graph is stored as an XML string in GraphIntensityPrp and
 * parsed lazily into a cached GraphItem by IntensityGraphFunc; assigning the string drops the
 * cache. GetHead, MinGraphPressure and the two helper providers below all read that cached graph.
 */
namespace Prisarix.PipingDB.WS;

using System;
using System.Linq;
using System.Xml;

using CAE.GraphEditor;
using CAE.Model.BoM;
using CAE.Model.BoM.Spec;
using CAE.Model.Markers;

using CalcData;
using Data;
using Kit.Editors;
using Kit.PropertyPage.CommonMaskProviders;
using Kit.Reflection;

using Platform.Localization;

using PipingDB.Localization;
using Reflection;
using Studio.GraphEditor;
using Studio.Reflection;
using Utils;
using Prisarix.WS.DbObjects;

[DataType(
    Name = "FireSprinkler",
    Text = PipingDBLocalizationDictionary.АвтоматическиРаздвижнойОпрыскиватель,
    Category = PipingDBLocalizationDictionary.ПротивопожарныйВодопровод)]
public sealed class DbFireSprinkler : DbSizedPipingDevice
{
    /// <summary>
    /// Starts at 1.0, which is also the floor the setter enforces.
    /// </summary>
    private double _sprinklerActivationTime = 1.0;
    private FireSprinklerType _sprinklerType;
    private double _minPressure;
    private double _maxPressure;
    private double _factorK;
    /// <summary>
    /// Fixed multiplier between FactorK and FactorKLmp: a FactorK of 5.6 reads as 80.64 in
    /// FactorKLmp.
    /// </summary>
    private const double FactorKGpmToLpmRatio = 14.4;
    private double _capacityCoefficient = 0.1;
    private double _protectArea = 1.0;
    /// <summary>
    /// Cache behind IntensityGraphFunc; null means the next read parses the XML or builds a default
    /// graph.
    /// </summary>
    private GraphItem? _graphItem;
    private string _graphIntensityPrp = string.Empty;

    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    [PropertyOrder(200)]
    [DataFieldPrimitive(
        Text = PipingDBLocalizationDictionary.ВнутреннийДиаметрМм,
        Category = PlatformLocalizationDictionary.ТеплотехническиеСвойства)]
    public double Diameter { get; set; }

    [PropertyOrder(201)]
    [DataFieldPrimitive(
        Text = PipingDBLocalizationDictionary.Материал,
        Category = PlatformLocalizationDictionary.ТеплотехническиеСвойства,
        DefaultValue = default(WsPipeMaterial),
        TypeConverter = typeof(DbPipe.PipeMaterialValuesConverter))]
    public WsPipeMaterial PipeMaterial { get; set; }

    [PropertyOrder(205)]
    [DataFieldPrimitive(
        Text = PipingDBLocalizationDictionary.КоэффициентПроницаемости,
        Category = PlatformLocalizationDictionary.ТеплотехническиеСвойства)]
    public double CapacityCoefficient
    {
        get => _capacityCoefficient;
        // Anything not above 0.01, negatives included, is stored as 0.01; setting 0 gives 0.01.
        set => _capacityCoefficient = value > 0.01 ? value : 0.01;
    }

    [PropertyOrder(210)]
    [DataFieldPrimitive(
        Text = PipingDBLocalizationDictionary.ПлощадьЗоныОрошения,
        Category = PlatformLocalizationDictionary.ТеплотехническиеСвойства)]
    public double ProtectArea
    {
        // Both getter and setter clamp to 1, so a value of 0.5 is stored and read as 1.
        get => _protectArea > 1.0 ? _protectArea : 1.0;
        set => _protectArea = value > 1 ? value : 1;
    }

    [PropertyOrder(220)]
    [DataFieldPrimitive(
        Text = PipingDBLocalizationDictionary.Расход,
        Category = PlatformLocalizationDictionary.ТеплотехническиеСвойства)]
    [PropertyMask(typeof(RoundToThirdDecimalPlacesDoubleFormatter))]
    public double FactorK
    {
        get => _factorK;
        set => _factorK = value;
    }

    [PropertyOrder(221)]
    [DataFieldPrimitive(
        Text = PipingDBLocalizationDictionary.РасходВЛитрахВМинуту,
        Category = PlatformLocalizationDictionary.ТеплотехническиеСвойства,
        Dependent = true)]
    [PropertyMask(typeof(RoundToThirdDecimalPlacesDoubleFormatter))]
    public double FactorKLmp
    {
        // Has no field of its own: reads multiply the stored K and writes divide back, so setting
        // 144 stores a FactorK of 10.
        get => _factorK * FactorKGpmToLpmRatio;
        set => _factorK = value / FactorKGpmToLpmRatio;
    }

    [PropertyOrder(230)]
    [DataFieldPrimitive(
        Text = PipingDBLocalizationDictionary.ТипОросителя,
        Category = PlatformLocalizationDictionary.ТеплотехническиеСвойства)]
    public FireSprinklerType SprinklerType
    {
        get => _sprinklerType;
        // Category is built from SprinklerType, so the assignment sits between the category
        // changing and changed notifications.
        set {
            OnCategoryChanging();
            _sprinklerType = value;
            OnCategoryChanged();
        }
    }

    [PropertyOrder(240)]
    [DataFieldPrimitive(
        Text = PipingDBLocalizationDictionary.ТемператураСрабатыванияКолбы,
        Category = PlatformLocalizationDictionary.ТеплотехническиеСвойства)]
    [DynamicPropertyFilter(typeof(PropertyVisible.IsSprinklerType))]
    public SprinklerColorTemperatures SprinklerColorTemperature { get; set; }

    [PropertyOrder(245)]
    [DataFieldPrimitive(
        Text = PipingDBLocalizationDictionary.ВремяСрабатыванияКолбыС,
        Category = PlatformLocalizationDictionary.ТеплотехническиеСвойства)]
    [DynamicPropertyFilter(typeof(PropertyVisible.IsSprinklerType))]
    public double SprinklerActivationTime
    {
        get => _sprinklerActivationTime;
        // Values not above 1 are stored as 1.0.
        set => _sprinklerActivationTime = value > 1 ? value : 1.0;
    }

    [PropertyOrder(250)]
    [DataFieldPrimitive(
        Text = PipingDBLocalizationDictionary.ДавлениеМинимальное,
        Category = PlatformLocalizationDictionary.ТеплотехническиеСвойства)]
    public double MinPressure
    {
        get => _minPressure;
        // Negative values become 0.
        set => _minPressure = value > 0.0 ? value : 0.0;
    }

    [PropertyOrder(251)]
    [DataFieldPrimitive(
        Text = PipingDBLocalizationDictionary.ДавлениеМаксимальное,
        Category = PlatformLocalizationDictionary.ТеплотехническиеСвойства)]
    public double MaxPressure
    {
        // Reads never fall below MinPressure: with a minimum of 3 and a stored maximum of 2 this
        // returns 3, while the field keeps 2.
        get => (_maxPressure > _minPressure) ? _maxPressure : _minPressure;
        set => _maxPressure = value > 0.0 ? value : 0.0;
    }

    public double MinGraphPressure
    {
        get {
            // Goes through IntensityGraphFunc, so the first read may parse or build the graph.
            var points = IntensityGraphFunc.GetChildren<GraphPointItem>();
            if (points.Count == 0) {
                // An empty graph yields 0 here, because Min throws on an empty sequence.
                return 0.0;
            }

            return points.Min(point => point.X);
        }
    }

    [PropertyOrder(215)]
    [DataFieldPrimitive(
        Text = PipingDBLocalizationDictionary.ЗависимостьИнтенсивностиОрошенияОтСтандартногоВыходногоДавления,
        Category = PlatformLocalizationDictionary.ТеплотехническиеСвойства,
        EditorType = typeof(SelectObjectEditor<GraphPrpSelector<DbFireSprinkler, DbFireSprinklerPropertyGraphIntensityProvider>>),
        TypeConverter = typeof(GraphPropertyConverter<DbFireSprinklerGraphIntensityNameProvider>),
        HasResetMenuItem = true)]
    public string GraphIntensityPrp
    {
        get => _graphIntensityPrp;
        set {
            _graphIntensityPrp = value;
            // Clearing the cache makes the next IntensityGraphFunc read parse the new XML.
            _graphItem = null;
        }
    }

    /// <summary>
    /// Builds a default empty graph with pressure on X and intensity on Y, named by a localized
    /// format string filled with ShortName; used when no XML is stored or when loading it fails.
    /// </summary>
    private GraphItem CreateNewIntensityGraph()
    {
        var item = new GraphItem
        {
            NameX = PipingDBLocalizationDictionary.Давление.GetLocalizedString(),
            NameY = PipingDBLocalizationDictionary.Интенсивность.GetLocalizedString()
        };

        item.Name = string.Format(PipingDBLocalizationDictionary.ГрафикИнтенсивностиОрошения_Name.GetLocalizedString(), ShortName);
        item.ColorX = CwColors.Black;
        item.ColorY = CwColors.Black;
        item.GraphColor = CwColors.Blue;
        item.PointColor = CwColors.Blue;
        item.GridColor = CwColors.Black;
        item.TextSizeAxis = 50;
        item.StepX = 0.2;
        item.StepY = 0.05;
        item.TextSizeName = 60;
        item.GraphLineThickness = 7;
        item.PointThickness = 2;
        item.ThicknessGrid = 1;
        item.ThicknessX = 3;
        item.ThicknessY = 3;
        item.IsInterpolate = true;
        item.FieldX = 10;
        item.FieldY = 10;
        item.XInZero = true;
        item.YInZero = true;
        return item;
    }

    public GraphItem IntensityGraphFunc
    {
        get {
            // Cached after the first read; assigning GraphIntensityPrp clears the cache so the next
            // read rebuilds it.
            if (_graphItem is not null) {
                return _graphItem;
            }

            // With no stored XML a default graph is cached, while GraphIntensityPrp itself stays
            // empty.
            if (string.IsNullOrEmpty(GraphIntensityPrp)) {
                _graphItem = CreateNewIntensityGraph();
                return _graphItem;
            }

            try {
                var xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(GraphIntensityPrp);

                var serializer = new ItemSerializer();
                // The cache is set before Load runs; if Load throws, the catch below replaces this
                // half-loaded item.
                _graphItem = new GraphItem();
                serializer.Load(xmlDocument, _graphItem);
                return _graphItem;
            }
            catch (Exception) {
                _graphItem = CreateNewIntensityGraph();
                return _graphItem;
            }
        }
    }

    /// <summary>
    /// Rebuilds the spline on every call, then asks the cached graph for the value paired with
    /// roomIntensity through GetValueByAnotherValue, passing false as its flag.
    /// </summary>
    public double GetHead(double roomIntensity)
    {
        var graphItem = IntensityGraphFunc;
        graphItem.CreateSplineLine();
        return graphItem.GetValueByAnotherValue(false, roomIntensity);
    }

    /// <summary>
    /// The sprinkler type's string comes first: with a base category "A" and a type string "T" this
    /// returns "T\A", and an empty base returns just "T".
    /// </summary>
    public override string Category
    {
        get {
            var category = base.Category;
            var sprinklerTypeCategory = EnumManager.GetStringValue(SprinklerType);

            if (string.IsNullOrEmpty(category)) {
                return sprinklerTypeCategory;
            }

            return $"{sprinklerTypeCategory}\\{category}";
        }
    }

    /// <summary>
    /// Static, so one value is shared by every sprinkler instance and replaced by each
    /// SetEmptyObject call.
    /// </summary>
    public static IDbObject? EmptyObjRef { get; private set; }
}

/// <summary>
/// Labels the graph property. It shows the localized no-graph text when the edited object is not a
/// DbFireSprinkler or its graph has fewer than two children, and otherwise shows the graph's name.
/// Reading IntensityGraphFunc here may itself build the default graph.
/// </summary>
public sealed class DbFireSprinklerGraphIntensityNameProvider : IGraphNameProvider
{
    private string GetGutterGraphName(DbFireSprinkler? fireSprinkler)
    {
        if (fireSprinkler is null || fireSprinkler.IntensityGraphFunc.Children.Count < 2) {
            return LocalizationManager.Localize(PlatformLocalizationDictionary.НетГрафика);
        }

        return fireSprinkler.IntensityGraphFunc.Name ?? string.Empty;
    }

    public string GetGraphName(object editedObject)
    {
        return GetGutterGraphName(editedObject as DbFireSprinkler);
    }
}

/// <summary>
/// Hands the property editor the sprinkler's cached graph, so edits act on the same GraphItem that
/// IntensityGraphFunc returns; a null argument is rejected by the guard.
/// </summary>
public sealed class DbFireSprinklerPropertyGraphIntensityProvider : IPropertyGraphProvider<DbFireSprinkler>
{
    public GraphItem GetGraph(DbFireSprinkler editObject)
    {
        Guard.ThrowIf.Argument.IsNull(editObject);
        return editObject.IntensityGraphFunc;
    }
}
