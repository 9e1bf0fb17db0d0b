/*
 * Declares a builder that turns one family cache entry and one property description into a
 * read-only list of context menu items.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;

namespace Eldeza.ModelsRepository.PropertyPage
{
  public interface IFamilyContextMenuItemsBuilder
  {
    IReadOnlyList<IContextMenuItem> Build (IDataCacheEntry <IFamilyDescriptionData> entry,IPropertyDescriptionData property);
  }
}
