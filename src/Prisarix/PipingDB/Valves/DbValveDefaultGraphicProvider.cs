/*
 * Chooses a default graphic for a valve from candidates with the same local resistance type,
 * preferring the closest diameter.
 */
using System;
using Prisarix.Graphic.Db;
using Prisarix.WS.DbObjects;

// ReSharper disable once CheckNamespace

namespace Prisarix.PipingDB.Valves;

/// <summary>
/// Графическое представление клапана из базы данных
/// </summary>
[DbDefaultGraphicStrategy(typeof(DbValve))]
public sealed class DbValveDefaultGraphicProvider : BestCompatibilityDefaultGraphicStrategy<DbValve>
{
   /// <summary>
   /// Candidates with a different LocalResistanceType are rejected.
   /// </summary>
   protected override bool Filter(DbValve arg) => SourceObject.LocalResistanceType == arg.LocalResistanceType;

   protected override int Compare(DbValve x, DbValve y)
   {
      double diffX = Math.Abs(SourceObject.Diameter - x.Diameter);
      double diffY = Math.Abs(SourceObject.Diameter - y.Diameter);
      return diffX.CompareTo(diffY);
   }
}
