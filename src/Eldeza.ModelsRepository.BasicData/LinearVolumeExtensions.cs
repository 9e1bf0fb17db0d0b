/*
 * Extension helpers over ILinearVolume that compare its in and out ends and choose its effective
 * length.
 */
using Prisarix.Common.ValueObjects.Common;




namespace Eldeza.ModelsRepository.BasicData;




public static class LinearVolumeExtensions
{
    /// <summary>
    /// Симметричен ли объем.
    /// </summary>
    public static Boolean IsSymmetrical(this ILinearVolume linearVolume)
    {
        Guard.ThrowIf.Argument.IsNull(linearVolume, nameof(linearVolume));

        // Profiles must be exactly equal, while widths and heights are compared within
        // Length.Epsilon.
        return linearVolume.InProfile==linearVolume.OutProfile &&
               linearVolume.InWidth.Equals(linearVolume.OutWidth, Length.Epsilon) &&
               linearVolume.InHeight.Equals(linearVolume.OutHeight, Length.Epsilon);
    }

    public static Distance GetActualLength(this ILinearVolume volume)
    {
        Guard.ThrowIf.Argument.IsNull(volume, nameof(volume));

        // The shorter of TargetLength and Length is returned.
        return Distance.Min(volume.TargetLength, (Distance) volume.Length);
    }
}
