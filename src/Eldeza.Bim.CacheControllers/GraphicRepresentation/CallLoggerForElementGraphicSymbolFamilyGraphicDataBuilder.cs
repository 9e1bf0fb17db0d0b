/*
 * Decorates an ISpecificPredefinedDrawableFamilyDataBuilder with call logging.
 * GetOrAddDataCacheEntry and the FacadeType getter each log a Debug entry with their arguments,
 * time the forwarded call with a Stopwatch, and log the returned value and milliseconds on
 * success. On failure they log a Warning and rethrow. Nothing is cached or altered here: the
 * wrapped builder's result is returned as it came back.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache.GraphicRepresentation;
using Prisarix.Common.Logging;

namespace Eldeza.Bim.CacheControllers.GraphicRepresentation;

/// <summary>
/// The debugger steps over these members rather than into them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed
class CallLoggerForElementGraphicSymbolFamilyGraphicDataBuilder
   : ISpecificPredefinedDrawableFamilyDataBuilder
 {
   #region constructor(s)/destructor

   internal
   CallLoggerForElementGraphicSymbolFamilyGraphicDataBuilder
   ( ISpecificPredefinedDrawableFamilyDataBuilder __value
   , ILogger logger )
   {
     // The wrapped builder and the logger are validated in that order, and fields are only written
     // after both checks pass.
     Guard.ThrowIf
       .Argument
       .IsNull(__value);

     Guard.ThrowIf
       .Argument
       .IsNull(logger);

     _logger =
       logger;

     __item0 =
       __value;
   }

   #endregion


   #region interface ISpecificPredefinedDrawableFamilyDataBuilder implementation

   public
   Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableFamilyData> 
   GetOrAddDataCacheEntry
   (Eldeza.ModelsRepository.DataProvider.FamilyId familyId)
   {
     // The name is a literal string, so renaming or swapping the wrapped type does not change what
     // this wrapper logs.
     var methodName =
         "Eldeza.Bim.CacheControllers.GraphicRepresentation.ElementGraphicSymbolFamilyGraphicDataBuilder.GetOrAddDataCacheEntry";

     var arguments =
       new StringBuilder();

     // For a familyId whose ToString gives F1, the logged text is
     // "Eldeza.ModelsRepository.DataProvider.FamilyId familyId = F1 ", including the trailing
     // space.
     arguments
       .Append($"Eldeza.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ");

     _logger
       .Debug( "{MethodName} is called {Arguments}"
             , methodName
             , arguments.ToString() );   

     var timestamp =
       Stopwatch
       .StartNew();

     try
     {
       var result =
       __item0
       .GetOrAddDataCacheEntry(familyId);

       timestamp
       .Stop();

       // The cache entry is handed to the template as ReturnValue, so its rendering depends on how
       // the logger formats that object.
       _logger
         .Debug( "{MethodName} returns {ReturnValue} for"
               + " {ElapsedTime} ms"
               , methodName
               , result
               , timestamp.ElapsedMilliseconds );   

       return
         result;   
              
     }
     catch(Exception exception)
     {
       _logger
       .Warning( "{MethodName} throws {@Exception}"
               , methodName
               , exception);  

       // Rethrowing with a bare throw keeps the original stack trace; the Warning entry is an
       // addition, not a replacement for the exception.
       throw;       
     }
   }

   public Type FacadeType
   {
     get
     {
       var methodName =
           "Eldeza.Bim.CacheControllers.GraphicRepresentation.ElementGraphicSymbolFamilyGraphicDataBuilder.get_FacadeType";

       // There are no arguments to record, so an empty string is logged.
       var arguments =
       new StringBuilder();

       _logger
         .Debug( "{MethodName} is called {Arguments}"
               , methodName
               , arguments.ToString() );   

       var timestamp =
       Stopwatch
       .StartNew();

       try
       {
         var result =
         __item0
         .FacadeType;

         timestamp
         .Stop();

         _logger
           .Debug( "{MethodName} returns {ReturnValue} for"
                 + " {ElapsedTime} ms"
                 , methodName
                 , result
                 , timestamp.ElapsedMilliseconds );   

         return
           result;   
                
       }
       catch(Exception exception)
       {
         _logger
         .Warning( "{MethodName} throws {@Exception}"
                 , methodName
                 , exception);  

         throw;       
       }
     }
   }

   #endregion


   /// <summary>
   /// Target of every forwarded call; fixed at construction.
   /// </summary>
   private readonly ISpecificPredefinedDrawableFamilyDataBuilder __item0;

   private readonly ILogger _logger;

 }                                         
