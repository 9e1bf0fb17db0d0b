/*
 * Classifies joint element types as linear (Segment and Compact) or not linear (the two 90-degree
 * arc types). Any other value throws ArgumentOutOfRangeException, so a new enum member fails here
 * until it is added to the switch.
 */
using System;

namespace Eldeza.Geometry.Axes
{
    public static class JointElementTypeExtensions
    {
        public static bool IsLinear(this JointElementType jointElementType)
        {
            return jointElementType switch
            {
                JointElementType.Segment => true,
                JointElementType.Compact => true,
                JointElementType.Arc90HalfProfile => false,
                JointElementType.Arc90FullProfile => false,
                _ => throw new ArgumentOutOfRangeException(nameof(jointElementType), jointElementType, null)
            };
        }
    }
}
