/*
 * Shared base for builders that pair one predefined family facade type with one concurrent cache
 * of drawable data. FacadeType reports the facade generic argument, and GetOrAddDataCacheEntry
 * passes the untyped family id to the injected cache access and returns what that cache gives
 * back.
 */
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.GraphicRepresentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.DataCacheControllers;
using System;

namespace Eldeza.Bim.CacheControllers.GraphicRepresentation;

internal abstract
class SpecificPredefinedDrawableFamilyDataBuilder<TFacade, TDrawableData>
   : ISpecificPredefinedDrawableFamilyDataBuilder
   where TFacade : class, IPredefinedFamilyFacade
   where TDrawableData : class, IDrawableFamilyData
 {
   private
   
   readonly
   IConcurrentCacheAccess<TDrawableData>
   _graphicDataCacheAccess;

   protected
   SpecificPredefinedDrawableFamilyDataBuilder
   
   ( IConcurrentCacheAccess<TDrawableData>
     graphicDataCacheAccess)
   {
     Guard.ThrowIf
       .Argument
       .IsNull(graphicDataCacheAccess);

     _graphicDataCacheAccess =
       graphicDataCacheAccess;
   }

   public
   Type FacadeType
   {
     // typeof(TFacade) is fixed for each closed generic type, so every instance of one subclass
     // reports the same Type.
     get =>
     typeof(TFacade);
   }

   public
   IDataCacheEntry<IDrawableFamilyData>
   GetOrAddDataCacheEntry(FamilyId familyId) =>
     _graphicDataCacheAccess
     .GetOrAddDataCacheEntry(familyId
                             .AsUntyped());
 }
