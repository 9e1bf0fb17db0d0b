/*
 * A fixture variant that adds a pipe material choice, set to steel by default in its field
 * metadata, shown through PipeMaterialValuesConverter and ordered right after the diameter.
 */
using Prisarix.PipingDB.CalcData;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using static Prisarix.WS.DbObjects.DbPipe;

namespace Prisarix.PipingDB.Valves;

public class DbMaterialFixture : DbFixture
{
	/// <summary>
	/// Материал трубы.
	/// </summary>
	[PropertyOrder(201)]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Материал, Category = CategoryType.Geometry, DefaultValue = WsPipeMaterial.Steel, TypeConverter = typeof(PipeMaterialValuesConverter))]
	public WsPipeMaterial PipeMaterial { get; set; }
}
