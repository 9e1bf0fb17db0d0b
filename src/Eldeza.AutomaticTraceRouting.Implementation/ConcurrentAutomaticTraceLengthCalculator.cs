/*
 * Computes a trace route's total length by walking its elements in order and summing them:
 * straight elements add their own stored length, converted to Distance, while joint elements are
 * measured by the injected joint-element calculator. Elements that are neither kind add nothing.
 */
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAutomaticTraceLengthCalculator : IConcurrentAutomaticTraceLengthCalculator
{
    private readonly IConcurrentJointElementLengthCalculator _jointElementLengthCalculator;

    public ConcurrentAutomaticTraceLengthCalculator(IConcurrentJointElementLengthCalculator jointElementLengthCalculator)
    {
        Guard.ThrowIf.Argument.IsNull(jointElementLengthCalculator);
        _jointElementLengthCalculator = jointElementLengthCalculator;
    }

    public Distance CalculateLength(AutomaticTraceRoute traceRoute)
    {
        Guard.ThrowIf.Argument.IsNull(traceRoute);

        // Starting from zero means a route with no elements yields Distance.Zero.
        var traceRouteLength = Distance.Zero;

        foreach (var element in traceRoute.Elements)
        {
            if (element.TryGetStraightElement(out var straightElement))
            {
                traceRouteLength += (Distance)straightElement.Length;
                // Skips the joint check, so an element already counted as straight is never
                // counted twice.
                continue;
            }

            if (element.TryGetJointElement(out var terminalFacingJointElement))
            {
                traceRouteLength += _jointElementLengthCalculator.CalculateLength(terminalFacingJointElement.JointElement);
            }
        }

        return traceRouteLength;
    }
}
