/*
 * Builds facade classes at runtime with Reflection.Emit, each implementing a facade interface
 * described by an IFamilyFacadeInformationProvider, and a matching creator class for each.
 * GenerateFamilyFacadeCreator first emits and bakes the facade type: per property a private
 * backing field, a getter and a static field-id. Its constructor calls the PredefinedFamilyFacade
 * base and fills every field from the family, converting through the converters schema where the
 * serialized type differs. It then emits a creator whose CreateInstance news that facade, and
 * returns an instance of it built with this generator's schema. All types share one dynamic
 * module, so names must not repeat.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.Common.Guard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using static System.Reflection.CallingConventions;
using static System.Reflection.MethodAttributes;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

/// <summary>
/// The container attribute scopes one generator instance, and so one dynamic module, to each
/// lifetime scope matching IApplicationLifetimeTag.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
[Localizable(false)]
internal sealed class ConcurrentFamilyFacadeImplementationGenerator : IConcurrentFamilyFacadeImplementationGenerator
{
	/// <summary>
	/// Handed to each creator instance and from there to every facade constructor as its second
	/// argument; it is only read by emitted code for properties whose serialized type differs from
	/// the model type.
	/// </summary>
	private readonly IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema _serializedAsDifferentTypePropertyConvertersSchema;
	/// <summary>
	/// Every emitted type, facade and creator alike, is defined in this one module, and their names
	/// are prefixed with its FullyQualifiedName.
	/// </summary>
	private readonly ModuleBuilder _moduleBuilder;
	private const string AssemblyName = "ModelsRepository.Implementation.PredefinedFamilies.AutoGenerate";
	/// <summary>
	/// Used both to find the comparer's static method and to name the two emitted Equals overloads.
	/// </summary>
	private const string EqualsMethodName = "Equals";

	public ConcurrentFamilyFacadeImplementationGenerator(
		IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema serializedAsDifferentTypePropertyConvertersSchema)
	{
		Guard.ThrowIf.Argument.IsNull(serializedAsDifferentTypePropertyConvertersSchema,
			nameof(serializedAsDifferentTypePropertyConvertersSchema));

		_serializedAsDifferentTypePropertyConvertersSchema = serializedAsDifferentTypePropertyConvertersSchema;
		AssemblyName assemblyName = new AssemblyName(AssemblyName);
		// Run access gives an in-memory assembly that can execute but cannot be saved or unloaded,
		// so generated types stay loaded for the process lifetime.
		AssemblyBuilder assemblyBuilder = AssemblyBuilder.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run);
		_moduleBuilder = assemblyBuilder.DefineDynamicModule(AssemblyName);
	}
	
	/// <summary>
	/// The facade type is generated and baked first because the creator's CreateInstance needs its
	/// runtime constructor, which GetConstructor can only find on a completed type.
	/// </summary>
	public IFamilyFacadeCreator<IFamilyFacadeBase> GenerateFamilyFacadeCreator(
		IFamilyFacadeInformationProvider familyDescription)
	{
		Guard.ThrowIf.Argument.IsNull(familyDescription, nameof(familyDescription));

		// A predefined facade may not be both single and multiple; that throws before anything is
		// emitted.
		if (familyDescription.IfaceType.IsAssignableTo(typeof(IPredefinedFamilyFacade)))
		{
			ThrowIfIsNotAssignableToSingleOrMultipleFamilyFacade(familyDescription.IfaceType);
		}

		Type facadeImplementationType = GenerateImplementation(familyDescription);

		// For an interface named IPumpFamily this yields "<module
		// name>.PumpFamilyFacadeImplementationInstanceCreator"; defining the same interface twice
		// fails here or in GenerateImplementation, since the module already holds that name.
		string creatorTypeName = GetImplementationTypeName(_moduleBuilder.FullyQualifiedName,
			                                  familyDescription.IfaceType)
		                                  + "InstanceCreator";

		Type creatorInterfaceType = typeof(IFamilyFacadeCreator<>).MakeGenericType(familyDescription.IfaceType);
		Type[] interfaces = new[] { creatorInterfaceType };

		TypeBuilder creatorTypeBuilder = _moduleBuilder.DefineType(creatorTypeName, TypeAttributes.Public, typeof(object), interfaces);

		FieldBuilder converterSchemaField = DefineConvertersSchemaField(creatorTypeBuilder);

		DefineFacadeCreatorConstructor(creatorTypeBuilder, converterSchemaField);

		DefineCreateInstanceMethod(familyDescription, creatorTypeBuilder, converterSchemaField, facadeImplementationType);

		// CreateTypeInfo bakes the creator; no members may be added to it afterwards.
		Type? creatorImplType = creatorTypeBuilder.CreateTypeInfo()?.AsType();

		Guard.ThrowIf.Variable.IsNull(creatorImplType, nameof(creatorImplType));

		// Picks the single-parameter constructor emitted by DefineFacadeCreatorConstructor, so the
		// creator keeps a reference to this generator's schema.
		object? facade = Activator.CreateInstance(creatorImplType, _serializedAsDifferentTypePropertyConvertersSchema);

		Guard.ThrowIf.Variable.IsNull(facade, nameof(facade));

		return (IFamilyFacadeCreator<IFamilyFacadeBase>)facade;
	}

	private static FieldBuilder DefineConvertersSchemaField(TypeBuilder typeBuilder)
	{
		return typeBuilder.DefineField("_serializedAsDifferentTypePropertyConvertersSchema",
			typeof(IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema),
			FieldAttributes.Private);
	}

	/// <summary>
	/// Emits a public constructor taking the schema and storing it into the creator's private
	/// field, where CreateInstance reads it.
	/// </summary>
	private static void DefineFacadeCreatorConstructor(TypeBuilder typeBuilder, FieldBuilder converterSchemaField)
	{
		ILGenerator constructorGenerator = typeBuilder.DefineConstructor(Public,
			                                Standard,
			                                new[]
			                                {
				                                typeof(IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema)
			                                }).GetILGenerator();

		constructorGenerator.Emit(OpCodes.Ldarg_0);

		constructorGenerator.Emit(OpCodes.Ldarg_1);

		constructorGenerator.Emit(OpCodes.Stfld, (FieldInfo)converterSchemaField);

		constructorGenerator.Emit(OpCodes.Ret);
	}

	/// <summary>
	/// FamANDAssem OR Family gives the same bits as Public; with Virtual the method matches the
	/// interface's CreateInstance by name, parameter and return type.
	/// </summary>
	private static void DefineCreateInstanceMethod(IFamilyFacadeInformationProvider familyDescription,
	                                               TypeBuilder creatorTypeBuilder,
	                                               FieldBuilder converterSchemaField,
	                                               Type facadeImplementationType)
	{
		MethodBuilder creatorMethodBuilder = creatorTypeBuilder
			.DefineMethod(nameof(IFamilyFacadeCreator<IFamilyFacadeBase>.CreateInstance),
				FamANDAssem | Family | Virtual | HideBySig);

		creatorMethodBuilder.SetParameters(typeof(IReadOnlyFamily));

		creatorMethodBuilder.SetReturnType(familyDescription.IfaceType);

		// Requires the public (IReadOnlyFamily, schema) constructor that DefineConstructor emits
		// on the facade type; any other signature leaves this null and the guard throws.
		ConstructorInfo? instanceConstructor = facadeImplementationType
			.GetConstructor(
				BindingFlags.Instance | BindingFlags.Public,
				null,
				HasThis,
				new[] { typeof(IReadOnlyFamily), typeof(IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema) },
				null);
		Guard.ThrowIf.Variable.IsNull(instanceConstructor, nameof(instanceConstructor));

		ILGenerator methodGenerator = creatorMethodBuilder.GetILGenerator();

		// Pushes the family argument, then this creator's schema, in the order the facade
		// constructor declares them, so newobj leaves the new facade as the return value.
		methodGenerator.Emit(OpCodes.Ldarg_1);

		methodGenerator.Emit(OpCodes.Ldarg_0);

		methodGenerator.Emit(OpCodes.Ldfld, (FieldInfo)converterSchemaField);

		methodGenerator.Emit(OpCodes.Newobj, instanceConstructor);

		methodGenerator.Emit(OpCodes.Ret);
	}

	/// <summary>
	/// Emits the facade class deriving from PredefinedFamilyFacade, with properties, a constructor
	/// and, when a comparer attribute is present, Equals methods; then sets its static field ids.
	/// </summary>
	private Type GenerateImplementation(IFamilyFacadeInformationProvider familyDescription)
	{
		string implTypeName = GetImplementationTypeName(_moduleBuilder.FullyQualifiedName,
			                      familyDescription.IfaceType);

		Type baseType = typeof(PredefinedFamilyFacade);

		// With a FacadeComparerAttribute the type also implements IEquatable<IfaceType>, and both
		// Equals overloads forward to the comparer's static Equals.
		Type? comparerType = familyDescription.IfaceType.GetCustomAttribute<FacadeComparerAttribute>()?.ComparerType;
		bool hasComparer = comparerType != null;

		Type[] implementedInterfaces = hasComparer
			                               ?
			                               new[]
			                               {
				                               familyDescription.IfaceType,
				                               typeof(IEquatable<>).MakeGenericType(familyDescription.IfaceType),
			                               }
			                               : new[]
			                               {
				                               familyDescription.IfaceType,
			                               };

		TypeBuilder typeBuilder;
		try
		{
			typeBuilder = _moduleBuilder
			              .DefineType(implTypeName, TypeAttributes.Public, baseType, implementedInterfaces);
		}
		catch (Exception ex)
		{
			// Wraps the failure with the type name as message so a clash, such as the same
			// interface generated twice, shows which type caused it.
			throw new Exception(implTypeName, ex);
		}

		// Properties come first because the constructor's IL stores into the backing fields they
		// return; the constructor step also defines the static field-id fields.
		IReadOnlyDictionary<FieldBuilder, IFacadePropertyInformationProvider> fieldIdToPropDescriptionMap =
			DefineProperties(typeBuilder, familyDescription);

		DefineConstructor(typeBuilder, fieldIdToPropDescriptionMap);

		if (hasComparer)
		{
			MethodInfo equalsMethodInfo = GetEqualsMethod(comparerType!);

			DefineEqualityEqualsMethod(typeBuilder, familyDescription.IfaceType, equalsMethodInfo);

			DefineObjectEqualsMethod(typeBuilder, equalsMethodInfo);
		}

		// Baking happens before SetFieldsIdDefaultValues because FieldInfo.SetValue needs the
		// runtime type, not the TypeBuilder.
		Type? newType = typeBuilder.CreateTypeInfo()?.AsType();

		Guard.ThrowIf.Variable.IsNull(newType, nameof(newType));

		// Runs before the type is returned, so no facade is constructed until every static field
		// id holds its PropertyId.
		SetFieldsIdDefaultValues(newType, familyDescription);

		return newType;
	}

	/// <summary>
	/// Type.GetMethod with a name throws AmbiguousMatchException if the comparer declares more than
	/// one public static Equals, so it must declare exactly one, taking the two instances being
	/// compared.
	/// </summary>
	private MethodInfo GetEqualsMethod(Type comparerType)
	{
		MethodInfo? equalsMethodInfo = comparerType.GetMethod(EqualsMethodName, BindingFlags.Static | BindingFlags.Public);

		Guard.ThrowIf.Argument.IsNull(equalsMethodInfo, nameof(equalsMethodInfo));

		return equalsMethodInfo;
	}

	/// <summary>
	/// Emits the IEquatable&lt;T&gt;.Equals(T) implementation as a sealed public virtual method
	/// that passes (this, other) straight to the comparer.
	/// </summary>
	private static void DefineEqualityEqualsMethod(TypeBuilder typeBuilder,
	                                               Type parameterType,
	                                               MethodInfo comparerEqualsMethod)
	{
		MethodBuilder iEquatableEqualsBuilder = typeBuilder.DefineMethod(EqualsMethodName,
			FamANDAssem | Family | Final | Virtual | HideBySig);
		iEquatableEqualsBuilder.SetParameters(parameterType);
		iEquatableEqualsBuilder.SetReturnType(typeof(bool));
		ILGenerator equalsTEmplGenerator = iEquatableEqualsBuilder.GetILGenerator();
		equalsTEmplGenerator.Emit(OpCodes.Ldarg_0);
		equalsTEmplGenerator.Emit(OpCodes.Ldarg_1);
		equalsTEmplGenerator.Emit(OpCodes.Call, comparerEqualsMethod);
		equalsTEmplGenerator.Emit(OpCodes.Ret);
	}

	/// <summary>
	/// Emits the Equals(object) override. For x.Equals(x) the first branch returns true without
	/// calling the comparer; for x.Equals(null) or an object of another type the isinst test yields
	/// null and false is returned; otherwise the comparer decides.
	/// </summary>
	private static void DefineObjectEqualsMethod(TypeBuilder typeBuilder, MethodInfo comparerEqualsMethod)
	{
		MethodBuilder objectEqualsBuilder = typeBuilder.DefineMethod(EqualsMethodName,
			FamANDAssem | Family | Virtual | HideBySig);
		objectEqualsBuilder.SetParameters(typeof(object));
		objectEqualsBuilder.SetReturnType(typeof(bool));
		ILGenerator equalsGenerator = objectEqualsBuilder.GetILGenerator();
		Label instancesAreEqualLabel = equalsGenerator.DefineLabel();
		Label finishLabel = equalsGenerator.DefineLabel();
		//1. if both objects are same, return true
		equalsGenerator.Emit(OpCodes.Ldarg_0);
		equalsGenerator.Emit(OpCodes.Ldarg_1);
		equalsGenerator.Emit(OpCodes.Beq_S, instancesAreEqualLabel);
		//2. argument is not our type, return false
		equalsGenerator.Emit(OpCodes.Ldarg_1);
		// UnderlyingSystemType of the TypeBuilder is the class being built, so another
		// implementation of the same interface is treated as a different type and gives false.
		equalsGenerator.Emit(OpCodes.Isinst, typeBuilder.UnderlyingSystemType);
		equalsGenerator.Emit(OpCodes.Brfalse_S, finishLabel);
		//3. call generic Equals method
		equalsGenerator.Emit(OpCodes.Ldarg_0);
		equalsGenerator.Emit(OpCodes.Ldarg_1);
		equalsGenerator.Emit(OpCodes.Call, comparerEqualsMethod);
		equalsGenerator.Emit(OpCodes.Ret);
		//4. if both referenced to the same instance, return true
		equalsGenerator.MarkLabel(instancesAreEqualLabel);
		equalsGenerator.Emit(OpCodes.Ldc_I4_1);
		equalsGenerator.Emit(OpCodes.Ret);
		//5. argument is not of our type or null
		equalsGenerator.MarkLabel(finishLabel);
		equalsGenerator.Emit(OpCodes.Ldc_I4_0);
		equalsGenerator.Emit(OpCodes.Ret);
	}

	/// <summary>
	/// Throws InvalidOperationException when the interface derives from both ISingleFamilyFacade
	/// and IMultipleFamilyFacade; either one alone, or neither, passes.
	/// </summary>
	private void ThrowIfIsNotAssignableToSingleOrMultipleFamilyFacade(Type type)
	{
		if (typeof(ISingleFamilyFacade).IsAssignableFrom(type)
		    && typeof(IMultipleFamilyFacade).IsAssignableFrom(type))
		{
			throw new InvalidOperationException($"Type {type} is assignable to " +
			                                    $"{nameof(ISingleFamilyFacade)} interface and " +
			                                    $"{nameof(IMultipleFamilyFacade)} interface " +
			                                    "at the same time");
		}
	}

	/// <summary>
	/// Looks up each private static "&lt;Name&gt;_FieldId" field on the baked type and stores the
	/// property's PropertyId into it; the name must match what CreateFieldId defined.
	/// </summary>
	private void SetFieldsIdDefaultValues(Type newType, IFamilyFacadeInformationProvider familyDescription)
	{
		foreach (IFacadePropertyInformationProvider facadePropertyDescription in familyDescription
			         .FacadePropertiesInfo)
		{
			FieldInfo? fieldInfo = newType.GetField(GetFieldIdName(facadePropertyDescription.PropertyInfo.Name),
				BindingFlags.Static | BindingFlags.NonPublic);
			Guard.ThrowIf.Variable.IsNull(fieldInfo, nameof(fieldInfo));
			fieldInfo.SetValue(null, facadePropertyDescription.PropertyId);
		}
	}

	/// <summary>
	/// Emits the public (IReadOnlyFamily, schema) constructor: this and the family go to the base
	/// class's non-public (IReadOnlyFamily) constructor, then every backing field is filled.
	/// </summary>
	private void DefineConstructor(TypeBuilder typeBuilder,
	                               IReadOnlyDictionary<FieldBuilder, IFacadePropertyInformationProvider> properties)
	{
		ConstructorInfo? baseConstructor = typeBuilder.BaseType?.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic,
			                                  null,
			                                  new[] { typeof(IReadOnlyFamily) },
			                                  null);
		Guard.ThrowIf.Variable.IsNull(baseConstructor, nameof(baseConstructor));

		// Parameter order matters: emitted code reads the family as argument 1 and the schema as
		// argument 2 (Ldarg_2 in ConvertSerializedValueToProperty).
		ILGenerator constructorGenerator = typeBuilder.DefineConstructor(Public,
			                                Standard,
			                                new[]{ typeof(IReadOnlyFamily), typeof(IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema) }).GetILGenerator();

		constructorGenerator.Emit(OpCodes.Ldarg_0);

		constructorGenerator.Emit(OpCodes.Ldarg_1);

		constructorGenerator.Emit(OpCodes.Call, baseConstructor);

		GeneratePropertySetCode(typeBuilder, constructorGenerator, properties);

		constructorGenerator.Emit(OpCodes.Ret);
	}

	/// <summary>
	/// For each property emits this.&lt;Name&gt;_Field =
	/// family.EvaluateProperty&lt;SerializedType&gt;(&lt;Name&gt;_FieldId), inserting a conversion
	/// when the serialized type differs from the property type.
	/// </summary>
	private void GeneratePropertySetCode(TypeBuilder typeBuilder,
	                                     ILGenerator ilGenerator,
	                                     IReadOnlyDictionary<FieldBuilder, IFacadePropertyInformationProvider>
		                                     propertiesInfo)
	{
		foreach (var (fieldBuilder, facadePropInfoProvider) in propertiesInfo)
		{
			string propName = facadePropInfoProvider.PropertyInfo.Name;

			Type modelPropType = facadePropInfoProvider.PropertyInfo.PropertyType;
			Type serializedValueType = facadePropInfoProvider.SerializedValueType;

			// The static field-id is defined here during constructor generation, so it exists on
			// the baked type for SetFieldsIdDefaultValues.
			FieldBuilder fieldId = CreateFieldId(typeBuilder, propName);

			// GetMethod by name alone requires EvaluateProperty to have a single declaration; it
			// is instantiated with the serialized type, so the call returns that type, not the
			// property type.
			MethodInfo? familyGetPropertyGenericMethod = typeof(IReadOnlyFamily).GetMethod(nameof(IReadOnlyFamily.EvaluateProperty))?.MakeGenericMethod(serializedValueType);
			
			Guard.ThrowIf.Variable.IsNull(familyGetPropertyGenericMethod, nameof(familyGetPropertyGenericMethod));

			//1. ldarg.0
			ilGenerator.Emit(OpCodes.Ldarg_0);
			//2. ldarg.1 - family
			ilGenerator.Emit(OpCodes.Ldarg_1);
			//3. ldsfld
			ilGenerator.Emit(OpCodes.Ldsfld, fieldId);
			//.4 callvirt IReadOnlyFamily.EvaluateProperty<Boolean>(Int32)
			ilGenerator.Emit(OpCodes.Callvirt, familyGetPropertyGenericMethod);

			//5. convert serialized value if needed
			if (modelPropType != serializedValueType)
			{
				// The conversion helper is generic and its type arguments are only known at
				// runtime, so it is closed with MakeGenericMethod and run by Invoke; e.g. an int
				// property serialized as string runs ConvertSerializedValueToProperty<string,
				// int>.
				MethodInfo? convertSerializedValueToProperty = typeof(ConcurrentFamilyFacadeImplementationGenerator)
					.GetMethod(nameof(ConvertSerializedValueToProperty),
						BindingFlags.NonPublic | BindingFlags.Instance)?
					.MakeGenericMethod(serializedValueType, modelPropType);
				Guard.ThrowIf.Variable.IsNull(convertSerializedValueToProperty,
					nameof(convertSerializedValueToProperty));

				convertSerializedValueToProperty.Invoke(this, new object?[] { ilGenerator });
			}

			//6. stfld
			ilGenerator.Emit(OpCodes.Stfld, fieldBuilder);
		}
	}

	/// <summary>
	/// Emits IL that turns the serialized value on the stack into TProperty. On entry the stack
	/// holds this and the value; the value is parked in a fresh local, the schema's
	/// GetConverter&lt;TSerializedValue, TProperty&gt; result is pushed, the value reloaded and
	/// FromSerializedValue called, leaving this and the converted value for the caller's stfld.
	/// Each call declares its own local.
	/// </summary>
	private void ConvertSerializedValueToProperty<TSerializedValue, TProperty>(ILGenerator ilGenerator)
	{
		LocalBuilder serializedValueLocalBuilder = ilGenerator.DeclareLocal(typeof(TSerializedValue));
		//stack: TSerializedValue
		//7. stloc.0 pop serialized value - store as local var
		ilGenerator.Emit(OpCodes.Stloc, serializedValueLocalBuilder);
		//stack:

		MethodInfo getConverterMethod = typeof(IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema)
				.GetMethod(nameof(IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema.GetConverter))?
				.MakeGenericMethod(typeof(TSerializedValue), typeof(TProperty))!;
		
		Guard.ThrowIf.Variable.IsNull(getConverterMethod,
			nameof(getConverterMethod));

		//8. ldarg.2 - IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema schema
		ilGenerator.Emit(OpCodes.Ldarg_2);
		//stack: IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema
		//9. callvirt IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema.GetConverter returns ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty>
		ilGenerator.Emit(OpCodes.Callvirt, getConverterMethod);
		//stack: ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty>
		
		MethodInfo convertMethod = typeof(ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty>)
			.GetMethod(nameof(ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty>.FromSerializedValue))!;
		
		Guard.ThrowIf.Variable.IsNull(convertMethod, nameof(convertMethod));
		
		//stack: ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty>
		//10. ldloc.0
		ilGenerator.Emit(OpCodes.Ldloc, serializedValueLocalBuilder);
		//stack: ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty>, TSerializedValue
		//11. callvirt TProperty FromSerializedValue(TSerializedValue value)
		ilGenerator.Emit(OpCodes.Callvirt, convertMethod);
		//stack: TProperty
	}

	/// <summary>
	/// A private static DataValueFieldId per property, named "&lt;Name&gt;_FieldId"; it holds
	/// default until SetFieldsIdDefaultValues runs after baking.
	/// </summary>
	private FieldBuilder CreateFieldId(TypeBuilder typeBuilder, string propName)
	{
		return typeBuilder.DefineField(GetFieldIdName(propName),
			typeof(DataValueFieldId),
			FieldAttributes.Private | FieldAttributes.Static);
	}

	/// <summary>
	/// Maps each backing field to its property description so GeneratePropertySetCode knows which
	/// value, id and serialized type belong to each field.
	/// </summary>
	private IReadOnlyDictionary<FieldBuilder, IFacadePropertyInformationProvider>
		DefineProperties(TypeBuilder typeBuilder, IFamilyFacadeInformationProvider familyDescription)
	{
		Dictionary<FieldBuilder, IFacadePropertyInformationProvider>
			fieldIdToPropDescriptionMap = new Dictionary<FieldBuilder, IFacadePropertyInformationProvider>();

		foreach (IFacadePropertyInformationProvider facadePropertyDescription in familyDescription.FacadePropertiesInfo)
		{
			FieldBuilder fieldBuilder = DefineProperty(typeBuilder, facadePropertyDescription);
			fieldIdToPropDescriptionMap.Add(fieldBuilder, facadePropertyDescription);
		}

		return fieldIdToPropDescriptionMap;
	}

	/// <summary>
	/// A property "Pressure" gets "Pressure_FieldId" here and "Pressure_Field" from GetFieldName,
	/// so the id and backing field never share a name.
	/// </summary>
	private string GetFieldIdName(string propName)
	{
		return propName + "_FieldId";
	}

	private string GetFieldName(string propName)
	{
		return propName + "_Field";
	}

	/// <summary>
	/// Defines a private backing field and a read-only property whose getter just returns it; the
	/// getter is public virtual (FamANDAssem OR Family equals Public) so it can implement the
	/// interface's get_&lt;Name&gt;.
	/// </summary>
	private FieldBuilder DefineProperty(TypeBuilder typeBuilder,
	                                    IFacadePropertyInformationProvider facadePropertyDescription)
	{
		Type propertyType = facadePropertyDescription.PropertyInfo.PropertyType;
		string propName = facadePropertyDescription.PropertyInfo.Name;

		FieldBuilder fieldBuilder = typeBuilder.DefineField(GetFieldName(propName),
			propertyType,
			FieldAttributes.Private);

		PropertyBuilder property = typeBuilder.DefineProperty(propName,
			PropertyAttributes.None,
			HasThis, //no indexes needed
			propertyType,
			null);

		MethodBuilder getterMethod = typeBuilder
			.DefineMethod("get_" + propName,
				FamANDAssem
				| Family
				| Virtual
				| HideBySig,
				propertyType,
				Type.EmptyTypes);

		ILGenerator getterGenerator = getterMethod.GetILGenerator();
		getterGenerator.Emit(OpCodes.Ldarg_0);
		getterGenerator.Emit(OpCodes.Ldfld, fieldBuilder);
		getterGenerator.Emit(OpCodes.Ret);
		property.SetGetMethod(getterMethod);

		return fieldBuilder;
	}

	/// <summary>
	/// E.g. interface IPumpFamily gives "&lt;module name&gt;.PumpFamilyFacadeImplementation".
	/// </summary>
	private string GetImplementationTypeName(string assemblyName, Type interfaceType)
	{
		string substantialName = GetSubstantialName(interfaceType);
		return assemblyName + "." + substantialName + "FacadeImplementation";
	}

	/// <summary>
	/// Drops one leading "I" whenever present, so "IPumpFamily" becomes "PumpFamily"; a name
	/// without it is used unchanged.
	/// </summary>
	private string GetSubstantialName(Type interfaceType)
	{
		if (!interfaceType.Name.StartsWith("I", StringComparison.CurrentCulture))
			return interfaceType.Name;
		return interfaceType.Name.Substring(1);
	}
}
