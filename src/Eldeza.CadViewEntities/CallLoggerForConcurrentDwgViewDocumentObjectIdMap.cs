/*
 * Wraps one object that implements both IConcurrentDwgViewDocumentObjectIdMap and
 * IConcurrentReadOnlyDwgViewDocumentObjectIdMap, and logs each call, including property getters
 * and the indexer. TryAdd and Remove go through the writable interface. All lookups, both
 * enumerable properties and the indexer go through the read-only one. Both fields point at the
 * same object, so entries added through one interface are what the lookups read. Every member
 * follows one sequence: a debug log of name and arguments, a Stopwatch-timed forward, and then
 * either a debug log of result and elapsed milliseconds or a warning and rethrow on exception.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadViewEntities
{
    /// <summary>
    /// DebuggerStepThrough makes stepping into a member skip this wrapper's body.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentDwgViewDocumentObjectIdMap : IConcurrentDwgViewDocumentObjectIdMap , IConcurrentReadOnlyDwgViewDocumentObjectIdMap
    {
        /// <summary>
        /// This is the same instance as __item1, cast to the writable interface. Only TryAdd and
        /// Remove use it.
        /// </summary>
        private readonly IConcurrentDwgViewDocumentObjectIdMap __item0;
        private readonly IConcurrentReadOnlyDwgViewDocumentObjectIdMap __item1;
        private readonly Prisarix.Common.Logging.ILogger _logger;
        internal CallLoggerForConcurrentDwgViewDocumentObjectIdMap( object __value , Prisarix.Common.Logging.ILogger logger )
        {
            __value.ThrowIfNull( "__value" );
            logger.ThrowIfNull( "logger" );
            _logger = logger;
            // Casting twice up front means an object missing either interface fails at
            // construction with InvalidCastException.
            __item0 = (IConcurrentDwgViewDocumentObjectIdMap)__value;
            __item1 = (IConcurrentReadOnlyDwgViewDocumentObjectIdMap)__value;
        }
        public System.Boolean TryAdd( Prisarix.CadInterop.Objects.Primitives.ObjectId objectId , IViewRepresentation viewRepresentation )
        {
            // Method names carry the ConcurrentDwgViewDocumentObjectIdMap type, so logs name the
            // wrapped type rather than this class.
            var methodName = "Eldeza.CadViewEntities.ConcurrentDwgViewDocumentObjectIdMap.TryAdd";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append( $"Prisarix.CadInterop.Objects.Primitives.ObjectId {nameof(objectId)} = {objectId} " ); 
            // Arguments are rendered through string interpolation, so each shows its ToString
            // output, and a null viewRepresentation shows as empty text after the equals sign.
            arguments.Append( $"Eldeza.CadViewEntities.IViewRepresentation {nameof(viewRepresentation)} = {viewRepresentation} " ); 
            _logger.Debug( "{MethodName} is called {Arguments}" , methodName , arguments.ToString() );
            // The stopwatch starts after the entry log, so formatting the arguments is not counted
            // in the elapsed time.
            var stopWatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.TryAdd( objectId , viewRepresentation );
                stopWatch.Stop();
                // Only the bool result is logged. The pair being added is echoed only in the entry
                // line.
                _logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms" , methodName , result , stopWatch.ElapsedMilliseconds );
                return result;
            }
            catch( global::System.Exception x )
            {
                _logger.Warning( "{MethodName} throws {@Exception}" , methodName , x );
                // A bare throw keeps the caller's stack trace intact. The elapsed time is not
                // logged on this path.
                throw;
            }
        }
        public void Remove( Prisarix.CadInterop.Objects.Primitives.ObjectId objectId )
        {
            var methodName = "Eldeza.CadViewEntities.ConcurrentDwgViewDocumentObjectIdMap.Remove";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append( $"Prisarix.CadInterop.Objects.Primitives.ObjectId {nameof(objectId)} = {objectId} " ); 
            _logger.Debug( "{MethodName} is called {Arguments}" , methodName , arguments.ToString() );
            var stopWatch = Stopwatch.StartNew();
            try
            {
                __item0.Remove( objectId );
                stopWatch.Stop();
                // Void members log the elapsed time without a return value.
                _logger.Debug( "{MethodName} returns for {ElapsedTime} ms" , methodName , stopWatch.ElapsedMilliseconds );
                return;
            }
            catch( global::System.Exception x )
            {
                _logger.Warning( "{MethodName} throws {@Exception}" , methodName , x );
                throw;
            }
        }
        public System.Boolean TryGetObjectId( Eldeza.ModelsRepository.DataProvider.InstanceId instanceId , out Prisarix.CadInterop.Objects.Primitives.ObjectId objectId )
        {
            var methodName = "Eldeza.CadViewEntities.ConcurrentDwgViewDocumentObjectIdMap.TryGetObjectId";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append( $"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} " ); 
            _logger.Debug( "{MethodName} is called {Arguments}" , methodName , arguments.ToString() );
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // The out argument is assigned by the inner call and passed straight through. Its
                // value is not logged, only the bool result.
                var result = __item1.TryGetObjectId( instanceId , out objectId );
                stopWatch.Stop();
                _logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms" , methodName , result , stopWatch.ElapsedMilliseconds );
                return result;
            }
            catch( global::System.Exception x )
            {
                _logger.Warning( "{MethodName} throws {@Exception}" , methodName , x );
                throw;
            }
        }
        public System.Boolean TryGetInstanceId( Prisarix.CadInterop.Objects.Primitives.ObjectId objectId , out Eldeza.ModelsRepository.DataProvider.ProductInstanceOrFamilyId instanceId )
        {
            var methodName = "Eldeza.CadViewEntities.ConcurrentDwgViewDocumentObjectIdMap.TryGetInstanceId";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append( $"Prisarix.CadInterop.Objects.Primitives.ObjectId {nameof(objectId)} = {objectId} " ); 
            _logger.Debug( "{MethodName} is called {Arguments}" , methodName , arguments.ToString() );
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // This lookup runs the other way, from ObjectId to ProductInstanceOrFamilyId, and
                // like the other Try methods it reports only whether the lookup succeeded.
                var result = __item1.TryGetInstanceId( objectId , out instanceId );
                stopWatch.Stop();
                _logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms" , methodName , result , stopWatch.ElapsedMilliseconds );
                return result;
            }
            catch( global::System.Exception x )
            {
                _logger.Warning( "{MethodName} throws {@Exception}" , methodName , x );
                throw;
            }
        }
        /// <summary>
        /// MaybeNullWhen(false) carries the nullability contract to callers: when the result is
        /// false, viewRepresentation may be null and must not be used.
        /// </summary>
        public System.Boolean TryGetViewRepresentationIfTopmost( Eldeza.ModelsRepository.DataProvider.InstanceId instanceId , [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out Eldeza.CadViewEntities.IViewRepresentation viewRepresentation )
        {
            var methodName = "Eldeza.CadViewEntities.ConcurrentDwgViewDocumentObjectIdMap.TryGetViewRepresentationIfTopmost";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append( $"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} " ); 
            _logger.Debug( "{MethodName} is called {Arguments}" , methodName , arguments.ToString() );
            var stopWatch = Stopwatch.StartNew();
            try
            {
                var result = __item1.TryGetViewRepresentationIfTopmost( instanceId , out viewRepresentation );
                stopWatch.Stop();
                _logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms" , methodName , result , stopWatch.ElapsedMilliseconds );
                return result;
            }
            catch( global::System.Exception x )
            {
                _logger.Warning( "{MethodName} throws {@Exception}" , methodName , x );
                throw;
            }
        }
        public System.Boolean ContainsInstanceId( Eldeza.ModelsRepository.DataProvider.InstanceId instanceId )
        {
            var methodName = "Eldeza.CadViewEntities.ConcurrentDwgViewDocumentObjectIdMap.ContainsInstanceId";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append( $"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} " ); 
            _logger.Debug( "{MethodName} is called {Arguments}" , methodName , arguments.ToString() );
            var stopWatch = Stopwatch.StartNew();
            try
            {
                var result = __item1.ContainsInstanceId( instanceId );
                stopWatch.Stop();
                _logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms" , methodName , result , stopWatch.ElapsedMilliseconds );
                return result;
            }
            catch( global::System.Exception x )
            {
                _logger.Warning( "{MethodName} throws {@Exception}" , methodName , x );
                throw;
            }
        }
        public System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.InstanceId> InstanceIds
        {
            get
            {
                var methodName = "Eldeza.CadViewEntities.ConcurrentDwgViewDocumentObjectIdMap.get_InstanceIds";
                var arguments = new global::System.Text.StringBuilder();
                // Property getters have no arguments, so the entry line logs an empty argument
                // string.
                _logger.Debug( "{MethodName} is called {Arguments}" , methodName , arguments.ToString() );
                var stopWatch = Stopwatch.StartNew();
                try
                {
                    // Only obtaining the sequence is timed and guarded. Any work done while a
                    // caller enumerates it happens after this getter returns, outside the
                    // stopwatch and the catch.
                    var result = __item1.InstanceIds;
                    stopWatch.Stop();
                    // The sequence object itself is logged, not its elements.
                    _logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms" , methodName , result , stopWatch.ElapsedMilliseconds );
                    return result;
                }
                catch( global::System.Exception x )
                {
                    _logger.Warning( "{MethodName} throws {@Exception}" , methodName , x );
                    throw;
                }
            }
        }
        public System.Collections.Generic.IEnumerable<Eldeza.CadViewEntities.IViewRepresentation> ViewRepresentations
        {
            get
            {
                var methodName = "Eldeza.CadViewEntities.ConcurrentDwgViewDocumentObjectIdMap.get_ViewRepresentations";
                var arguments = new global::System.Text.StringBuilder();
                _logger.Debug( "{MethodName} is called {Arguments}" , methodName , arguments.ToString() );
                var stopWatch = Stopwatch.StartNew();
                try
                {
                    var result = __item1.ViewRepresentations;
                    stopWatch.Stop();
                    _logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms" , methodName , result , stopWatch.ElapsedMilliseconds );
                    return result;
                }
                catch( global::System.Exception x )
                {
                    _logger.Warning( "{MethodName} throws {@Exception}" , methodName , x );
                    throw;
                }
            }
        }
        /// <summary>
        /// The indexer logs as get_Item. Whatever the inner indexer does for an instanceId it does
        /// not hold, including throwing, is logged as a warning and passed on unchanged.
        /// </summary>
        public Prisarix.CadInterop.Objects.Primitives.ObjectId this[ Eldeza.ModelsRepository.DataProvider.InstanceId instanceId ]
        {
            get
            {
                var methodName = "Eldeza.CadViewEntities.ConcurrentDwgViewDocumentObjectIdMap.get_Item";
                var arguments = new global::System.Text.StringBuilder();
                arguments.Append( $"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} " ); 
                _logger.Debug( "{MethodName} is called {Arguments}" , methodName , arguments.ToString() );
                var stopWatch = Stopwatch.StartNew();
                try
                {
                    var result = __item1[instanceId];
                    stopWatch.Stop();
                    _logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms" , methodName , result , stopWatch.ElapsedMilliseconds );
                    return result;
                }
                catch( global::System.Exception x )
                {
                    _logger.Warning( "{MethodName} throws {@Exception}" , methodName , x );
                    throw;
                }
            }
        }
    }
}
