/*
 * Builds the concurrent type definition schema by reflection over the types IEldezaTypesProvider
 * exposes. Create finds the concrete implementation of IConcurrentTypeDefinitionSchema and picks
 * its four-parameter constructor. It passes in type definitions, type definition generators,
 * aggregating generators and a new serializer factory. Each of the first three is found by its
 * attribute and created through a parameterless constructor.
 */
using System.Reflection;
using Eldeza.Core.Container;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Serialization.Implementation;
using Prisarix.Common.Guard;

namespace Eldeza.IfcImportTool.Xbim5;

internal static class TypeDefinitionSchemaFactory
{
    public static IConcurrentTypeDefinitionSchema Create(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));
        var serializerFactory = new ConcurrentCustomTypeSerializerFactory();
        // Single throws unless exactly one non-interface type implements the schema interface.
        var constructorInfo = typesProvider.TypesWithBase<IConcurrentTypeDefinitionSchema>().Single(t => !t.IsInterface)
            .GetConstructor(new[]
            {
                typeof(IEnumerable<ITypeDefinition>),
                typeof(IEnumerable<ITypeDefinitionGenerator>),
                typeof(IEnumerable<IAggregatingTypeDefinitionGenerator>),
                typeof(ModelsRepository.DataProvider.TypesConverters.Serialization.IConcurrentCustomTypeSerializerFactory)
            });
        // Null here means the implementation has no constructor with exactly these four parameter
        // types in this order.
        if (constructorInfo == null)
        {
            throw new InvalidOperationException("Can't get constructor for IConcurrentTypeDefinitionSchema");
        }
        return (IConcurrentTypeDefinitionSchema)constructorInfo.Invoke(new object[]
        {
            GetTypeDefinitions(typesProvider), GetTypeDefinitionGenerators(typesProvider),
            GetAggregatingTypeDefinitionGenerators(typesProvider), serializerFactory
        });
    }

    private static IReadOnlyList<ITypeDefinition> GetTypeDefinitions(IEldezaTypesProvider typesProvider)
    {
        var typeDefinitions =
            typesProvider.TypesWithAttribute<TypeDefinitionAttribute>().Select(t => CreateInstance<ITypeDefinition>(t));
        // Data enum types have no definition class of their own; each gets an EnumTypeDefinition
        // closed over the enum type.
        var dataEnumDefinitions =
            typesProvider.TypesWithAttribute<DataEnum.DataEnumAttribute>().Select(t =>
                typeof(ModelsRepository.DataProvider.TypeDefinitions.EnumTypeDefinition<>).MakeGenericType(t)).Select(t =>
                CreateInstance<ITypeDefinition>(t));
        return typeDefinitions.Concat(dataEnumDefinitions).ToList();
    }

    private static IReadOnlyList<ITypeDefinitionGenerator> GetTypeDefinitionGenerators(IEldezaTypesProvider typesProvider)
    {
        return typesProvider.TypesWithAttribute<TypeDefinitionGeneratorAttribute>()
            .Select(t => CreateInstance<ITypeDefinitionGenerator>(t)).ToList();
    }

    private static IReadOnlyList<IAggregatingTypeDefinitionGenerator> GetAggregatingTypeDefinitionGenerators(
        IEldezaTypesProvider typesProvider)
    {
        return typesProvider.TypesWithAttribute<AggregatingTypeDefinitionGeneratorAttribute>()
            .Select(t => CreateInstance<IAggregatingTypeDefinitionGenerator>(t)).ToList();
    }

    private static T CreateInstance<T>(Type type) where T : class
    {
        // Activator.CreateInstance needs a public parameterless constructor; the as cast gives
        // null when the type does not implement T, which the guard then rejects.
        var instance = Activator.CreateInstance(type) as T;
        Guard.ThrowIf.Variable.IsNull(instance, nameof(instance));
        return instance!;
    }
}
