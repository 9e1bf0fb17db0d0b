/*
 * Defines a special-equipment database type and a reference type that lists it in specification
 * tables. The database type keeps the empty placeholder object it receives through SetEmptyObject
 * in a static property. The reference returns that same object from EmptyDbRef, so all references
 * share one placeholder.
 */
using System.Collections.Generic;
using Prisarix.CAE.Db;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.WS.DbObjects;
using PlatformLocalizationDictionary = Prisarix.Platform.Localization.PlatformLocalizationDictionary;
namespace Prisarix.PipingDB.Environment;
[DataType(Name = "SpecialEquipement",
          Text = PipingDBLocalizationDictionary.Спецоборудование,
          Category = PipingDBLocalizationDictionary.Устройства_Оборудование)]
public sealed class DbSpecialEquipement: DbSizedPipingDevice
{
	/// <summary>
	/// Static, so the value from the most recent SetEmptyObject call on any instance is the one
	/// every reference sees. It stays null until that call happens.
	/// </summary>
	public static IDbObject EmptyObjectRef { get; private set; }
	public override void SetEmptyObject(IDbObject emptyObject)
	{
		EmptyObjectRef = emptyObject;
	}
}
[DbMapType(typeof(DbSpecialEquipement))]
[SpecTable(Text = PipingDBLocalizationDictionary.Спецоборудование,
           Category = PlatformLocalizationDictionary.КомпонентыСоставляющиеСтроительныеКонструкцииНороматив)]
public sealed class DbSpecialEquipementRef: RefToDbObject, IDbSpecificationObject, IDbIdProvider
{
	[SpecField(Text = PlatformLocalizationDictionary.Обозначение)]
	public DbSpecialEquipement Db => DbRef as DbSpecialEquipement;
	protected override int GetDbId() => DbId;

	protected override IDbObject EmptyDbRef() => DbSpecialEquipement.EmptyObjectRef;

	public List<IDbSpecificationObject> GetChildReportObjects(Prisarix.CAE.Model.Markers.IMarkersFiltersInfo specFiltersInfo)
	{
		return new();
	}

	/// <summary>
	/// Always reports true; assigned values are accepted and discarded.
	/// </summary>
	public bool IsSpec { get { return true; } set { } }
	/// <summary>
	/// Starts at -1 until assigned, and GetDbId returns this value as is.
	/// </summary>
	public int DbId { get; set; } = -1;

	[SpecField(Text = PipingDBLocalizationDictionary.Кол_во)]
	public double SpecCount { get; set; } = 1d;
}
