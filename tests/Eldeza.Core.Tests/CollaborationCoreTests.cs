/*
 * Tests the collaboration model state. Operations go through the repository's ApplyOperation, and
 * each result can be undone through its revert info. The constructor builds a repository over a
 * one-type schema, creates a model, and then creates three duct instances. The tests then check
 * forward and backward references, value overrides, refusals, and when two operations overlap.
 * Reverts must run newest first: reverting an older result while a newer one is still applied
 * throws and changes nothing.
 */
using System;
using System.Collections.Generic;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Core.Result;
using Eldeza.Collaboration.Core.State;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Serialization.Implementation;
using Eldeza.ModelsRepository.DataProvider.TypeDefinitions;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// The collaboration model state (Eldeza.Collaboration.Core): operations applied to it through the models repository and
/// reverted, last first.
/// </summary>
public sealed class CollaborationCoreTests
{
    /// <summary>
    /// These ids name the single data type and one field of each kind that the Schema class below
    /// declares. Operations on a field not listed there are not exercised.
    /// </summary>
    private static readonly DataTypeId Duct = new("Duct");
    private static readonly DataValueFieldId Name = new("Name");
    private static readonly DataReferenceFieldId Next = new("Next");
    private static readonly DataReferenceCollectionFieldId Parts = new("Parts");
    private static readonly DataReferenceDictionaryFieldId Ports = new("Ports");

    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets a fresh model and repository.
    /// </summary>
    private readonly ModelId _model = new(Guid.NewGuid());
    private readonly IModelsRepository _repository;
    private readonly RepositoryObjectId _a, _b, _c;

    public CollaborationCoreTests()
    {
        // Only string and int type definitions are registered; the value override tests write only
        // those two types.
        var types = new ITypeDefinition[] { new StringTypeDefinition(), new IntTypeDefinition() };
        var fields = new FieldFactory(new ConcurrentTypeDefinitionSchema(types, Array.Empty<ITypeDefinitionGenerator>(),
            Array.Empty<IAggregatingTypeDefinitionGenerator>(), new ConcurrentCustomTypeSerializerFactory()));
        // The models repository owns the repository state and a revert registry. That registry is
        // what lets results later be reverted in order.
        _repository = new Eldeza.Collaboration.Core.State.ModelsRepository(new RepositoryState(new ModelStateFactory(new Schema(), fields)), new OperationRevertRegistry());
        // The model must exist before any instance is created in it.
        Apply(new NewModelOperation(_model));
        (_a, _b, _c) = (New(_model), New(_model), New(_model));
    }

    [Fact]
    public void An_operation_applied_to_the_model_state_is_reverted()
    {
        // Adding _b to _a's collection records the link in both directions: in _a's reference ids
        // and in _b's backward references.
        var result = Apply(new AddReferenceIdToCollectionOperation(_a, Parts, _b));

        Assert.IsType<ReferenceCollectionFieldItemAddedEventArgs>(result.GetChangeDescription().ResultEventArgs);
        Assert.True(State(_a).GetReferenceIds(Parts).Contains(_b));
        Assert.True(State(_b).GetBackwardReferences(Parts).Contains(_a));

        Revert(result);

        // The revert describes itself as the opposite change, a removal event.
        Assert.IsType<ReferenceCollectionFieldItemRemovedEventArgs>(result.GetRevertInfo().ChangeDescription.ResultEventArgs);
        Assert.True(State(_a).GetReferenceIds(Parts).IsEmpty);
        Assert.True(State(_b).GetBackwardReferences(Parts).IsEmpty);
    }

    [Fact]
    public void Only_the_latest_operation_not_reverted_yet_may_be_reverted()
    {
        var first = Apply(new SetReferenceIdOperation(_a, Next, _b));
        var second = Apply(new SetReferenceIdOperation(_a, Next, _c));

        // The first operation still has the second applied on top of it, so reverting it is
        // refused and _a still points to _c.
        Assert.Throws<InvalidOperationException>(() => Revert(first));
        Assert.Equal(_c, State(_a).GetReferenceId(Next));

        Revert(second);
        Assert.Equal(_b, State(_a).GetReferenceId(Next));
        // Reverting the second set moves the backward reference from _c back to _b.
        Assert.True(State(_b).GetBackwardReferences(Next).Contains(_a));
        Assert.True(State(_c).GetBackwardReferences(Next).IsEmpty);
        Revert(first);
        // With both sets reverted, the field is back to its initial null.
        Assert.Null(State(_a).GetReferenceId(Next));
    }

