/*
 * Holds exactly one of a straight element or a typed joint element, chosen by the constructor
 * used. Each constructor rejects null, so the matching Try method returns true with that element,
 * and the other returns false with null.
 */
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.AutomaticTraceRouting.DataDefinition;

/// <summary>
/// One element of an automatic route: either a straight element or a joint element.
/// </summary>
public sealed class AutomaticTraceElement
{
    /// <summary>
    /// Only one of these two fields is ever set; the other stays null, and that is what the Try
    /// methods test.
    /// </summary>
    private readonly StraightElement? _straightElement;
    private readonly TypedJointElement? _jointElement;

    public AutomaticTraceElement(StraightElement straightElement)
    {
        Guard.ThrowIf.Argument.IsNull(straightElement);

        _straightElement = straightElement;
    }

    public AutomaticTraceElement(TypedJointElement jointElement)
    {
        Guard.ThrowIf.Argument.IsNull(jointElement);

        _jointElement = jointElement;
    }

    public bool TryGetStraightElement([NotNullWhen(true)] out StraightElement? straightElement)
    {
        straightElement = _straightElement;
        return straightElement is not null;
    }

    public bool TryGetJointElement([NotNullWhen(true)] out TypedJointElement? jointElement)
    {
        jointElement = _jointElement;
        return jointElement is not null;
    }
}
