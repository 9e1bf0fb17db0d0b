using Eldeza.Geometry.Axes;

namespace Eldeza.AutomaticTraceRouting.DataDefinition;

/// <summary>
/// A joint element of a route together with its kind (reducer, elbow, tee, ...).
/// </summary>
public sealed class TypedJointElement
{
    public TypedJointElement(JointElementType jointElementType, in JointElement jointElement)
    {
        JointElementType = jointElementType;
        JointElement = jointElement;
    }

    public JointElementType JointElementType { get; }

    public JointElement JointElement { get; }

    /// <summary>
    /// The same kind with another placement of the element.
    /// </summary>
    public TypedJointElement With(in JointElement jointElement) => new(JointElementType, in jointElement);
}
