/*
 * Declares a contract that reports a document type and, for a view description, gets or adds a
 * cache entry of view data.
 */
using System;

using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;


namespace Eldeza.Bim.CacheControllers
{
    public interface IConcurrentDocumentDataCacheAccess
    {
        /// <devdoc>Internal use only.</devdoc>
        //Specific property

        System.Type DocumentType { get; }


        /// <devdoc>Internal use only.</devdoc>
        //Specific method
        IDataCacheEntry<IViewData> GetOrAddDataCacheEntry(IViewDescription description);
    }
}
