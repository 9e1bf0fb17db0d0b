/*
 * Binds the generic base to the trace graphic symbol facade and its data, so FacadeType reports
 * ITraceGraphicSymbol and lookups go to the ITraceGraphicSymbolData cache.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Bim.CacheControllers.GraphicRepresentation;


[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class TraceSymbolDrawableFamilyDataBuilder
   : SpecificPredefinedDrawableFamilyDataBuilder<ITraceGraphicSymbol, ITraceGraphicSymbolData>
 {
   public
   TraceSymbolDrawableFamilyDataBuilder
   (IConcurrentCacheAccess<ITraceGraphicSymbolData> graphicDataCacheAccess)
     : base(graphicDataCacheAccess)
   {
     // The base constructor has already run the same check by the time this line executes.
     Guard.ThrowIf
       .Argument
       .IsNull(graphicDataCacheAccess);
   }
 }
