/*
 * A pressure-piping device record for a fixture: its nominal bore, local hydraulic resistance,
 * pipe-trim branch lengths and link to a prefab assembly. Resistance is entered either as a
 * variable range (min/max pressure and Kv) or as a constant given by Kvs or by a coefficient. The
 * PropertyVisible filters decide which of these fields show, based on LocalResistanceType and
 * LocalResistanceSetupType. LocalResistanceCoefficientForCalculation collapses whichever inputs
 * apply into one coefficient. Prefab matrix, transformation, 3D view and space are all routed
 * through one PrefabHelper held by each instance.
 */
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Db.Space;
using Prisarix.Data;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit.Reflection;
using Prisarix.PipingDB.CalcData;
using Prisarix.PipingDB.IFaces;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves.PropertyVisible;
using Prisarix.Reflection;
using Prisarix.WS.DbObjects;
using static Prisarix.PipingDB.Valves.PropertyVisible.PropertyVisible;

namespace Prisarix.PipingDB.Valves;

public class DbFixture : DbPressurePipingDevice
	, IDbPressureRegulationFixture
	, IDbIdProvider
	, IDbConstructObject
	, IDbFixture
	, IDbDeviceWithTubeDiameter
	, IDbSpaceProvider
	, IPrefabProvider
	, IPrefabRefProvider
{
	/// <summary>
	/// Created with the object, so it is never null; it stores the kit matrix string and serves the
	/// transformation, 3D view and space members at the end of the class.
	/// </summary>
	private readonly PrefabHelper _prefabHelper = new PrefabHelper();

	/// <summary>
	/// Also passed as the diameter to the Kvs-to-coefficient conversion in
	/// LocalResistanceCoefficientForCalculation.
	/// </summary>
	[PropertyOrder(200)]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.УсловныйПроход_Мм, Category = CategoryType.Geometry)]
	public double Diameter { get; set; } = default!;

	/// <summary>
	/// Falls back to ShortName when Code is null or empty, so a fixture with no code still gets a
	/// label.
	/// </summary>
	[NoteField(Text = PipingDBLocalizationDictionary.КодОборудования_Изделия_МатериалаИлиНаименование)]
	public string CodeOrShortName => string.IsNullOrEmpty(Code) ? ShortName : Code;

	[PropertyOrder(300)]
	[DataFieldParent(Text = PipingDBLocalizationDictionary.ДиаграммаПараметров, Category = CategoryType.Geometry, HasResetMenuItem = true)]
	public DbImages? PressureRegulationDiagramm { get; set; }

	/// <summary>
	/// Chooses which resistance inputs the PropertyVisible filters show and which branch
	/// LocalResistanceCoefficientForCalculation takes.
	/// </summary>
	[PropertyOrder(224)]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ТипСопротивления, Category = CategoryType.Geometry)]
	public virtual LocalResistanceType LocalResistanceType { get; set; }

	/// <summary>
	/// Минимальное давление переменного местного сопротивления.
	/// </summary>
	[PropertyOrder(225)]
	[DynamicPropertyFilter(typeof(LocalResistanceTypeIsVariable))]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ЗначениеMinКПа, Category = CategoryType.Geometry)]
	public double MinPreassure
	{
		get => _minPreassure;
		// A negative value is dropped and the previous one kept, e.g. setting -5 after 10 leaves
		// 10; every resistance value below has the same guard.
		set { if (value >= 0) _minPreassure = value; }
	}
	private double _minPreassure;

	/// <summary>
	/// Максимольное давление переменного местного сопротивления.
	/// </summary>
	[PropertyOrder(226)]
	[DynamicPropertyFilter(typeof(LocalResistanceTypeIsVariable))]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ЗначениеMaxКПа, Category = CategoryType.Geometry)]
	public double MaxPreassure
	{
		get => _maxPreassure;
		set { if (value >= 0) _maxPreassure = value; }
	}
	private double _maxPreassure;

	/// <summary>
	/// Минимальное Kv переменного местного сопротивления.
	/// </summary>
	[PropertyOrder(227)]
	[DynamicPropertyFilter(typeof(LocalResistanceTypeIsVariable))]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ЗначениеMinKv, Category = CategoryType.Geometry)]
	public double MinKv
	{
		get => _minKv;
		set { if (value >= 0) _minKv = value; }
	}
	private double _minKv;

	/// <summary>
	/// Максимальное Kv переменного местного сопротивления.
	/// </summary>
	[PropertyOrder(228)]
	[DynamicPropertyFilter(typeof(LocalResistanceTypeIsVariable))]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ЗначениеMaxKv, Category = CategoryType.Geometry)]
	public double MaxKv
	{
		get => _maxKv;
		set { if (value >= 0) _maxKv = value; }
	}
	private double _maxKv;

	/// <summary>
	/// Способ задания постоянного местного сопротивления.
	/// </summary>
	[PropertyOrder(225)]
	[DynamicPropertyFilter(typeof(LocalResistanceTypeIsConstant))]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.СпособЗаданияСопротивления, Category = CategoryType.Geometry)]
	public LocalResistanceSetupType LocalResistanceSetupType { get; set; }

	/// <summary>
	/// Коэффициент местного сопротивления.
	/// </summary>
	[PropertyOrder(230)]
	[DynamicPropertyFilter(typeof(IsLocalResistanceCoefficient))]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.КоэффициентМестногоСопротивления, Category = CategoryType.Geometry)]
	public double LocalResistanceCoefficient
	{
		// Used as is only when the type is not Variable and the setup type is not Kvs.
		get => _localResistanceCoefficient;
		set { if (value >= 0) _localResistanceCoefficient = value; }
	}
	private double _localResistanceCoefficient;

	/// <summary>
	/// Kvs.
	/// </summary>
	[PropertyOrder(230)]
	[DynamicPropertyFilter(typeof(IsKvs))]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ЗначениеMaxKv, Category = CategoryType.Geometry)]
	public double Kvs
	{
		// Shares order 230 with LocalResistanceCoefficient; IsKvs and IsLocalResistanceCoefficient
		// need different setup types, so only one of the two shows at a time.
		get => _kvs;
		set { if (value >= 0) _kvs = value; }
	}
	private double _kvs;

	/// <summary>
	/// Branch lengths are kept in their own category, apart from the resistance data.
	/// </summary>
	[PropertyOrder(500)]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ДлинаПервойВетки_Мм, Category = PipingDBLocalizationDictionary.ГеометрияПодрезкиТруб)]
	public double GeomShift1 { get; set; }

	[PropertyOrder(510)]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ДлинаВторойВетки_Мм, Category = PipingDBLocalizationDictionary.ГеометрияПодрезкиТруб)]
	public double GeomShift2 { get; set; }

	/// <summary>
	/// Variable converts MaxKv with Diameter and ignores the minimum values; otherwise a Kvs setup
	/// converts Kvs with Diameter, e.g. Constant, Kvs 16, Diameter 50 calls the calculator with
	/// (16, 50); any other case returns the stored coefficient.
	/// </summary>
	public double LocalResistanceCoefficientForCalculation =>
		LocalResistanceType == LocalResistanceType.Variable ? KvsForLocalResistanceCoefficientCalculator.CalculateLocalResistanceCoefficientByKvs(MaxKv, Diameter)
		: LocalResistanceSetupType == LocalResistanceSetupType.Kvs ? KvsForLocalResistanceCoefficientCalculator.CalculateLocalResistanceCoefficientByKvs(Kvs, Diameter)
		: LocalResistanceCoefficient;

	public virtual void OnCreateInDb()
	{
		// New records start in Kvs setup, so a constant fixture first shows Kvs and hides the
		// coefficient; the method is virtual so subclasses can set other defaults.
		LocalResistanceSetupType = LocalResistanceSetupType.Kvs;
	}

	/// <summary>
	/// Assembly unit this fixture belongs to; the helper receives it when resolving the 3D view and
	/// the space.
	/// </summary>
	[PropertyOrder(180)]
	[DataFieldParent(Text = PipingDBLocalizationDictionary.СборочнаяЕдиница, Category = CategoryType.КомпоновочныеДанные, HasResetMenuItem = true)]
	public DbPrefabModelKit? DbPrefabRef { get; set; }

	/// <summary>
	/// Hidden field that persists the matrix as text; the value lives in the helper, not in a field
	/// of this class.
	/// </summary>
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.МатрицаСборки, Category = CategoryType.КомпоновочныеДанные, Visible = false)]
	public string? KitMatrixStrData
	{
		get => _prefabHelper.PrefabMatrixStrData;
		set => _prefabHelper.PrefabMatrixStrData = value;
	}
	public ISpaceItemMatrix3d? PrefabTransformation => _prefabHelper.LocalPrefabTransformation;
	/// <summary>
	/// Takes both the fixture's own graphic reference and the prefab reference; the helper decides
	/// how they combine.
	/// </summary>
	public override IDbGraphic? Db3dView => _prefabHelper.Resolve3dView(DbGraphicRef, DbPrefabRef);
	/// <summary>
	/// Reachable only through IDbSpaceProvider; the fixture passes itself together with the prefab
	/// reference.
	/// </summary>
	IDbSpace IDbSpaceProvider.Space => _prefabHelper.GetSpace(this, DbPrefabRef);
}
