/*
 * Serialize copies the connection points and surface area into a record value and lets the record
 * value serializer write it to the stream under FASTER's writer. Deserialize reads one back from
 * the reader's stream and rebuilds the properties from it.
 */
using Eldeza.ParametricModeling.DataDefinition;
using FASTER.core;

namespace Eldeza.ParametricModeling.PersistentCaches;

/// <summary>
/// Writes the properties in the layout of the parametric graphic records' values, which are kept in
/// the same store files.
/// </summary>
internal sealed class ParametricGraphicPropertiesFasterValueSerializer
    : BinaryObjectSerializer<ParametricGraphicPropertiesFasterValue>
{
    private readonly ParametricGraphicValueObjectSerializer _recordValueSerializer = new();

    public override void Serialize(ref ParametricGraphicPropertiesFasterValue obj)
    {
        Guard.ThrowIf.Argument.IsNull(obj);

        var properties = obj.Properties;
        var recordValue = new ParametricGraphicValue(properties.ConnectionPoints, properties.SurfaceArea);

        // Begin, serialize and end run as one bracket on the stream FASTER provides, and one inner
        // serializer field serves every call.
        _recordValueSerializer.BeginSerialize(writer.BaseStream);
        _recordValueSerializer.Serialize(ref recordValue);
        _recordValueSerializer.EndSerialize();
    }

    public override void Deserialize(out ParametricGraphicPropertiesFasterValue obj)
    {
        _recordValueSerializer.BeginDeserialize(reader.BaseStream);
        _recordValueSerializer.Deserialize(out var recordValue);
        _recordValueSerializer.EndDeserialize();

        // Only the two fields the record value carries, connection points and area, survive the
        // round trip.
        obj = ParametricGraphicPropertiesFasterValue.Create(
            new ParametricGraphicProperties(recordValue.ConnectionPoints, recordValue.SurfaceArea));
    }
}
