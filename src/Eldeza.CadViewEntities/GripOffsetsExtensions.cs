namespace Eldeza.CadViewEntities;

using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Wraps a host collection as an unfiltered grip collection that still applies the scale.
/// </summary>
public static class GripOffsetsExtensions
{
   /// <summary>
    /// Creates grip offset collection from cad grip offset collection.
    /// </summary>
    /// <param name="offsetsCollection">Grips collection of objects.</param>
    /// <param name="dwgScale">Offsets multiplier to convert the grips displacement vectors from CAD to <see cref="CADObject"/> units of measurement.</param>
    public static GripOffsetsCollection<ICustomGripData> ToGripOffsets(this CadGripOffsetsCollection offsetsCollection, double dwgScale)
      =>new(offsetsCollection, dwgScale);
}
