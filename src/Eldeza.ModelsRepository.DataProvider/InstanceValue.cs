/*
 * Pairs an instance field identifier with its data field; as a record struct it compares by both
 * members, and Deconstruct unpacks them positionally.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;

namespace Eldeza.ModelsRepository.DataProvider;

public readonly record struct InstanceValue
{
    public InstanceValue(InstanceFieldId Id, IDataField DataField)
    {
        this.Id=Id;
        this.DataField=DataField;
    }

    public InstanceFieldId Id { get; init; }
		

    public IDataField DataField { get; init; }

    public void Deconstruct(out InstanceFieldId Id, out IDataField DataField)
    {
        Id = this.Id;
        DataField = this.DataField;
    }
}
