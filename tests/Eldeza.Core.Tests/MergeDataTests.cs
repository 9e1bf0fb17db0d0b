/*
 * Checks that set-vs-set conflict data, built from two set-value operation data objects, keeps the
 * operations' non-generic type and the type of its other side's data, and refuses a null side. A
 * local factory builds each side from the same object and field with a given value.
 */
using System;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.Value;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.ValueField;
using Eldeza.ModelsRepository.DataProvider;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// The collaboration merge data (Eldeza.Collaboration.Merge.Data): what a conflict's data keeps of the Eldeza.Collaboration.Core operations it is made from.
/// </summary>
public sealed class MergeDataTests
{
    /// <summary>
    /// Minimal object data that carries only an id and a data type.
    /// </summary>
    private sealed record ObjectData(InstanceId Id, DataTypeId DataTypeId) : IRepositoryObjectData;

    [Fact]
    public void A_conflicts_operation_data_keeps_the_operations_non_generic_type()
    {
        var id = new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()));
        var field = new ValueFieldData(new DataValueFieldId("Name"), typeof(string), new TypeDefinitionId(Guid.NewGuid()));
        // Each call sets the Name field of the same Duct object to a different value through a
        // SetValueOperation<string>.
        SetValueOperationData Data(string value) => new(new SetValueOperation<string>(id, field.FieldId, value),
            new ObjectData(new InstanceId(id), new DataTypeId("Duct")), new ObjectValueData(field, value));

        var conflict = new SetVsSetValueConflictData(Data("a"), Data("b"));

        Assert.Equal(typeof(SetValueOperation), conflict.LocalOperation.OperationNonGenericType);
        // OtherOperationDataType is the side's own data class, SetValueOperationData.
        Assert.Equal(typeof(SetValueOperationData), conflict.OtherOperationDataType);
        // A null other side is refused when the conflict data is constructed.
        Assert.Throws<ArgumentNullException>(() => new SetVsSetValueConflictData(Data("a"), null!));
    }
}
