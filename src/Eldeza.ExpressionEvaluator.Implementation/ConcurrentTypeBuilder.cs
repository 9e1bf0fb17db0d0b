/*
 * Uses Reflection.Emit to generate state classes: their properties expose an evaluation context's
 * parameter values and their methods forward to custom functions. For each generated class it also
 * returns a delegate that builds an instance for a given context. A single base class is built
 * lazily from the first request that needs it. It holds the context, function-list and converter
 * fields, a generic conversion method, and one forwarding method per custom function. For each
 * distinct set of parameter types, a derived class adds a chaining constructor, one typed getter
 * per parameter and converting overloads, and is cached with its compiled creator. Both caches
 * hold Lazy instances, so concurrent callers build each type once, and a failed build is evicted
 * so a later call retries it.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ExpressionEvaluator.Implementation;

/// <inheritdoc />
[Localizable(false)]
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentTypeBuilder : IConcurrentTypeBuilder
{
    /// <summary>
    /// Name of the protected context field. The base type emits it, and CreateBaseType looks it up
    /// by this name so derived getters can load it.
    /// </summary>
    private const string ContextFieldName = "_evaluationContext";
    /// <summary>
    /// Constructor signature shared by the base constructor, the derived constructor and the
    /// compiled creator, in the order context, function list, converters. The argument order in
    /// every emitted constructor depends on this order.
    /// </summary>
    private static readonly Type[] CtorParams;
    /// <summary>
    /// Getter of ExpressionEvaluationContext.ParameterValues, called from each emitted property
    /// getter.
    /// </summary>
    private static readonly MethodInfo ParameterValuesAccessor;
    /// <summary>
    /// Private static generic CompileCreator, closed over each generated type through
    /// MakeGenericMethod because that type only exists at run time.
    /// </summary>
    private static readonly MethodInfo CreatorCompilerMethod =
        typeof(ConcurrentTypeBuilder).GetMethod(
            nameof(CompileCreator),
            BindingFlags.Static | BindingFlags.NonPublic) ??
        throw new InvalidOperationException("Cannot initialize CreatorCompilerMethod");
    /// <summary>
    /// Indexer called on the IReadOnlyList&lt;ICustomFunction&gt; field; the covariant
    /// IReadOnlyList&lt;out T&gt; lets the object-typed indexer serve it.
    /// </summary>
    private static readonly MethodInfo ValueIndexingOperator =
        typeof(IReadOnlyList<object>).GetMethod("get_Item") ??
        throw new InvalidOperationException("Cannot initialize ValueIndexingOperator");
    /// <summary>
    /// Indexer of the ConstantList&lt;object&gt; struct returned by ParameterValues; emitted with
    /// call on the struct's address.
    /// </summary>
    private static readonly MethodInfo ParameterValueIndexingOperator =
        typeof(ConstantList<object>).GetMethod("get_Item") ??
        throw new InvalidOperationException("Cannot initialize ParameterValueIndexingOperator");
    /// <summary>
    /// Generic conversion method of ValueTypeConvertersCollection that takes a context argument,
    /// closed over TIn and TOut inside the emitted conversion method.
    /// </summary>
    private static readonly MethodInfo GenericConversionMethod;

    /// <summary>
    /// Maps a parameter index to the name of its generated property.
    /// </summary>
    private readonly IConcurrentPropertyNameProvider _propertyNameProvider;
    /// <summary>
    /// Shared module that every generated type is defined in; DefineType on it is serialized by a
    /// lock.
    /// </summary>
    private readonly ModuleBuilder _moduleBuilder;
    /// <summary>
    /// Per-key cache of derived types with their creators. The key is the parameter types only, so
    /// the functions, converters and conversion name of the first request for a key are baked into
    /// what later requests get.
    /// </summary>
    private readonly ConcurrentDictionary<TypesCollection, Lazy<(Type TypeInfo, Func<ExpressionEvaluationContext, object> Creator)>> _typeCache = new();
    /// <summary>
    /// Lazily published base type; it is reset to null when building it throws, so the next request
    /// tries again.
    /// </summary>
    private Lazy<BaseType>? _baseType;

    /// <summary>
    /// Each builder instance owns its own run-only dynamic assembly and module.
    /// </summary>
    public ConcurrentTypeBuilder(IConcurrentPropertyNameProvider propertyNameProvider)
    {
        Guard.ThrowIf.Argument.IsNull(propertyNameProvider);

        _propertyNameProvider = propertyNameProvider;

        AssemblyName assemblyName = new AssemblyName("DynamicTypesAssembly");

        AssemblyBuilder assemblyBuilder =
            AssemblyBuilder.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run);

        _moduleBuilder = assemblyBuilder.DefineDynamicModule("DynamicFormulaTypes.dll");
    }

    static ConcurrentTypeBuilder()
    {
        CtorParams = new[]
        {
            typeof(ExpressionEvaluationContext),
            typeof(IReadOnlyList<ICustomFunction>),
            typeof(ValueTypeConvertersCollection)
        };

        MethodInfo? accessor = typeof(ExpressionEvaluationContext)
            .GetProperty(nameof(ExpressionEvaluationContext.ParameterValues))
            ?.GetMethod;

        if (accessor is null)
        {
            throw new InvalidOperationException("Cannot initialize ParameterValuesAccessor");
        }

        ParameterValuesAccessor = accessor;
        GenericConversionMethod = TypeMemberAccessHelper.GetGenericConvertMethodWithContextArgument(
            typeof(ValueTypeConvertersCollection),
            "Convert");
    }

    /// <inheritdoc />
    public Type GenerateType(
        ExpressionEvaluationContext evaluationContext,
        ReadOnlyList<ICustomFunction> customFunctions,
        ValueTypeConvertersCollection convertersCollection,
        string customConversionMethodName,
        out Func<ExpressionEvaluationContext, object> creator)
    {
        // ReadOnlyList is a struct, so its validity flag is checked instead of a null test.
        Guard.ThrowIf.Argument.IsStructNotInitialized(customFunctions.IsValid);
        Guard.ThrowIf.Argument.IsNull(customConversionMethodName);
        Guard.ThrowIf.Argument.IsNull(convertersCollection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);

        // Example: two contexts that both have parameter types (double, string) map to the same
        // key and share one generated type.
        TypesCollection key = new(evaluationContext.ParameterTypes);

        // Fast path that avoids allocating a request when the key is already cached.
        if (!_typeCache.TryGetValue(key, out Lazy<(Type TypeInfo, Func<ExpressionEvaluationContext, object> Creator)>? cachedType))
        {
            TypeCreationRequest request = new(this, evaluationContext, customFunctions.AsReadOnly(), convertersCollection, customConversionMethodName);
            // The static lambda reads the request through GetOrAdd's argument, so no closure is
            // allocated. ExecutionAndPublication runs CreateType at most once per Lazy even when
            // several threads race on one key.
            cachedType = _typeCache.GetOrAdd(key, static (_, request) => new Lazy<(Type TypeInfo, Func<ExpressionEvaluationContext, object> Creator)>(request.CreateType, LazyThreadSafetyMode.ExecutionAndPublication), request);
        }

        // The Lazy is evaluated outside GetOrAdd, so the type is built on first use and not inside
        // the dictionary's add.
        try
        {
            (Type TypeInfo, Func<ExpressionEvaluationContext, object> Creator) type = cachedType.Value;
            creator = type.Creator;

            return type.TypeInfo;
        }
        catch
        {
            // A Lazy in this mode caches its exception, so the entry is removed to allow a retry.
            // The pair overload removes it only if it still holds this same Lazy, which leaves a
            // replacement added by another thread in place.
            _typeCache.TryRemove(new(key, cachedType));

            throw;
        }
    }

    /// <summary>
    /// Builds one derived type. The base type must exist first, because the derived constructor
    /// chains to its constructor and the getters load its protected context field.
    /// </summary>
    private (Type TypeInfo, Func<ExpressionEvaluationContext, object> Creator) CreateType(TypeCreationRequest request)
    {
        BaseType baseType = GetOrCreateBaseType(request);

        TypeBuilder typeBuilder = GetTypeBuilder(baseType.Type);

        // The derived type declares a constructor with the same three parameters that forwards all
        // of them to the base constructor.
        EmitConstructor(typeBuilder, baseType.Constructor);
        EmitPropertiesForExpressionParameters(
            typeBuilder,
            request.EvaluationContext,
            baseType.ContextField,
            _propertyNameProvider);
        // Overloads are looked up against the finished base type, whose custom function and
        // conversion methods they call.
        EmitConvertingOverloadsForCustomFunctions(typeBuilder, baseType.Type, request);

        // CreateTypeInfo completes the type; after this no more members can be added.
        Type? generatedType = typeBuilder.CreateTypeInfo()?.AsType();

        Guard.ThrowIf.Variable.IsNull(generatedType);

        // Func<ExpressionEvaluationContext, TState> is cast to Func<..., object>. This works
        // through delegate covariance, because the generated type is a class.
        Func<ExpressionEvaluationContext, object> stateCreator = (Func<ExpressionEvaluationContext, object>)
            CreatorCompilerMethod
                .MakeGenericMethod(generatedType)
                .Invoke(
                    null,
                    new object[]
                    {
                        request.CustomFunctions,
                        request.ConvertersCollection
                    })!;

        Guard.ThrowIf.Variable.IsNull(stateCreator);

        return (generatedType, stateCreator);
    }

    /// <summary>
    /// Returns the single base type, building it on first use; concurrent callers share one Lazy.
    /// </summary>
    private BaseType GetOrCreateBaseType(TypeCreationRequest request)
    {
        // Volatile read so a Lazy published by another thread is seen.
        Lazy<BaseType> lazy = Volatile.Read(in _baseType) ?? PublishBaseTypeCreation(request);

        try
        {
            return lazy.Value;
        }
        catch
        {
            // Clears the failed Lazy only if it is still the published one, then rethrows so the
            // caller's own cache entry is evicted too.
            Interlocked.CompareExchange(ref _baseType, null, lazy);

            throw;
        }
    }

    private Lazy<BaseType> PublishBaseTypeCreation(TypeCreationRequest request)
    {
        Lazy<BaseType> lazy = new(request.CreateBaseType, LazyThreadSafetyMode.ExecutionAndPublication);

        // The first thread to publish wins; a losing thread discards its own Lazy and uses the
        // winner's.
        return Interlocked.CompareExchange(ref _baseType, lazy, null) ?? lazy;
    }

    /// <summary>
    /// Builds the base type from this request's conversion method name and custom functions; later
    /// requests reuse the result as it is.
    /// </summary>
    private BaseType CreateBaseType(TypeCreationRequest request)
    {
        // A null parent makes the type derive from object.
        TypeBuilder typeBuilder = GetTypeBuilder(null);
        TypeFields typeFields = EmitFields(typeBuilder);

        EmitBaseConstructor(typeBuilder, typeFields);
        EmitMethodForCustomConversion(typeBuilder, request.CustomConversionMethodName, typeFields);
        EmitMethodsForCustomFunctions(typeBuilder, request.CustomFunctions, typeFields);

        Type? baseType = typeBuilder.CreateTypeInfo()?.AsType();
        Guard.ThrowIf.Variable.IsNull(baseType);

        // The finished type is looked up by reflection, because derived types need runtime
        // ConstructorInfo and FieldInfo objects.
        ConstructorInfo? baseConstructor = baseType.GetConstructor(CtorParams);
        Guard.ThrowIf.Variable.IsNull(baseConstructor);

        // The context field is Family, so it is found with NonPublic.
        FieldInfo? contextField = baseType.GetField(ContextFieldName, BindingFlags.Instance | BindingFlags.NonPublic);
        Guard.ThrowIf.Variable.IsNull(contextField);

        return new(baseType, baseConstructor, contextField);
    }

    /// <summary>
    /// Compiles a constructor call for TState and closes over the function list and converters, so
    /// the result needs only a context. The constructor is found by CtorParams, so TState must
    /// declare that signature.
    /// </summary>
    private static Func<ExpressionEvaluationContext, TState> CompileCreator<TState>(
        IReadOnlyList<ICustomFunction> customFunctions,
        ValueTypeConvertersCollection convertersCollection)
    {
        ConstructorInfo? constructor = typeof(TState).GetConstructor(CtorParams);
        Guard.ThrowIf.Variable.IsNull(constructor);

        // One lambda parameter per constructor parameter, in CtorParams order.
        ParameterExpression[] parameters = CtorParams.Select(type => Expression.Parameter(type)).ToArray();

        Func<ExpressionEvaluationContext, IReadOnlyList<ICustomFunction>, ValueTypeConvertersCollection, TState> lambda =
            Expression.Lambda<Func<ExpressionEvaluationContext, IReadOnlyList<ICustomFunction>, ValueTypeConvertersCollection, TState>>(
                    Expression.New(constructor, parameters.Cast<Expression>()),
                    parameters)
                .Compile();

        // Each call creates a new TState around the given context while sharing the captured list
        // and converters.
        return context => lambda(context, customFunctions, convertersCollection);
    }

    /// <summary>
    /// Defines a public class in the shared module, deriving from parent.
    /// </summary>
    private TypeBuilder GetTypeBuilder(Type? parent)
    {
        // A Guid in the name keeps names unique, since every build adds a new type to the same
        // module.
        string name = $"DynamicType{Guid.NewGuid()}";

        TypeBuilder typeBuilder;

        // DefineType changes the shared module, so calls from concurrent builds are serialized
        // here.
        lock (_moduleBuilder)
        {
            typeBuilder = _moduleBuilder.DefineType(
                name,
                System.Reflection.TypeAttributes.Public | System.Reflection.TypeAttributes.Class | System.Reflection.TypeAttributes.AutoClass | System.Reflection.TypeAttributes.BeforeFieldInit,
                parent);
        }

        Guard.ThrowIf.Variable.IsNull(typeBuilder);

        return typeBuilder;
    }

    /// <summary>
    /// Defines the three fields that the base constructor fills.
    /// </summary>
    private static TypeFields EmitFields(TypeBuilder typeBuilder)
    {
        FieldBuilder convertersField = typeBuilder.DefineField(
            "_convertersCollection",
            typeof(ValueTypeConvertersCollection),
            FieldAttributes.Private);

        FieldBuilder functionsField = typeBuilder.DefineField(
            "_customFunctions",
            typeof(IReadOnlyList<ICustomFunction>),
            FieldAttributes.Private);

        // Family rather than Private, because getters emitted in the derived type read this field.
        FieldBuilder contextField = typeBuilder.DefineField(
            ContextFieldName,
            typeof(ExpressionEvaluationContext),
            FieldAttributes.Family);

        return new(contextField, functionsField, convertersField);
    }

    /// <summary>
    /// Stores the three constructor arguments in their fields after calling object's constructor.
    /// Argument 0 is this, so the parameters are arguments 1 to 3.
    /// </summary>
    private static void EmitBaseConstructor(TypeBuilder typeBuilder, TypeFields typeFields)
    {
        ILGenerator generator = typeBuilder.DefineConstructor(
                MethodAttributes.Public | MethodAttributes.RTSpecialName | MethodAttributes.SpecialName,
                CallingConventions.Standard,
                CtorParams)
            .GetILGenerator();

        ConstructorInfo? objCtor = typeof(object).GetConstructor(Type.EmptyTypes);
        Guard.ThrowIf.Variable.IsNull(objCtor);

        // Load "this" as the argument to the ctor and execute the original ctor.
        generator.Emit(OpCodes.Ldarg_0);
        generator.Emit(OpCodes.Call, objCtor);

        // Load "this" then arg 0.
        generator.Emit(OpCodes.Ldarg_0);
        generator.Emit(OpCodes.Ldarg_1);

        // Store arg 0 in temporary field.
        generator.Emit(OpCodes.Stfld, typeFields.ContextField);

        // Load "this" then arg 1.
        generator.Emit(OpCodes.Ldarg_0);
        generator.Emit(OpCodes.Ldarg_2);

        // Store arg 1 in temporary field.
        generator.Emit(OpCodes.Stfld, typeFields.FunctionsField);

        // Load "this" then arg 2.
        generator.Emit(OpCodes.Ldarg_0);
        generator.Emit(OpCodes.Ldarg_3);

        // Store arg 2 in temporary field.
        generator.Emit(OpCodes.Stfld, typeFields.ConvertersField);

        generator.Emit(OpCodes.Ret);
    }

    private static void EmitConstructor(
        TypeBuilder typeBuilder,
        ConstructorInfo baseConstructor)
    {
        ILGenerator generator = typeBuilder.DefineConstructor(
                MethodAttributes.Public | MethodAttributes.RTSpecialName | MethodAttributes.SpecialName,
                CallingConventions.Standard,
                CtorParams)
            .GetILGenerator();

        // Pushes this and the three arguments in CtorParams order to match the base constructor's
        // signature.
        generator.Emit(OpCodes.Ldarg_0);
        generator.Emit(OpCodes.Ldarg_1);
        generator.Emit(OpCodes.Ldarg_2);
        generator.Emit(OpCodes.Ldarg_3);
        generator.Emit(OpCodes.Call, baseConstructor);
        generator.Emit(OpCodes.Ret);
    }

    /// <summary>
    /// Adds one read-only property per parameter value, named by the provider from its index.
    /// Getters read the values at call time from the stored context, so each instance reflects its
    /// own context. Types are indexed with the same index, so ParameterTypes must have at least as
    /// many entries as ParameterValues.
    /// </summary>
    private static void EmitPropertiesForExpressionParameters(
        TypeBuilder typeBuilder,
        ExpressionEvaluationContext evaluationContext,
        FieldInfo contextField,
        IConcurrentPropertyNameProvider propertyNameProvider)
    {
        for (int i = 0; i < evaluationContext.ParameterValues.Count; i++)
        {
            CreateProperty(typeBuilder, contextField, propertyNameProvider.GetPropertyName(i), evaluationContext.ParameterTypes[i], i);
        }
    }

    /// <summary>
    /// The getter returns the value at valueNum cast to propertyType. Example: valueNum 2 with type
    /// double loads ParameterValues[2] and unboxes it to double.
    /// </summary>
    private static void CreateProperty(
        TypeBuilder typeBuilder,
        FieldInfo contextField,
        string propertyName,
        Type propertyType,
        int valueNum)
    {
        PropertyBuilder propertyBuilder = typeBuilder.DefineProperty(
            propertyName,
            PropertyAttributes.HasDefault,
            propertyType,
            null);

        Guard.ThrowIf.Variable.IsNull(propertyBuilder);

        // SpecialName marks the get_ method as a property accessor.
        const MethodAttributes attributes = MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig;

        MethodBuilder getterMethodBuilder = typeBuilder.DefineMethod(
            "get_" + propertyName,
            attributes,
            propertyType,
            Type.EmptyTypes);

        // Define the "get" property method.
        ILGenerator getterMethodGenerator = getterMethodBuilder.GetILGenerator();

        getterMethodGenerator.Emit(OpCodes.Ldarg_0);
        getterMethodGenerator.Emit(OpCodes.Ldfld, contextField);
        getterMethodGenerator.Emit(OpCodes.Callvirt, ParameterValuesAccessor);
        // ParameterValues is a ConstantList struct: its indexer is called on a local copy.
        getterMethodGenerator.Emit(OpCodes.Stloc, getterMethodGenerator.DeclareLocal(typeof(ConstantList<object>)));
        // Local 0 is the only local in this getter. Its address gives the struct indexer the
        // managed pointer that an instance call on a value type needs.
        getterMethodGenerator.Emit(OpCodes.Ldloca_S, (byte)0);
        getterMethodGenerator.Emit(OpCodes.Ldc_I4, valueNum);
        getterMethodGenerator.Emit(OpCodes.Call, ParameterValueIndexingOperator);
        // Value types are unboxed; reference types are cast, which throws InvalidCastException on
        // a mismatch.
        getterMethodGenerator.Emit(
            propertyType.IsValueType ? OpCodes.Unbox_Any : OpCodes.Castclass,
            propertyType);
        getterMethodGenerator.Emit(OpCodes.Ret);

        propertyBuilder.SetGetMethod(getterMethodBuilder);
    }

    /// <summary>
    /// Adds one forwarding method per function. The index stored in each method is a position in
    /// the list held at run time, so that list must keep this order.
    /// </summary>
    private static void EmitMethodsForCustomFunctions(
        TypeBuilder typeBuilder,
        IReadOnlyList<ICustomFunction> customFunctions,
        TypeFields typeFields)
    {
        for (int i = 0; i < customFunctions.Count; i++)
        {
            CreateMethod(typeBuilder, customFunctions[i], typeFields, i);
        }
    }

    /// <summary>
    /// Defines a method named after the function with its declared parameter and return types. It
    /// calls the function's Evaluate with the context followed by all its arguments, so Evaluate
    /// must take the context first and then those types.
    /// </summary>
    private static void CreateMethod(TypeBuilder typeBuilder, ICustomFunction function, TypeFields typeFields, int funcNum)
    {
        // Single throws when the concrete type has no public method named Evaluate or more than
        // one.
        MethodInfo evaluateMethod = function
            .GetType()
            .GetMethods()
            .Single(m => string.Equals(m.Name, "Evaluate", StringComparison.Ordinal));

        // The cast throws InvalidCastException for a function that does not implement
        // IDocumentableFunction.
        Type[] parameterTypes = ((IDocumentableFunction)function).ParameterTypes;
        Type returnType = ((IDocumentableFunction)function).ReturnType;

        Guard.ThrowIf.Variable.IsNull(parameterTypes);
        Guard.ThrowIf.Variable.IsNull(returnType);

        const MethodAttributes attributes = MethodAttributes.Public | MethodAttributes.HideBySig;

        MethodBuilder methodBuilder = typeBuilder.DefineMethod(
            ((IDocumentableFunction)function).Name,
            attributes,
            returnType,
            parameterTypes);

        ILGenerator getterMethodGenerator = methodBuilder.GetILGenerator();

        // Load the custom function for invocation
        getterMethodGenerator.Emit(OpCodes.Ldarg_0);
        getterMethodGenerator.Emit(OpCodes.Ldfld, typeFields.FunctionsField);
        // Pushes this function's position in the list, fixed when the method is emitted.
        getterMethodGenerator.Emit(OpCodes.Ldc_I4, funcNum);
        getterMethodGenerator.Emit(OpCodes.Callvirt, ValueIndexingOperator);
        // The cast to the concrete type lets Evaluate be called on that type directly.
        getterMethodGenerator.Emit(OpCodes.Castclass, function.GetType());

        // Load the expression evaluation context field
        getterMethodGenerator.Emit(OpCodes.Ldarg_0);
        getterMethodGenerator.Emit(OpCodes.Ldfld, typeFields.ContextField);

        // Load all of the method parameters onto the stack.
        for (int i = 1; i <= parameterTypes.Length; i++)
        {
            // Arguments start at 1 because argument 0 is this.
            getterMethodGenerator.Emit(OpCodes.Ldarg, (short)i);
        }

        // Call the method of the function.
        getterMethodGenerator.Emit(OpCodes.Callvirt, evaluateMethod);

        // Return the value passed back from the call.
        getterMethodGenerator.Emit(OpCodes.Ret);
    }

    /// <summary>
    /// NCalc's ToLambda matches a function's arguments to its parameters by type (widening primitives only) and reads
    /// no conversion table, so for each custom function this type gets the overloads that take the parameter value
    /// types a value type converter turns into the function's parameter types: each converts them through the
    /// conversion method and calls the function's own method. Example: "Minimum({1}, {2})" over a Length and a
    /// Distance calls Minimum(Meter, Meter). The function parameter types the parameter values convert into count as
    /// value types too, since the value objects' arithmetic gives them: "IntervalsCount(AxisLength(...) - {2}, {3})"
    /// over Distances takes a Meter into IntervalsCount(Distance, Length). A signature a function already has is not
    /// repeated.
    /// </summary>
    private static void EmitConvertingOverloadsForCustomFunctions(TypeBuilder typeBuilder, Type baseType, TypeCreationRequest request)
    {
        // Value types are the distinct parameter value types, plus each function parameter type
        // that some parameter value type converts into.
        ConstantList<Type> parameterValueTypes = request.EvaluationContext.ParameterTypes;
        var functions = request.CustomFunctions.Cast<IDocumentableFunction>().ToArray();
        Type[] parameterTypesOfValues = Enumerable.Range(0, parameterValueTypes.Count).Select(i => parameterValueTypes[i]).Distinct().ToArray();
        Type[] valueTypes = parameterTypesOfValues.Concat(functions.SelectMany(f => f.ParameterTypes)
            .Where(t => parameterTypesOfValues.Any(v => request.ConvertersCollection.CanConvert(v, t)))).Distinct().ToArray();
        // The conversion method emitted on the base type, closed over each pair of types below.
        MethodInfo? conversionMethod = baseType.GetMethod(request.CustomConversionMethodName);
        Guard.ThrowIf.Variable.IsNull(conversionMethod);
        // Seeded with every function's own signature, so Add below rejects both these and repeats
        // produced by another function with the same name.
        var signatures = functions.Select(f => (f.Name, string.Join(",", f.ParameterTypes.Select(t => t.AssemblyQualifiedName)))).ToHashSet();

        foreach (IDocumentableFunction function in functions)
        {
            Type[] parameterTypes = function.ParameterTypes;
            // Functions whose exact signature is not found on the base type get no overloads.
            MethodInfo? target = baseType.GetMethod(function.Name, parameterTypes);
            if (target is null)
                continue;

            // Each parameter takes its own type first, so the first combination is the function's own signature.
            IEnumerable<Type[]> combinations = new[] { Type.EmptyTypes };
            // Builds the Cartesian product of the choices of all parameters. Example: for
            // Minimum(Meter, Meter), if Length and Distance both convert to Meter, each parameter
            // has the choices [Meter, Length, Distance], giving 9 combinations, of which 8 are new
            // overloads.
            foreach (Type parameterType in parameterTypes)
            {
                // A parameter's own type is prepended and excluded from the others, so it appears
                // exactly once and first.
                Type[] choices = valueTypes.Where(t => t != parameterType && request.ConvertersCollection.CanConvert(t, parameterType))
                    .Prepend(parameterType).ToArray();
                // ToList materializes each stage, so the product is built once and not
                // re-evaluated through nested deferred queries.
                combinations = combinations.SelectMany(c => choices.Select(choice => c.Append(choice).ToArray())).ToList();
            }

            // The first combination is every parameter's own type, which is the function's own
            // signature.
            foreach (Type[] argumentTypes in combinations.Skip(1))
            {
                if (!signatures.Add((function.Name, string.Join(",", argumentTypes.Select(t => t.AssemblyQualifiedName)))))
                    continue;

                ILGenerator generator = typeBuilder.DefineMethod(function.Name, MethodAttributes.Public | MethodAttributes.HideBySig,
                    function.ReturnType, argumentTypes).GetILGenerator();
                // This is the target of the final call to the base method.
                generator.Emit(OpCodes.Ldarg_0);
                for (int i = 0; i < argumentTypes.Length; i++)
                {
                    // An argument that already has the function's parameter type is passed through
                    // unchanged.
                    if (argumentTypes[i] == parameterTypes[i])
                    {
                        generator.Emit(OpCodes.Ldarg_S, i + 1);
                        continue;
                    }

                    // Otherwise this, followed by the argument, is passed to Convert<argument
                    // type, parameter type>.
                    generator.Emit(OpCodes.Ldarg_0);
                    generator.Emit(OpCodes.Ldarg_S, i + 1);
                    generator.Emit(OpCodes.Call, conversionMethod.MakeGenericMethod(argumentTypes[i], parameterTypes[i]));
                }

                // After the loop the stack holds this followed by the function's arguments in its
                // parameter types, so the base method can be called.
                generator.Emit(OpCodes.Call, target);
                generator.Emit(OpCodes.Ret);
            }
        }
    }

    /// <summary>
    /// Emits the public generic method TOut Name&lt;TIn, TOut&gt;(TIn). It hands the value to the
    /// converters' generic conversion method along with the stored context.
    /// </summary>
    private static void EmitMethodForCustomConversion(TypeBuilder typeBuilder, string customConversionMethodName, TypeFields typeFields)
    {
        MethodBuilder methodBuilder = typeBuilder.DefineMethod(
            customConversionMethodName,
            MethodAttributes.Public | MethodAttributes.HideBySig);

        // The generic parameters have to exist before the signature that uses them can be set.
        GenericTypeParameterBuilder[] typeParameterBuilders = methodBuilder.DefineGenericParameters("TIn", "TOut");

        // Return type TOut and one parameter of type TIn, with no custom modifiers.
        methodBuilder.SetSignature(
            typeParameterBuilders[1],
            null,
            null,
            new[] { typeParameterBuilders[0] },
            null,
            null);

        // Closed over the method's own type parameters, so each instantiation converts with its
        // own TIn and TOut.
        MethodInfo genericConversionMethod = GenericConversionMethod.MakeGenericMethod(typeParameterBuilders[0], typeParameterBuilders[1]);

        ILGenerator generator = methodBuilder.GetILGenerator();

        // Pushes the converters collection, then the context, then the value, in the order the
        // conversion call takes them.
        generator.Emit(OpCodes.Ldarg_0);
        generator.Emit(OpCodes.Ldfld, typeFields.ConvertersField);
        generator.Emit(OpCodes.Ldarg_0);
        generator.Emit(OpCodes.Ldfld, typeFields.ContextField);
        generator.Emit(OpCodes.Ldarg_1);
        generator.Emit(OpCodes.Call, genericConversionMethod);
        generator.Emit(OpCodes.Ret);
    }

    /// <summary>
    /// Holds a build's inputs together with the owning builder, so Lazy factories can be plain
    /// instance methods. One may be built for a key even when another thread's request wins the
    /// race.
    /// </summary>
    private sealed class TypeCreationRequest
    {
        private readonly ConcurrentTypeBuilder _owner;

        public TypeCreationRequest(
            ConcurrentTypeBuilder owner,
            ExpressionEvaluationContext evaluationContext,
            IReadOnlyList<ICustomFunction> customFunctions,
            ValueTypeConvertersCollection convertersCollection,
            string customConversionMethodName)
        {
            Guard.ThrowIf.Argument.IsNull(owner);
            Guard.ThrowIf.Argument.IsNull(evaluationContext);
            Guard.ThrowIf.Argument.IsNull(customFunctions);
            Guard.ThrowIf.Argument.IsNull(convertersCollection);
            Guard.ThrowIf.Argument.IsNull(customConversionMethodName);

            _owner = owner;
            EvaluationContext = evaluationContext;
            CustomFunctions = customFunctions;
            ConvertersCollection = convertersCollection;
            CustomConversionMethodName = customConversionMethodName;
        }

        public ExpressionEvaluationContext EvaluationContext { get; }

        public IReadOnlyList<ICustomFunction> CustomFunctions { get; }

        public ValueTypeConvertersCollection ConvertersCollection { get; }

        public string CustomConversionMethodName { get; }

        public (Type TypeInfo, Func<ExpressionEvaluationContext, object> Creator) CreateType()
            => _owner.CreateType(this);

        public BaseType CreateBaseType()
            => _owner.CreateBaseType(this);
    }

    /// <summary>
    /// Fields of the base type under construction, passed to the emitters that read or store them.
    /// </summary>
    private readonly record struct TypeFields(FieldInfo ContextField, FieldInfo FunctionsField, FieldInfo ConvertersField);

    /// <summary>
    /// The finished base type with the constructor and context field that derived types need.
    /// </summary>
    private readonly record struct BaseType(Type Type, ConstructorInfo Constructor, FieldInfo ContextField);
}
