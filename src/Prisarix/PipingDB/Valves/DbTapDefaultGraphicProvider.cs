using System;
using Prisarix.Graphic.Db;

// ReSharper disable once CheckNamespace

namespace Prisarix.PipingDB.Valves;

/// <summary>
/// Графическое представление крана из базы данных
/// </summary>
[DbDefaultGraphicStrategy(typeof(DbTap))]
public sealed class DbTapDefaultGraphicProvider : BestCompatibilityDefaultGraphicStrategy<DbTap>
{
   /// <summary>
   /// Every tap is accepted; only the diameter decides.
   /// </summary>
   protected override bool Filter(DbTap arg) => true;

   /// <summary>
   /// The nearest diameter wins, whether it is larger or smaller.
   /// </summary>
   protected override int Compare(DbTap x, DbTap y)
   {
      double diffX = Math.Abs(SourceObject.Diameter - x.Diameter);
      double diffY = Math.Abs(SourceObject.Diameter - y.Diameter);
      return diffX.CompareTo(diffY);
   }
}
