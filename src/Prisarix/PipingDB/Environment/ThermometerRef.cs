/*
 * Lists thermometers in specification tables by exposing the referenced object as DbThermometer
 * and returning DbThermometer.EmptyObjRef as the empty placeholder from EmptyDbRef.
 */
using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using PlatformLocalizationDictionary = Prisarix.Platform.Localization.PlatformLocalizationDictionary;
namespace Prisarix.PipingDB.Environment;
[DbMapType(typeof(DbThermometer))]
[SpecTable(Text = PipingDBLocalizationDictionary.Термометр,
           Category = PlatformLocalizationDictionary.КомпонентыСоставляющиеСтроительныеКонструкцииНороматив)]
public sealed class ThermometerRef: DbFixtureRef
{
	[SpecField(Text = PlatformLocalizationDictionary.Обозначение)]
	public DbThermometer Db => DbRef as DbThermometer;

	protected override IDbObject EmptyDbRef() => DbThermometer.EmptyObjRef;
}
