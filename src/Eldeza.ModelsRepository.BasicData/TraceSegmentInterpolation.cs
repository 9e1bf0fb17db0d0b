/*
 * Chooses whether a route segment is a straight line or a circular arc, as a localized data enum
 * with stored constants 0 and 1.
 */
using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Interpolation of the route segment
    /// </summary>
    [DataEnum("{9B57CB83-6BB8-4043-980A-2A9E7C5E2536}", true)]
    [LocalizeEnum(typeof(Strings), "TraceSegmentInterpolation")]
    public enum TraceSegmentInterpolation
    {
        /// <summary>
        /// Linear has enum value 0 and constant 0, so it is the default value of a
        /// TraceSegmentInterpolation field.
        /// </summary>
        [LocalizeEnumMember("LinearInterpolation")]
        [DataEnumConstantName(0)]
        Linear,
        
        [LocalizeEnumMember("CircularArcInterpolation")]
        [DataEnumConstantName(1)]
        CircularArc
    }
}
