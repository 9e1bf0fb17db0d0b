/*
 * Wraps the IFC definition providers and the definitions DTO converter in call loggers, and
 * declares the internal interfaces they and the schemas expose. Each wrapper implements the same
 * interface as the instance it holds and forwards every member to it unchanged. Around each
 * forwarded call it logs a debug entry with the formatted arguments, then a debug exit with the
 * result and elapsed milliseconds. If the call throws, it logs a warning with the exception and
 * rethrows it. Wrappers keep no state besides the inner instance and the logger, so they add
 * logging without changing results, out values or exceptions.
 */
#pragma warning disable CS0108, CS0219, CS0414, CS0436, CS0649, CS1573, CS1591, CS1998, CS8019
using Prisarix.Common.Logging;

namespace Eldeza.IfcMapping.StandardDefinitions
{
    #pragma warning restore
    // CallLoggerForConcurrentIfcValueTypeCorrespondencesProvider
    #pragma warning disable

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed 
    class CallLoggerForConcurrentIfcValueTypeCorrespondencesProvider : Eldeza.IfcMapping.Visualization.IConcurrentIfcValueTypeCorrespondencesProvider
    {
        /// <summary>
        /// The wrapped provider that every member forwards to; set once in the constructor and
        /// never replaced, so a wrapper always delegates to the same instance.
        /// </summary>
        private readonly Eldeza.IfcMapping.Visualization.IConcurrentIfcValueTypeCorrespondencesProvider __item0;
        /// <summary>
        /// Receives the entry and exit debug messages and the warning for a failing call; shared by
        /// all members of this wrapper.
        /// </summary>
        private readonly Prisarix.Common.Logging.ILogger _logger;

        #pragma warning disable

