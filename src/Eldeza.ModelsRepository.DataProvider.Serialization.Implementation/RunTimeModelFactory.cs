/*
 * Builds and compiles a protobuf-net type model for the DTO types of a set of type definitions. It
 * walks their public instance fields and properties with an explicit stack. Each new non-basic
 * type is registered once, its members get numbers 1, 2, and so on, and the member types are
 * pushed for a later visit. Lists and arrays are replaced by their element type. A type whose
 * members break the editable or read-only rule stops the build with InvalidOperationException.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Reflection;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.StructLinq;
using ProtoBuf.Meta;

namespace Eldeza.ModelsRepository.DataProvider.Serialization.Implementation;

public static class RunTimeModelFactory
{
	private const BindingFlags PublicNonStaticBinding = BindingFlags.Public | BindingFlags.Instance;

	public static TypeModel GenerateRuntimeTypeModelWithDtoTypes(
		IEnumerable<ITypeDefinition> typesDefinitions, string? name = null)
	{
		Guard.ThrowIf.Argument.IsNull(typesDefinitions);
		// The projection is lazy and runs when the stack in GenerateRuntimeTypeModel copies the
		// sequence.
		return GenerateRuntimeTypeModel(typesDefinitions.Select(t => t.DtoConverter.DtoType), name);
	}

	private static TypeModel GenerateRuntimeTypeModel(IEnumerable<Type> typesToSerialize, string? name = null)
	{
		var typeModel = TypeModel.Create();
		// Keeps the model from compiling itself on use while types are still being added; the
		// single Compile call below produces the result.
		typeModel.AutoCompile = false;
		var registeredTypes = new HashSet<Type>();
		var typesToRegister = new Stack<Type>(typesToSerialize);
		while (typesToRegister.TryPop(out var typeToSerialize))
			AddTypeToTypeModelAndEnqueueDependentTypes(typeToSerialize, typeModel, registeredTypes, typesToRegister);
		var options = new RuntimeTypeModel.CompilerOptions();
		if (name != null)
			options.TypeName = name;
		return typeModel.Compile(options);
	}

	private static void AddTypeToTypeModelAndEnqueueDependentTypes(Type typeToSerialize, RuntimeTypeModel typeModel,
		HashSet<Type> registeredTypes, Stack<Type> typesToRegister)
	{
		// For List<Order> or Order[] only Order is pushed; the collection itself is never added to
		// the model.
		if (typeToSerialize.IsEnumerableExceptingString())
		{
			typesToRegister.Push(GetCollectionGenericTypeOrThrow(typeToSerialize));
			return;
		}

		// Basic types are checked before registeredTypes, so they are never recorded there.
		if (typeModel.CanSerializeBasicType(typeToSerialize))
			return;

		// A duplicate returns false here, which also ends cycles such as a type holding a member
		// of its own type.
		if (!registeredTypes.Add(typeToSerialize))
			return;

		var serializedMemberInfos = GetSerializedMemberInfos(typeToSerialize);
		AssertTypeMembersAreSuitableForSerialization(typeToSerialize, serializedMemberInfos);

		// Without default behaviour, the members come only from the explicit Add calls below.
		var metaType = typeModel.Add(typeToSerialize, applyDefaultBehaviour: false);
		for (int i = 0; i < serializedMemberInfos.Count; i++)
		{
			// Numbers follow member-list order with fields first, e.g. a field Id and a property
			// Name become 1 and 2.
			metaType.Add(i + 1, serializedMemberInfos[i].Name);
			typesToRegister.Push(serializedMemberInfos[i].Type);
		}
	}

	private static Type GetCollectionGenericTypeOrThrow(Type typeToSerialize)
	{
		if (typeToSerialize.IsArray)
			return typeToSerialize.GetElementType() ?? throw new InvalidOperationException("Cannot get element type of array");
		if (typeToSerialize.IsGenericList())
			return typeToSerialize.GenericTypeArguments[0];

		// Other collections, such as HashSet<T>, are rejected.
		throw new InvalidOperationException($"{typeToSerialize.FullName}: collection type must be List or array");
	}

	private static ConstantList<SerializedMemberInfo> GetSerializedMemberInfos(Type type)
	{
		var fieldInfos = type.GetFields(PublicNonStaticBinding);
		var propertyInfos = type.GetProperties(PublicNonStaticBinding);
		var memberInfos =
			ConstantList.CreateBuilder<SerializedMemberInfo>(fieldInfos.Length + propertyInfos.Length);
		foreach (var fieldInfo in fieldInfos)
			memberInfos.Add(new SerializedMemberInfo(fieldInfo.FieldType, fieldInfo.Name, !fieldInfo.IsInitOnly));
		foreach (var propertyInfo in propertyInfos)
			memberInfos.Add(new SerializedMemberInfo(
				propertyInfo.PropertyType, propertyInfo.Name, propertyInfo.CanWrite));

		return memberInfos.MoveToConstant();
	}

	private static void AssertTypeMembersAreSuitableForSerialization(Type typeToSerialize,
		ConstantList<SerializedMemberInfo> serializedMemberInfos)
	{
		// All is true for an empty list, so a type with no public members takes this branch and
		// needs a parameterless constructor.
		if (serializedMemberInfos.All(info => info.IsEditable))
		{
			if (typeToSerialize.HasConstructor(Type.EmptyTypes))
				return;
			throw new InvalidOperationException(
				$"{typeToSerialize.FullName} has only editable fields but no default constructor");
		}
		
		if (serializedMemberInfos.All(info => info.IsReadOnly))
		{
			// Parameter types must follow member order, e.g. readonly int Id and get-only string
			// Name need a constructor (int, string).
			if (typeToSerialize.HasConstructor(serializedMemberInfos.Select(info => info.Type).ToArray()))
				return;
			throw new InvalidOperationException(
				$"{typeToSerialize.FullName} has only read-only members but no constructor with matching types");
		}

		throw new InvalidOperationException(
			$"{typeToSerialize.FullName}: all members must be either editable or read-only");
	}

	private readonly record struct SerializedMemberInfo(Type Type, string Name, bool IsEditable)
	{
		public bool IsReadOnly => !IsEditable;
	}
}
