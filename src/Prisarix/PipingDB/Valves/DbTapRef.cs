using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform;

// ReSharper disable once CheckNamespace

namespace Prisarix.PipingDB.Valves;

/// <summary>
/// Ссылка на объект в базе данных
/// </summary>
[DbMapType(typeof(DbTap))]
[SpecTable(Text = PipingDBLocalizationDictionary.КраныИВентиля, Category = PlatformLocalizationDictionary.Арматура)]
public sealed class DbTapRef : DbFixtureRef
{
   /// <summary>
   /// Возвращает информацию из базы данных
   /// </summary>
   [SpecField(Text = PlatformLocalizationDictionary.Тип)]
   public DbTap? Db => DbRef as DbTap;

   /// <summary>
   /// This is null until DbTap.SetEmptyObject has been called.
   /// </summary>
   protected override IDbObject EmptyDbRef() => DbTap.EmptyObjRef;
}
