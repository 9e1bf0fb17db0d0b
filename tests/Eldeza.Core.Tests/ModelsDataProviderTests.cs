/*
 * Exercises the models' data layer by building objects directly: instance ids made under one
 * shared model, a type definition schema, constant and formula values, and a change event. The
 * only shared state is the static model id.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.DataProvider.Serialization.Implementation;
using Eldeza.ModelsRepository.DataProvider.TypeDefinitions;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// The models' core data layer (Eldeza.ModelsRepository.DataProvider): instance ids in their context, the value-type schema, the
/// evaluable values and the field change events.
/// </summary>
public sealed class ModelsDataProviderTests
{
    /// <summary>
    /// One model serves the whole class, so ids made by NewId differ only in their object part.
    /// </summary>
    private static readonly ModelId Model = new(Guid.NewGuid());

    private static RepositoryObjectId NewId() => new(Model, new ModelObjectId(Guid.NewGuid()));

    /// <summary>
    /// Builds a context id from instance ids in path order, with the outermost first, as the next
    /// test reads them.
    /// </summary>
    private static InstanceContextId Context(params RepositoryObjectId[] path) => InstanceContextId.FromPath(new ContextPath(path));

    [Fact]
    public void An_instance_in_context_has_one_context_id_per_path_and_splits_into_its_bottom_instance()
    {
        RepositoryObjectId a = NewId(), b = NewId(), c = NewId(), x = NewId();
        var instance = new InstanceId(x, Context(a, b, c));

        // The check is Same, not Equal: building a context id again from an equal path has to
        // return the very same object.
        Assert.Same(instance.ContextId, Context(a, b, c));
        // The last path element becomes the instance and the rest its context, so x in (a, b, c)
        // splits to c in (a, b). The top is a, with no context.
        Assert.Equal(new InstanceId(c, Context(a, b)), instance.GetBottomInstanceId());
        Assert.Equal(new InstanceId(a), instance.GetTopInstanceId());
        // b in (a) lies on the path of x, so x is inner to it. x in (a) is not on that path, so
        // the check fails.
        Assert.True(instance.IsInnerOf(new InstanceId(b, Context(a))));
        Assert.False(instance.IsInnerOf(new InstanceId(x, Context(a))));
    }

    [Fact]
    public void The_schema_finds_definitions_by_value_type_and_refuses_a_type_defined_twice()
    {
        var factory = new ConcurrentCustomTypeSerializerFactory();
        var schema = new ConcurrentTypeDefinitionSchema(new ITypeDefinition[] { new StringTypeDefinition(), new TypeDefinitionIdTypeDefinition() },
            Array.Empty<ITypeDefinitionGenerator>(), Array.Empty<IAggregatingTypeDefinitionGenerator>(), factory);

        // Lookup goes by the CLR type a definition covers. int has no definition and there is no
        // generator to make one, so the lookup throws instead of returning null.
        Assert.IsType<StringTypeDefinition>(schema.GetTypeDefinition(typeof(string)));
        Assert.Throws<KeyNotFoundException>(() => schema.GetTypeDefinition(typeof(int)));
        // A second definition for string is refused while the schema is built, not at lookup.
        Assert.Throws<ArgumentException>(() => new ConcurrentTypeDefinitionSchema(new ITypeDefinition[] { new StringTypeDefinition(), new StringTypeDefinition() },
            Array.Empty<ITypeDefinitionGenerator>(), Array.Empty<IAggregatingTypeDefinitionGenerator>(), factory));
    }

    [Fact]
    public void Constants_compare_by_content_and_formulas_by_parameter_order()
    {
        var p = new InstanceFieldId(new FamilyId(NewId()), new DataValueFieldId("P"));
        var q = new InstanceFieldId(new FamilyId(NewId()), new DataValueFieldId("Q"));

        // A List and an array both holding 1, 2 are equal, so equality looks at the elements, not
        // the collection type.
        Assert.Equal(new ConstantValue<IReadOnlyList<int>>(new List<int> { 1, 2 }), new ConstantValue<IReadOnlyList<int>>(new[] { 1, 2 }));
        Assert.Equal(new FormulaValue<double>(ConstantList.Create(p, q), "p+q"), new FormulaValue<double>(ConstantList.Create(p, q), "p+q"));
        // The same parameters in the order q, p give a different formula, even with the same text.
        Assert.NotEqual(new FormulaValue<double>(ConstantList.Create(p, q), "p+q"), new FormulaValue<double>(ConstantList.Create(q, p), "p+q"));
    }

    [Fact]
    public void A_value_set_for_the_first_time_has_no_old_value()
    {
        // A null old value marks a field that had no value before. WasDefined reports this, and
        // GetOldValue refuses it with an exception.
        var change = new InstancePropertyValueChangedEventArgs(InstanceFieldId.Empty, null, 5.0);

        Assert.False(change.WasDefined);
        Assert.Throws<InvalidOperationException>(() => change.GetOldValue());
        Assert.Equal(5.0, change.GetNewValue());
    }
}
