/*
 * Checks the concurrent merge data providers, using repository access and family descriptions
 * built with DispatchProxy. Read() gives a read access that reports the test object as a fan.
 * SetValues() gives a set-value provider holding one ObjectOfType reader for ducts and one for
 * fans, so the data type reported by the read access picks the reader that builds the operation
 * data. On this base, the conflict provider keeps the local and other sides apart, and the
 * operation provider records a generic set under its non-generic type. A field missing from a
 * predefined family becomes an unknown property.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.Value;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Conflicts;
using Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.Value;
using Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;
using Eldeza.Collaboration.Merge.Data.Providers.Objects;
using Eldeza.Collaboration.Merge.Data.Providers.Ops;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByOpType;
using Eldeza.Collaboration.Merge.Data.Providers.PropertyDescription;
using Eldeza.Collaboration.Merge.Data.ValueField;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypeDefinitions;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Implementation.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.Collaboration.Merge.Data.Providers's rules: a conflict's data keeps its local and other sides, an operation is read by the provider of its
/// non-generic type and of its object's data type, and a field a predefined family does not describe is an
/// unknown property.
/// </summary>
public sealed class MergeDataProvidersTests
{
    /// <summary>
    /// Duct and Fan are the two data types handled by SetValues; Read reports only Fan, and only
    /// for Object.
    /// </summary>
    private static readonly DataTypeId Duct = new("Duct");
    private static readonly DataTypeId Fan = new("Fan");
    /// <summary>
    /// The single object that every operation in these tests sets a value on.
    /// </summary>
    private static readonly RepositoryObjectId Object = new(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()));
    private static readonly DataValueFieldId Name = new("Name");

    [Fact]
    public void A_set_vs_set_conflict_s_data_keeps_its_sides_each_read_by_the_provider_of_the_object_s_data_type()
    {
        // The conflict provider hands set-vs-set conflicts to its one set-vs-set provider, which
        // reads each side through SetValues.
        var conflicts = new ConcurrentMergeConflictDataProvider(new[] { new ConcurrentSetVsSetValueConflictDataProvider(SetValues()) });

        // The conflict's first argument is left at its default; only its two operations, setting
        // "a" and "b", matter here.
        var data = Assert.IsType<SetVsSetValueConflictData>(conflicts.GetData(Read(), new SetVsSetValueConflict(default, Set("a"), Set("b"))));

        Assert.Equal(("a", "b"), (data.LocalOperation.ValueData.Value, data.OtherOperation.ValueData.Value));
        // The side's data type is Fan, not Duct, because the read access reports Fan for Object
        // and so the Fan reader builds it.
        Assert.Equal(Fan, data.LocalOperation.ObjectData.DataTypeId);
    }

    [Fact]
    public void A_generic_operation_is_read_by_the_provider_of_its_non_generic_type()
    {
        var operations = new ConcurrentOperationDataProvider(new[] { SetValues() });

        // Set returns a SetValueOperation<string>, yet the data records the non-generic
        // SetValueOperation, the type whose provider reads it.
        Assert.Equal(typeof(SetValueOperation), Assert.IsType<SetValueOperationData>(operations.GetData(Set("a"), Read())).OperationNonGenericType);
    }

    [Fact]
    public void A_field_a_predefined_family_does_not_describe_is_an_unknown_property_of_that_family()
    {
        // A family description whose Name is "Ventilator" and whose TryGetPropertyDescription
        // returns false, so it describes no field; every other member returns null.
        var family = DispatchProxy.Create<IPredefinedFamilyDescription, Answering>();
        ((Answering)(object)family).Answer = (m, a) => m switch { "get_Name" => "Ventilator", "TryGetPropertyDescription" => false, _ => null };

        // Asks the property provider, which is backed by a family description provider, for the
        // Name field that the family does not describe.
        var property = new ConcurrentPredefinedFamilyPropertyDescriptionDataProvider(new ConcurrentPredefinedFamilyDescriptionDataProvider()).GetData(family, Name);

        Assert.IsType<UnknownPropertyDescriptionData>(property);
        // The unknown property gets the provider's fixed Russian name, and its family description
        // keeps the proxy's name.
        Assert.Equal(("Неизвестное свойство", "Ventilator"), (property.Name, property.FamilyDescription.Name));
    }

    [Fact]
    public void An_unknown_property_s_text_names_its_family_and_name_without_reading_its_field_data()
    {
        var family = DispatchProxy.Create<IPredefinedFamilyDescription, Answering>();
        ((Answering)(object)family).Answer = (m, a) => m switch { "get_Name" => "Ventilator", "TryGetPropertyDescription" => false, _ => null };

        var property = new ConcurrentPredefinedFamilyPropertyDescriptionDataProvider(new ConcurrentPredefinedFamilyDescriptionDataProvider()).GetData(family, Name);

        // ToString shows the unknown name even though no field data was read for the property.
        Assert.Contains("Name = Неизвестное свойство", property.ToString());
    }

    private static SetValueOperation<string> Set(string name) => new(Object, Name, name);

    /// <summary>
    /// Two readers, one per data type; the data type reported by the read access decides which one
    /// applies.
    /// </summary>
    private static ConcurrentSetValueOperationDataProvider SetValues() => new(new[] { new ObjectOfType(Duct), new ObjectOfType(Fan) });

    /// <summary>
    /// A merge read access in which the object is a fan.
    /// </summary>
    private static MergeRepositoryReadAccess Read()
    {
        // A read access that answers only GetDataTypeId, and only for Object, with Fan; any other
        // call throws NotSupportedException, so a provider that calls anything else fails the
        // test.
        var data = DispatchProxy.Create<IDataProviderReadAccess, Answering>();
        ((Answering)(object)data).Answer = (m, a) => m == "GetDataTypeId" && ((InstanceId)a[0]!).DataObjectId.Equals(Object) ? Fan : throw new NotSupportedException(m);
        return new MergeRepositoryReadAccess(data, null!);
    }

    /// <summary>
    /// Reads a set value's object as a product of the one data type it handles.
    /// </summary>
    private sealed class ObjectOfType(DataTypeId dataType) : IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetValueOperation, SetValueOperationData>
    {
        /// <summary>
        /// Each call returns a new one-element list holding this reader's data type.
        /// </summary>
        public IReadOnlyList<DataTypeId> HandledDataTypes => new[] { dataType };

        /// <summary>
        /// Builds the data straight from the operation: the object becomes a product of this
        /// reader's data type with a null second argument, and the field gets a type definition
        /// with an empty GUID.
        /// </summary>
        public SetValueOperationData GetData(SetValueOperation operation, ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess) =>
            new(operation, new ProductData(new ProductId(operation.ObjectId), null, dataType),
                new ObjectValueData(new ValueFieldData(operation.FieldId, operation.ValueType, new TypeDefinitionId(Guid.Empty)), operation.NewValue));
    }

    /// <summary>
    /// Routes every call made on a DispatchProxy interface to Answer, passing the method name and
    /// arguments; property getters arrive with get_ names.
    /// </summary>
    public class Answering : DispatchProxy
    {
        /// <summary>
        /// Must be set right after DispatchProxy.Create, because until then any call would invoke
        /// null.
        /// </summary>
        internal Func<string, object?[], object?> Answer { get; set; } = null!;

        /// <summary>
        /// Passes the method name and the argument array, which the lambdas index, for example a[0]
        /// in Read.
        /// </summary>
        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) => Answer(targetMethod!.Name, args!);
    }
}
