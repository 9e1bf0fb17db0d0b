/*
 * Stores a ParametricGraphicKey with FASTER's binary object serializer base, which supplies reader
 * and writer. The layout is an Int32 byte count, the raw bytes, an Int32 variable count, then name
 * and value string pairs. Deserialize must read fields in exactly the order Serialize writes them.
 */
using FASTER.core;

namespace Eldeza.ParametricModeling;

internal sealed class ParametricGraphicKeyObjectSerializer : BinaryObjectSerializer<ParametricGraphicKey>
{
    public override void Deserialize(out ParametricGraphicKey obj)
    {
        var bytesLength = reader.ReadInt32();
        var bytes = reader.ReadBytes(bytesLength);

        var variablesCount = reader.ReadInt32();
        // Dictionary.Add throws on a repeated name, so data holding duplicate variable names fails
        // to deserialize.
        var variables = new Dictionary<string, string>(variablesCount);
        for (var i = 0; i < variablesCount; i++)
        {
            var key = reader.ReadString();
            var value = reader.ReadString();

            variables.Add(key, value);
        }

        // Going through the constructor re-sorts the variables and recomputes SizeInBytes instead of
        // trusting the stored order.
        obj = new ParametricGraphicKey(bytes, variables);
    }

    public override void Serialize(ref ParametricGraphicKey obj)
    {
        Guard.ThrowIf.Argument.IsNull(obj);

        writer.Write(obj.Bytes.Length);
        writer.Write(obj.Bytes);

        writer.Write(obj.Variables.Count);
        // Pairs are written in the key's name-sorted order.
        foreach (var (key, value) in obj.Variables)
        {
            writer.Write(key);
            writer.Write(value);
        }
    }
}
