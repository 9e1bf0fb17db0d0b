using System.Collections.Generic;

namespace Eldeza.CadViewDocuments.Stamps
{
   internal abstract partial class TableInStampCutJob
   {
      /// <summary>
      /// Whether the table's source holds any of <paramref name="changedContentKeys"/>, so its layout must be cut again.
      /// </summary>
      public bool HasContentIn(IReadOnlySet<TableInStampContentKey> changedContentKeys)
      {
         Guard.ThrowIf.Argument.IsNull(changedContentKeys);

         foreach (TableInStampContentKey contentKey in _contentKeys)
         {
            if (changedContentKeys.Contains(contentKey))
            {
               return true;
            }
         }

         return false;
      }
   }
}