    [Fact]
    public void Creating_what_exists_or_referring_to_what_does_not_is_refused_and_changes_nothing()
    {
        var missing = new RepositoryObjectId(_model, new ModelObjectId(Guid.NewGuid()));

        // Each refused operation throws before changing state: creating the existing model or
        // instance, or referencing an id that has no instance.
        Assert.Throws<ArgumentException>(() => Apply(new NewModelOperation(_model)));
        Assert.Throws<ArgumentException>(() => Apply(new NewInstanceOperation(_a, Duct)));
        Assert.Throws<KeyNotFoundException>(() => Apply(new AddReferenceIdToCollectionOperation(_a, Parts, missing)));
        Assert.True(State(_a).GetReferenceIds(Parts).IsEmpty);
        // A fresh add still applies and reverts after the refusals, so they left nothing pending.
        Revert(Apply(new AddReferenceIdToCollectionOperation(_a, Parts, _b)));
    }

    [Fact]
    public void A_model_root_is_set_once_and_a_reverted_root_may_be_set_again()
    {
        var root = Apply(new SetRootObjectInModelOperation(_a));

        // A second root is refused while one is set, and the first root stays in place.
        Assert.Throws<InvalidOperationException>(() => Apply(new SetRootObjectInModelOperation(_b)));
        Assert.Equal(_a.Id, _repository.RepositoryState.GetModel(_model).GetRootObject());
        Revert(root);
        // After the root is reverted, the model accepts a new root.
        Apply(new SetRootObjectInModelOperation(_b));
        Assert.Equal(_b.Id, _repository.RepositoryState.GetModel(_model).GetRootObject());
    }

    [Fact]
    public void An_operation_that_changes_nothing_has_no_effect_and_nothing_to_revert()
    {
        // This makes _a's collection hold _b, so that re-adding _b below is a no-op.
        Apply(new AddReferenceIdToCollectionOperation(_a, Parts, _b));

        // Each operation here finds nothing to change: _b is already present, _c is absent, the
        // key is missing, no value is set, and the field is not opened. None of them has any
        // effect.
        Assert.All(new[]
        {
            Apply(new AddReferenceIdToCollectionOperation(_a, Parts, _b)),
            Apply(new RemoveReferenceIdFromCollectionOperation(_a, Parts, _c)),
            Apply(new RemoveReferenceIdFromDictionaryOperation<string>(_a, Ports, "in")),
            Apply(new ClearInstanceValueOperation(Field(_a))),
            Apply(new SetInstanceValueOpenedOperation(Field(_a), false)),
        }, result =>
        {
            Assert.False(result.HasEffect);
            // An operation without effect has no revert info, and asking for it throws.
            Assert.Throws<InvalidOperationException>(() => result.GetRevertInfo());
        });
    }

    [Fact]
    public void Reverting_a_collection_removal_puts_back_both_directions()
    {
        Apply(new AddReferenceIdToCollectionOperation(_a, Parts, _b));
        var removed = Apply(new RemoveReferenceIdFromCollectionOperation(_a, Parts, _b));
        // Removal clears the backward reference as well as the forward one.
        Assert.True(State(_b).GetBackwardReferences(Parts).IsEmpty);

        // The revert restores both the forward and backward links.
        Revert(removed);

        Assert.True(State(_a).GetReferenceIds(Parts).Contains(_b));
        Assert.True(State(_b).GetBackwardReferences(Parts).Contains(_a));
    }

    [Fact]
    public void Reverting_dictionary_changes_removes_a_new_key_and_restores_a_replaced_or_removed_one()
    {
        var added = Apply(new SetReferenceIdToDictionaryOperation<string>(_a, Ports, "in", _b));
        var replaced = Apply(new SetReferenceIdToDictionaryOperation<string>(_a, Ports, "in", _c));
        var removed = Apply(new RemoveReferenceIdFromDictionaryOperation<string>(_a, Ports, "in"));
        // Three operations change the "in" key: first added with _b, then replaced by _c, then
        // removed.
        Assert.False(State(_a).TryGetDictionaryReference(Ports, "in", out _));

        // Each revert restores the state from just before its own operation, so they undo newest
        // first: _c, then _b, then no key.
        Revert(removed);
        Assert.Equal(_c, Port(_a));
        Revert(replaced);
        Assert.Equal(_b, Port(_a));
        Revert(added);
        Assert.False(State(_a).TryGetDictionaryReference(Ports, "in", out _));
    }