        /// <summary>
        /// Internal, so only code in this assembly can build the wrapper, pairing an existing
        /// provider with the logger it should report to.
        /// </summary>
        internal CallLoggerForConcurrentIfcValueTypeCorrespondencesProvider(Eldeza.IfcMapping.Visualization.IConcurrentIfcValueTypeCorrespondencesProvider __value, Prisarix.Common.Logging.ILogger logger)
        {
            // Both arguments are checked for null before any field is set, so later members can
            // dereference __item0 and _logger without checks of their own.
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        #pragma warning restore
        /// <summary>
        /// Forwards to the inner provider and returns its set as is; the wrapper neither caches nor
        /// copies it, so two calls give whatever the inner provider gives twice.
        /// </summary>
        public global::Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.IfcMapping.Visualization.IfcValueTypeCorrespondence> GetCorrespondences(global::Eldeza.ModelsRepository.DataProvider.IfcVersion schemaVersion)
        {
            // The logged name is this fixed text, naming the inner provider's class rather than
            // the wrapper, whatever concrete type __item0 actually has.
            const string __methodName = "Eldeza.IfcMapping.StandardDefinitions.ConcurrentIfcValueTypeCorrespondencesProvider.GetCorrespondences";
            global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
            // The cast to object makes the interpolation format the value through ToString; a null
            // value would appear as an empty string after the equals sign, and each argument ends
            // with a space.
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.IfcVersion schemaVersion = {((object)schemaVersion)} ");
            // The argument text is built on every call before Debug is invoked, whatever log level
            // is active, because the StringBuilder work happens in this method.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            // The stopwatch starts after the entry message is written, so the reported time covers
            // only the inner call and not the logging before it.
            global::System.Diagnostics.Stopwatch sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Any exception from the inner provider leaves the try block here, before the
                // stopwatch is stopped or the exit message is written.
                var __result = this.__item0.GetCorrespondences(schemaVersion);
                sw.Stop();
                // ElapsedMilliseconds is a whole number that truncates, so a call lasting 2.9 ms
                // is reported as 2 ms and a very fast call as 0 ms.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception ex)
            {
                // The warning carries only the method name and the exception; the elapsed time is
                // not logged on this path, and the stopwatch is left running.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see exactly what the inner provider threw.
                throw;
            }
        }

        /// <summary>
        /// Both the bool result and the out value come straight from the inner provider; when it
        /// returns false the out value may be null, as MaybeNullWhen(false) declares.
        /// </summary>
        public bool TryGetCorrespondence(global::Eldeza.ModelsRepository.DataProvider.IfcVersion schemaVersion, global::Eldeza.ModelsRepository.DataProvider.TypeDefinitionId typeDefinitionId, global::Eldeza.ModelsRepository.DataProvider.IfcTypeInfo ifcDataType, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out Eldeza.IfcMapping.Visualization.IfcValueTypeCorrespondence correspondence)
        {
            const string __methodName = "Eldeza.IfcMapping.StandardDefinitions.ConcurrentIfcValueTypeCorrespondencesProvider.TryGetCorrespondence";
            global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
            // All three inputs go into one Arguments string in declaration order, for example a
            // version, a type definition id and a type info each followed by a space.
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.IfcVersion schemaVersion = {((object)schemaVersion)} ");
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.TypeDefinitionId typeDefinitionId = {((object)typeDefinitionId)} ");
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.IfcTypeInfo ifcDataType = {((object)ifcDataType)} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            global::System.Diagnostics.Stopwatch sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The caller's out variable is passed through directly, so the inner provider
                // assigns it; if the inner call throws, the exception propagates and the caller
                // never reads the value.
                var __result = this.__item0.TryGetCorrespondence(schemaVersion, typeDefinitionId, ifcDataType, out correspondence);
                sw.Stop();
                // Only the bool is logged as the return value; the correspondence returned through
                // out does not appear in the log.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Same forwarding as TryGetCorrespondence but without an IFC data type, so the inner
        /// provider alone decides which correspondence counts as the default for the version and
        /// type definition.
        /// </summary>
        public bool TryGetDefaultCorrespondence(global::Eldeza.ModelsRepository.DataProvider.IfcVersion schemaVersion, global::Eldeza.ModelsRepository.DataProvider.TypeDefinitionId typeDefinitionId, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out Eldeza.IfcMapping.Visualization.IfcValueTypeCorrespondence correspondence)
        {
            const string __methodName = "Eldeza.IfcMapping.StandardDefinitions.ConcurrentIfcValueTypeCorrespondencesProvider.TryGetDefaultCorrespondence";
            global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.IfcVersion schemaVersion = {((object)schemaVersion)} ");
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.TypeDefinitionId typeDefinitionId = {((object)typeDefinitionId)} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            global::System.Diagnostics.Stopwatch sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The out value is filled by the inner provider and handed back untouched; the
                // wrapper never reads or replaces it.
                var __result = this.__item0.TryGetDefaultCorrespondence(schemaVersion, typeDefinitionId, out correspondence);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
    }
    #pragma warning restore
    // CallLoggerForIfc2X3DefinitionsProvider
    #pragma warning disable

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed 
    class CallLoggerForIfc2X3DefinitionsProvider : IVersionSpecificIfcDefinitionsProvider
    {
        /// <summary>
        /// The version-specific provider behind this wrapper; nothing here checks that its
        /// SchemaVersion actually matches the version in the wrapper's name.
        /// </summary>
        private readonly IVersionSpecificIfcDefinitionsProvider __item0;
        private readonly Prisarix.Common.Logging.ILogger _logger;

        #pragma warning disable

        /// <summary>
        /// Takes any IVersionSpecificIfcDefinitionsProvider, so the version this wrapper reports in
        /// its logs depends on which instance the caller supplies.
        /// </summary>
        internal CallLoggerForIfc2X3DefinitionsProvider(IVersionSpecificIfcDefinitionsProvider __value, Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        #pragma warning restore
        /// <summary>
        /// Each read of this property is logged and timed separately, so code that reads it
        /// repeatedly produces one entry and one exit message per read.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataProvider.IfcVersion SchemaVersion
        {
            get
            {
                // The get_ prefix mirrors the name C# gives a property getter, so log entries for
                // property reads look like method calls.
                const string __methodName = "Eldeza.IfcMapping.StandardDefinitions.Ifc2X3DefinitionsProvider.get_SchemaVersion";
                global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
                // A property getter has no parameters, so the Arguments text is always empty and
                // the entry message ends right after "is called".
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                global::System.Diagnostics.Stopwatch sw = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = this.__item0.SchemaVersion;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, sw.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the inner provider's dictionary of class information keyed by IFC object class,
        /// as is; the wrapper adds no filtering.
        /// </summary>
        public global::Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<Eldeza.ModelsRepository.DataProvider.IfcObjectClass, Eldeza.IfcMapping.Visualization.IfcClassInfo> Classes
        {
            get
            {
                const string __methodName = "Eldeza.IfcMapping.StandardDefinitions.Ifc2X3DefinitionsProvider.get_Classes";
                global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                global::System.Diagnostics.Stopwatch sw = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The dictionary itself is logged as the return value, so what the exit
                    // message shows depends on how the logger formats that collection.
                    var __result = this.__item0.Classes;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, sw.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Passes the inner provider's standard property set through unchanged, with the same
        /// entry, exit and warning logging as the other getters.
        /// </summary>
        public global::Eldeza.IfcMapping.Visualization.StandardIfcProperties StandardProperties
        {
            get
            {
                const string __methodName = "Eldeza.IfcMapping.StandardDefinitions.Ifc2X3DefinitionsProvider.get_StandardProperties";
                global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                global::System.Diagnostics.Stopwatch sw = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = this.__item0.StandardProperties;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, sw.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Maps each IFC property to the type information constraining its values, as the inner
        /// provider reports it.
        /// </summary>
        public global::Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<Eldeza.IfcMapping.Visualization.IfcPropertyInfo, Eldeza.ModelsRepository.DataProvider.IfcTypeInfo> PropertyTypeConstraints
        {
            get
            {
                const string __methodName = "Eldeza.IfcMapping.StandardDefinitions.Ifc2X3DefinitionsProvider.get_PropertyTypeConstraints";
                global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                global::System.Diagnostics.Stopwatch sw = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = this.__item0.PropertyTypeConstraints;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, sw.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                    throw;
                }
            }
        }
    }
    #pragma warning restore
    // CallLoggerForIfc4DefinitionsProvider
    #pragma warning disable

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed 
    class CallLoggerForIfc4DefinitionsProvider : IVersionSpecificIfcDefinitionsProvider
    {
        /// <summary>
        /// Same shape as the Ifc2X3 wrapper; only the names written to the log differ.
        /// </summary>
        private readonly IVersionSpecificIfcDefinitionsProvider __item0;
        private readonly Prisarix.Common.Logging.ILogger _logger;

        #pragma warning disable

        /// <summary>
        /// As with the other wrappers, a null provider or logger is refused here, before either
        /// field is set.
        /// </summary>
        internal CallLoggerForIfc4DefinitionsProvider(IVersionSpecificIfcDefinitionsProvider __value, Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        #pragma warning restore
        public global::Eldeza.ModelsRepository.DataProvider.IfcVersion SchemaVersion
        {
            get
            {
                // Names the Ifc4 provider, which keeps these log lines apart from the Ifc2X3 ones
                // even though both wrappers forward through the same interface.
                const string __methodName = "Eldeza.IfcMapping.StandardDefinitions.Ifc4DefinitionsProvider.get_SchemaVersion";
                global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                global::System.Diagnostics.Stopwatch sw = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = this.__item0.SchemaVersion;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, sw.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Forwards to the inner provider's class dictionary and logs it on return, as the Ifc2X3
        /// wrapper does.
        /// </summary>
        public global::Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<Eldeza.ModelsRepository.DataProvider.IfcObjectClass, Eldeza.IfcMapping.Visualization.IfcClassInfo> Classes
        {
            get
            {
                const string __methodName = "Eldeza.IfcMapping.StandardDefinitions.Ifc4DefinitionsProvider.get_Classes";
                global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                global::System.Diagnostics.Stopwatch sw = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = this.__item0.Classes;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, sw.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the inner provider's standard properties unchanged.
        /// </summary>
        public global::Eldeza.IfcMapping.Visualization.StandardIfcProperties StandardProperties
        {
            get
            {
                const string __methodName = "Eldeza.IfcMapping.StandardDefinitions.Ifc4DefinitionsProvider.get_StandardProperties";
                global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                global::System.Diagnostics.Stopwatch sw = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = this.__item0.StandardProperties;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, sw.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the inner provider's property-to-type constraint dictionary unchanged.
        /// </summary>
        public global::Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<Eldeza.IfcMapping.Visualization.IfcPropertyInfo, Eldeza.ModelsRepository.DataProvider.IfcTypeInfo> PropertyTypeConstraints
        {
            get
            {
                const string __methodName = "Eldeza.IfcMapping.StandardDefinitions.Ifc4DefinitionsProvider.get_PropertyTypeConstraints";
                global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                global::System.Diagnostics.Stopwatch sw = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = this.__item0.PropertyTypeConstraints;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, sw.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                    throw;
                }
            }
        }
    }
    #pragma warning restore
    // CallLoggerForIfcStandardDefinitionsDtoConverter
    #pragma warning disable

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed 
    class CallLoggerForIfcStandardDefinitionsDtoConverter : IIfcStandardDefinitionsDtoConverter
    {
        /// <summary>
        /// The converter that performs the actual DTO conversion; this wrapper only logs around it.
        /// </summary>
        private readonly IIfcStandardDefinitionsDtoConverter __item0;
        private readonly Prisarix.Common.Logging.ILogger _logger;

        #pragma warning disable

        /// <summary>
        /// Rejects a null converter or logger before storing either, as the provider wrappers do.
        /// </summary>
        internal CallLoggerForIfcStandardDefinitionsDtoConverter(IIfcStandardDefinitionsDtoConverter __value, Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        #pragma warning restore
        /// <summary>
        /// Converts through the inner converter and returns its IfcStandardDefinitions without
        /// changes; a null dto is not checked here and is passed on as given.
        /// </summary>
        public IfcStandardDefinitions FromDto(IfcStandardDefinitionsDto dto)
        {
            const string __methodName = "Eldeza.IfcMapping.StandardDefinitions.IfcStandardDefinitionsDtoConverter.FromDto";
            global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
            // The dto is formatted with ToString, so the log shows whatever text its type
            // produces, or nothing after the equals sign when dto is null.
            __arguments.Append($"Eldeza.IfcMapping.StandardDefinitions.IfcStandardDefinitionsDto dto = {((object)dto)} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            global::System.Diagnostics.Stopwatch sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Exceptions thrown by the conversion are logged as warnings below and then
                // rethrown unchanged.
                var __result = this.__item0.FromDto(dto);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
    }
    #pragma warning restore
    // IConcurrentIfcStandardDefinitionsSchema
    #pragma warning disable

    internal 
    interface IConcurrentIfcStandardDefinitionsSchema
    {
        /// <summary>
        /// Returns the standard definitions for one IFC schema version; callers supply the version
        /// explicitly on each call.
        /// </summary>
        IfcStandardDefinitions GetStandardDefinitions(global::Eldeza.ModelsRepository.DataProvider.IfcVersion schemaVersion);
    }
    #pragma warning restore
    // IConcurrentIfcTypesByValueTypeSchema
    #pragma warning disable

    internal 
    interface IConcurrentIfcTypesByValueTypeSchema
    {
        /// <summary>
        /// Looks up the IFC types for a schema version and a CLR value type; on false the out value
        /// may be null, as MaybeNullWhen(false) declares.
        /// </summary>
        bool TryGetIfcTypes(global::Eldeza.ModelsRepository.DataProvider.IfcVersion schemaVersion, global::System.Type valueType, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out IfcTypesOfValueType ifcTypes);
    }
    #pragma warning restore
    // IIfcStandardDefinitionsDtoConverter
    #pragma warning disable

    internal 
    interface IIfcStandardDefinitionsDtoConverter
    {
        /// <summary>
        /// Builds IfcStandardDefinitions from its DTO form; the logging wrapper above implements
        /// this same contract.
        /// </summary>
        IfcStandardDefinitions FromDto(IfcStandardDefinitionsDto dto);
    }
    #pragma warning restore
    // IVersionSpecificIfcDefinitionsProvider
    #pragma warning disable

    internal 
    interface IVersionSpecificIfcDefinitionsProvider
    {
        /// <summary>
        /// The schema version whose definitions this provider supplies, which lets a caller tell
        /// one version-specific provider from another.
        /// </summary>
        global::Eldeza.ModelsRepository.DataProvider.IfcVersion SchemaVersion { get; }
        /// <summary>
        /// IFC object classes mapped to their class information for this provider's schema version.
        /// </summary>
        global::Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<global::Eldeza.ModelsRepository.DataProvider.IfcObjectClass, Eldeza.IfcMapping.Visualization.IfcClassInfo> Classes { get; }
        /// <summary>
        /// The standard IFC property definitions for this provider's schema version.
        /// </summary>
        global::Eldeza.IfcMapping.Visualization.StandardIfcProperties StandardProperties { get; }
        /// <summary>
        /// Each IFC property mapped to the type information that constrains its values.
        /// </summary>
        global::Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<Eldeza.IfcMapping.Visualization.IfcPropertyInfo, global::Eldeza.ModelsRepository.DataProvider.IfcTypeInfo> PropertyTypeConstraints { get; }
    }
    #pragma warning restore
}
