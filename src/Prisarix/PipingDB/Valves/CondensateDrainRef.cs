using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform;

// ReSharper disable once CheckNamespace
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable UnusedMemberInSuper.Global

namespace Prisarix.PipingDB.Valves;

/// <summary>
/// Spec reference to a condensate drain entry. Db is null when the referenced object is of another
/// type.
/// </summary>
[DbMapType(typeof(CondensateDrain))]
[SpecTable(Text = PipingDBLocalizationDictionary.Конденсатоотводчик, Category = PipingDBLocalizationDictionary.Арматура)]
public sealed class CondensateDrainRef : DbFixtureRef
{
   /// <summary>
   /// Возвращает информацию из базы данных
   /// </summary>
   [SpecField(Text = PlatformLocalizationDictionary.Тип)]
   public CondensateDrain? Db => DbRef as CondensateDrain;


   /// <summary>
   /// This stays null until CondensateDrain.SetEmptyObject has run.
   /// </summary>
   protected override IDbObject EmptyDbRef() => CondensateDrain.EmptyObjRef;
}
