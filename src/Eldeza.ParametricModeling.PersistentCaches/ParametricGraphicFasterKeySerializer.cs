/*
 * Writes a key as the graphic's byte buffer and variable pairs. On read it rebuilds the key
 * through the key cache, so restored keys are interned like live ones.
 */
using Eldeza.ParametricModeling.DataDefinition;
using FASTER.core;
using Prisarix.Utilities;

namespace Eldeza.ParametricModeling.PersistentCaches;

/// <summary>
///     The parametric graphic's FASTER cache key serializer.
/// </summary>
internal sealed class ParametricGraphicFasterKeySerializer : BinaryObjectSerializer<ParametricGraphicFasterKey>
{
    private readonly IConcurrentParametricGraphicFasterKeyCache _cache;

    public ParametricGraphicFasterKeySerializer(IConcurrentParametricGraphicFasterKeyCache cache)
    {
        Guard.ThrowIf.Argument.IsNull(cache);

        _cache = cache;
    }

    public override void Serialize(ref ParametricGraphicFasterKey obj)
    {
        Guard.ThrowIf.Argument.IsNull(obj);

        var graphic = obj.Graphic;

        // BinaryWriter.Write(byte[]) adds no length, so the 4-byte length is written first;
        // Deserialize uses it to know how many bytes to read.
        writer.Write(graphic.Bytes.Length);
        writer.Write(graphic.Bytes);
        writer.Write(graphic.Variables.Count);
        foreach (var (name, value) in graphic.Variables)
        {
            // Names and values are length-prefixed strings, and Deserialize reads them in the same
            // order, so the two methods must change together.
            writer.Write(name);
            writer.Write(value);
        }
    }

    public override void Deserialize(out ParametricGraphicFasterKey obj)
    {
        var bufferLength = reader.ReadInt32();
        var buffer = reader.ReadBytes(bufferLength);
        var variablesCount = reader.ReadInt32();
        var variables = new Dictionary<string, string>(variablesCount);
        for (var i = 0; i < variablesCount; i++)
        {
            var name = reader.ReadString();
            var value = reader.ReadString();
            variables.Add(name, value);
        }

        obj = _cache.GetOrCreate(new ParametricGraphic(buffer, variables));
    }
}
