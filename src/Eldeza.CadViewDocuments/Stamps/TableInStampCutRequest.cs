/*
 * Bundles the table id, source, settings and sheets that a table job measures from. As a record it
 * compares by value, and that equality decides whether the queue treats a reread job as unchanged.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments.Stamps
{
   /// <summary>
   /// The complete input that can change a registered table's occupied boundary.
   /// </summary>
   internal sealed record TableInStampCutRequest<TSource>
   {
      public TableInStampCutRequest(
         FamilyId TableId,
         TSource Source,
         TableInStampSettings Settings,
         StampSheets Sheets)
      {
         this.TableId = TableId;
         this.Source = Source;
         this.Settings = Settings;
         this.Sheets = Sheets;
      }

      public FamilyId TableId { init; get; }

      public TSource Source { init; get; }

      public TableInStampSettings Settings { init; get; }

      public StampSheets Sheets { init; get; }
   }
}
