using Eldeza.DataStream;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Extensions;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
///     Provides metadata used to create new instance of object.
/// </summary>
public sealed class CloningMetaData
{
    /// <summary>
    /// Metadata used when creating a new instance from a clone source.
    /// </summary>
    public CloningMetaData(ViewId sourceViewId)
    {
        SourceViewId = sourceViewId;
    }

    /// <summary>
    ///     Gets ID of the source instance view.
    /// </summary>
    public ViewId SourceViewId { get; }

    /// <summary>
    ///     Serializes the object to a data stream.
    /// </summary>
    /// <param name="serializer">A stream primitive serializer.</param>
    /// <exception cref="FluentArgumentNullException"><paramref name="serializer" /> is <see langword="null" />.</exception>
    public void Serialize(IPrimitiveSerializer serializer)
    {
        // Only the source view ID is written; Deserialize must read fields in the same order.
        Guard.ThrowIf.Argument.IsNull(serializer, "serializer");
        serializer.SerializeViewId(SourceViewId);
    }

    /// <summary>
    ///     Deserializes the object from a data stream.
    /// </summary>
    /// <param name="serializer">A stream primitive serializer.</param>
    /// <exception cref="FluentArgumentNullException"><paramref name="serializer" /> is <see langword="null" />.</exception>
    public static CloningMetaData Deserialize(IPrimitiveSerializer serializer)
    {
        // Reads exactly what Serialize wrote.
        Guard.ThrowIf.Argument.IsNull(serializer, "serializer");
        return new CloningMetaData(serializer.DeserializeViewId());
    }
}