    [Fact]
    public void Reverting_instance_value_changes_restores_the_override_as_it_was()
    {
        var field = Field(_a);
        // The override goes through: string "A", string "B", int 3, cleared, and finally opened.
        var first = Apply(new SetInstanceValueOperation<string>(field, "A"));
        var same = Apply(new SetInstanceValueOperation<string>(field, "B"));
        var other = Apply(new SetInstanceValueOperation<int>(field, 3));
        var cleared = Apply(new ClearInstanceValueOperation(field));
        var opened = Apply(new SetInstanceValueOpenedOperation(field, true));
        Assert.True(State(_a).IsOverrideFieldOpened(field));
        // Clearing removed the int value, and opening does not bring it back.
        Assert.False(State(_a).TryGetOverrideValue<int>(field, out _));

        Revert(opened);
        Assert.False(State(_a).IsOverrideFieldOpened(field));
        Revert(cleared);
        // Reverting the clear restores the int 3 with its type.
        Assert.True(State(_a).TryGetOverrideValue<int>(field, out var number) && number == 3);
        Revert(other);
        // Reverting the int write brings back the earlier string, so a revert restores the
        // previous value's type too.
        Assert.True(State(_a).TryGetOverrideValue<string>(field, out var text) && text == "B");
        Revert(same);
        // Here the out variable is a string, so the type argument is inferred as string.
        Assert.True(State(_a).TryGetOverrideValue(field, out text) && text == "A");
        Revert(first);
        Assert.False(State(_a).TryGetOverrideValue(field, out text));

        Apply(new SetInstanceValueOperation<string>(field, "C"));
        // A string override can be read through IComparable, a type the stored string can be
        // assigned to.
        Assert.True(State(_a).TryGetOverrideValue<IComparable>(field, out var comparable) && "C".Equals(comparable));
    }

    [Fact]
    public void Reverting_a_creation_removes_the_instance_and_the_model()
    {
        // A second model, separate from the fixture's, whose creation the test will revert.
        var model = new ModelId(Guid.NewGuid());
        var newModel = Apply(new NewModelOperation(model));
        var id = new RepositoryObjectId(model, new ModelObjectId(Guid.NewGuid()));
        var newInstance = Apply(new NewInstanceOperation(id, Duct));

        // The instance is reverted before the model that holds it, keeping the newest-first order.
        Revert(newInstance);
        Assert.False(_repository.RepositoryState.GetModel(model).TryGetObject(id.Id, out _));
        Revert(newModel);
        Assert.False(_repository.RepositoryState.TryGetModel(model, out _));
    }

    [Fact]
    public void Operations_on_the_same_element_overlap_whatever_they_write()
    {
        var comparer = new OverlappedOperationComparer();
        var newInstance = new NewInstanceOperation(_c, Duct);

        // Adding and removing the same target in the same collection overlap, while adding two
        // different targets do not.
        Assert.True(comparer.Equals(new AddReferenceIdToCollectionOperation(_a, Parts, _b), new RemoveReferenceIdFromCollectionOperation(_a, Parts, _b)));
        Assert.False(comparer.Equals(new AddReferenceIdToCollectionOperation(_a, Parts, _b), new AddReferenceIdToCollectionOperation(_a, Parts, _c)));
        Assert.True(comparer.Equals(new SetReferenceIdToDictionaryOperation<string>(_a, Ports, "in", _b), new RemoveReferenceIdFromDictionaryOperation<string>(_a, Ports, "in")));
        // Writes to the same single reference field overlap whatever id they write, even a null
        // one.
        Assert.True(comparer.Equals(new SetReferenceIdOperation(_a, Next, _b), new SetReferenceIdOperation(_a, Next, null!)));
        Assert.True(comparer.Equals(new SetInstanceValueOperation<string>(Field(_a), "A"), new ClearInstanceValueOperation(Field(_a))));
        // Value writes to the same field overlap even when their value types differ.
        Assert.True(comparer.Equals(new SetValueOperation<string>(_a, Name, "A"), new SetValueOperation<int>(_a, Name, 1)));
        // SameAs tells apart two writes to the same field with different values.
        Assert.False(new SetInstanceValueOperation<string>(Field(_a), "A").SameAs(new SetInstanceValueOperation<string>(Field(_a), "B")));
        Assert.True(comparer.Equals(newInstance, newInstance));
        // Two creations with the same id and type do not overlap; only the very same operation
        // object does.
        Assert.False(comparer.Equals(newInstance, new NewInstanceOperation(_c, Duct)));
    }

