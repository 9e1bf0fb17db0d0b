/*
 * Forwards Subscribe and the Priority getter of a concurrent repository description router
 * subscriber to a wrapped instance and logs each call around it. Each call is logged at Debug
 * before it runs, and again with the elapsed milliseconds after it returns normally; if it throws,
 * a Warning is logged and the exception is rethrown. The wrapped subscriber and the logger are set
 * once in the constructor, so the wrapper keeps no other state between calls.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.Bim.CacheControllers.GraphicRepresentation;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these forwarding members instead of stopping
/// inside them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed
class CallLoggerForConcurrentProductInstanceUserDefinedLayersDescriptionRouterSubscriber
   : IConcurrentRepositoryDescriptionRouterSubscriber
 {
   #region constructor(s)/destructor

   internal
   CallLoggerForConcurrentProductInstanceUserDefinedLayersDescriptionRouterSubscriber
   ( IConcurrentRepositoryDescriptionRouterSubscriber __value
   , ILogger logger )
   {
     // Both dependencies are checked before either field is assigned, so a failing check leaves no
     // half-built wrapper behind.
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


   #region interface IConcurrentRepositoryDescriptionRouterSubscriber implementation

   public
   void
   Subscribe
   (IRepositoryDescriptionRouterWithNoneData router)
   {
     // The logged name is a fixed string, not taken from the wrapped object's runtime type, so it
     // stays the same whichever implementation is passed in.
     var methodName =
         "Eldeza.Bim.CacheControllers.GraphicRepresentation.ConcurrentProductInstanceUserDefinedLayersDescriptionRouterSubscriber.Subscribe";

     var arguments =
       new StringBuilder();

     // The router is formatted through string interpolation, so its ToString text goes into the
     // log and a null router appears as empty text; the router itself reaches the wrapped call
     // unchanged.
     arguments
       .Append($"Eldeza.DescriptionRouters.DescriptionRouters.IRepositoryDescriptionRouterWithNoneData router = {router} ");

     _logger
       .Debug( "{MethodName} is called {Arguments}"
             , methodName
             , arguments.ToString() );   

     var timestamp =
       Stopwatch
       .StartNew();

     try
     {
       __item0
       .Subscribe(router);

       // The watch is stopped before the success entry is written, so logging time is not counted;
       // on the throwing path it is never read and no duration is logged.
       timestamp
       .Stop();

       _logger
         .Debug( "{MethodName} returns for"
               + " {ElapsedTime} ms"
               , methodName  
               , timestamp.ElapsedMilliseconds );        
     }
     catch(Exception exception)
     {
       _logger
       .Warning( "{MethodName} throws {@Exception}"
               , methodName
               , exception);  

       // A bare throw rethrows the same exception object with its original stack trace, so callers
       // see the failure exactly as the wrapped subscriber raised it.
       throw;       
     }
   }

   public SubscriberPriority Priority
   {
     get
     {
       var methodName =
           "Eldeza.Bim.CacheControllers.GraphicRepresentation.ConcurrentProductInstanceUserDefinedLayersDescriptionRouterSubscriber.get_Priority";

       // Priority takes no arguments, so this builder stays empty and the entry log gets an empty
       // Arguments value.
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
         .Priority;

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
   /// The subscriber that every member forwards to; it is readonly and set only by the constructor.
   /// </summary>
   private readonly IConcurrentRepositoryDescriptionRouterSubscriber __item0;

   private readonly ILogger _logger;

 }                                         
