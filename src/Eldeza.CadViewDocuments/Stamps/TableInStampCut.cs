using Eldeza.Editor.Basic.Events.Documentation;
using Prisarix.Common.ValueObjects.Common;
using System;

namespace Eldeza.CadViewDocuments.Stamps
{
   /// <summary>
   /// One measurement of a registered table form.
   /// </summary>
   internal sealed record TableInStampCut
   {
      /// <summary>
      /// Measurement of a table that is not supported.
      /// </summary>
      public static readonly TableInStampCut Empty = new(
         PlacedTableBlock.NotSupported,
         null,
         TableInStampCutLayout.Empty);

      /// <summary>
      /// Initializes a table measurement.
      /// </summary>
      /// <param name="Block">The evaluated table block.</param>
      /// <param name="TableOrigin">The origin where the table block must be inserted.</param>
      /// <param name="Layout">The layout occupied by the table.</param>
      public TableInStampCut(
         PlacedTableBlock Block,
         Position3D? TableOrigin,
         TableInStampCutLayout Layout)
      {
         this.Block = Block;
         this.TableOrigin = TableOrigin;
         this.Layout = Layout;
      }

      /// <summary>
      /// Gets the evaluated table block.
      /// </summary>
      public PlacedTableBlock Block { get; init; }

      /// <summary>
      /// Gets the origin where the table block must be inserted.
      /// </summary>
      public Position3D? TableOrigin { get; init; }

      /// <summary>
      /// Gets the layout occupied by the table.
      /// </summary>
      public TableInStampCutLayout Layout { get; init; }

      /// <summary>
      /// Creates the measurement associated with an evaluated table block.
      /// </summary>
      public static TableInStampCut Of(
         PlacedTableBlock block,
         Position3D tableOrigin,
         TableInStampCutLayout layoutOfAvailableTable)
      {
         // The layout is checked even when it is not used, so callers must always pass one.
         Guard.ThrowIf.Argument.IsNull(layoutOfAvailableTable);

         // Unavailable tables keep their block and origin but occupy no layout; unsupported tables
         // collapse to the shared Empty instance, dropping the origin.
         return block.Status switch
         {
            PlacedTableBlockStatus.Available => new(
               block,
               tableOrigin,
               layoutOfAvailableTable),

            PlacedTableBlockStatus.Unavailable => new(
               block,
               tableOrigin,
               TableInStampCutLayout.Empty),

            PlacedTableBlockStatus.NotSupported => Empty,

            _ => throw new ArgumentOutOfRangeException(
               nameof(block),
               block.Status,
               null)
         };
      }
   }
}