    private OperationResult Apply(Operation operation) => _repository.ApplyOperation(operation);

    /// <summary>
    /// Reverting goes through the result's revert info, which throws when the operation had no
    /// effect.
    /// </summary>
    private static void Revert(OperationResult result) => result.GetRevertInfo().OperationRevert.Revert();

    /// <summary>
    /// Creates a duct with a fresh object id in the given model and returns its id.
    /// </summary>
    private RepositoryObjectId New(ModelId model)
    {
        var id = new RepositoryObjectId(model, new ModelObjectId(Guid.NewGuid()));
        Apply(new NewInstanceOperation(id, Duct));
        return id;
    }

    /// <summary>
    /// Finds the model by the id's model part and then finds the object by the id's object part.
    /// </summary>
    private IObjectState State(RepositoryObjectId id) => _repository.RepositoryState.GetModel(id.ModelId).GetObject(id.Id);

    /// <summary>
    /// Returns the id held under the "in" key, or null when that key is absent.
    /// </summary>
    private RepositoryObjectId Port(RepositoryObjectId owner) => State(owner).TryGetDictionaryReference(Ports, "in", out var id) ? id : null!;

    /// <summary>
    /// Points to the Name field in the family identified by the owner.
    /// </summary>
    private static InstanceFieldId Field(RepositoryObjectId owner) => new(new FamilyId(owner), Name);

    /// <summary>
    /// Field descriptor records for the schema below. The cloner type defaults to null.
    /// </summary>
    private sealed record Value(DataValueFieldId FieldId, Type FieldType, Type? FieldCloner = null) : IDataValueFieldDescriptor;

    private sealed record Reference(DataReferenceFieldId FieldId, Type FieldType, Type? FieldCloner = null) : IDataReferenceFieldDescriptor;

    private sealed record Collection(DataReferenceCollectionFieldId FieldId, Type ElementType, Type FieldType, Type? FieldCloner = null) : IDataReferenceCollectionFieldDescriptor;

    private sealed record Dictionary(DataReferenceDictionaryFieldId FieldId, Type KeyType, Type ValueType, Type FieldType, Type? FieldCloner = null) : IDataReferenceDictionaryFieldDescriptor;

    /// <summary>One data type, a duct, with a field of each kind.</summary>
    private sealed class Schema : IConcurrentRepositoryDataSchema, IDataDescriptor
    {
        /// <summary>
        /// The schema describes only itself, so Duct is its single data type.
        /// </summary>
        public IEnumerable<IDataDescriptor> DataDescriptors => new[] { this };
        /// <summary>
        /// Only the Duct id resolves; any other type id throws KeyNotFoundException.
        /// </summary>
        public IDataDescriptor GetData(DataTypeId typeId) => typeId.Equals(Duct) ? this : throw new KeyNotFoundException();
        /// <summary>
        /// Lookup by interface type always throws, so the tests must identify data by type id only.
        /// </summary>
        public IDataDescriptor GetData(Type ifaceType) => throw new KeyNotFoundException();
        public ConstantSet<DataTypeId> GetDataIdsOfType(Type keyType) => ConstantSet<DataTypeId>.Empty;
        public DataTypeId DataTypeId => Duct;
        public Type? WriteIfaceType => null;
        public Type? ReadIfaceType => null;
        public Type GetInterface(DataIfaceType ifaceType) => typeof(object);
        public Type ImplType => typeof(object);
        /// <summary>
        /// One field of each kind backs the ids declared at the top, and there are no ownership
        /// fields.
        /// </summary>
        public IReadOnlyList<IDataValueFieldDescriptor> ValueFields { get; } = new[] { new Value(Name, typeof(string)) };
        public IReadOnlyList<IDataReferenceFieldDescriptor> OwnershipFields { get; } = Array.Empty<IDataReferenceFieldDescriptor>();
        public IReadOnlyList<IDataReferenceFieldDescriptor> ReferenceFields { get; } = new[] { new Reference(Next, typeof(RepositoryObjectId)) };
        public IReadOnlyList<IDataReferenceCollectionFieldDescriptor> ReferenceCollectionFields { get; } =
            new[] { new Collection(Parts, typeof(RepositoryObjectId), typeof(RepositoryObjectId)) };
        public IReadOnlyList<IDataReferenceDictionaryFieldDescriptor> ReferenceDictionaryFields { get; } =
            new[] { new Dictionary(Ports, typeof(string), typeof(RepositoryObjectId), typeof(RepositoryObjectId)) };
    }
}
