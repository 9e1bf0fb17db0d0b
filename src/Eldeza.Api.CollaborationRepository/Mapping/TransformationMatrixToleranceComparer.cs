/*
 * Compares transformation matrices, accepting exact equality at once and otherwise requiring a
 * match within tolerance on the translation and on each of the three axes.
 */
using Prisarix.Common;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.CollaborationRepository.Mapping;

// Translation (a length, meters) is judged against the shared dimensional epsilon; the direction axes are
// dimensionless, so a small numeric tolerance applies.
internal sealed class TransformationMatrixToleranceComparer : ExchangeValueComparerBase<TransformationMatrix>
{
    /// <summary>
    /// Passed as the tolerance to each of the three axis comparisons.
    /// </summary>
    private const double AxisComponentTolerance = 0.0001;

    protected override bool EqualCore(TransformationMatrix exchangeValue, TransformationMatrix repositoryValue)
    {
        Guard.ThrowIf.Argument.IsNull(exchangeValue, nameof(exchangeValue));
        Guard.ThrowIf.Argument.IsNull(repositoryValue, nameof(repositoryValue));

        // Exact equality short-circuits, so identical matrices never reach the tolerant checks.
        if (exchangeValue.Equals(repositoryValue))
        {
            return true;
        }

        // Translation is checked first; a mismatch there returns false without comparing any axis.
        if (!exchangeValue.Translation.Equals(repositoryValue.Translation, Meter.Epsilon))
        {
            return false;
        }

        return exchangeValue.XAxis.Equals(repositoryValue.XAxis, AxisComponentTolerance) &&
               exchangeValue.YAxis.Equals(repositoryValue.YAxis, AxisComponentTolerance) &&
               exchangeValue.ZAxis.Equals(repositoryValue.ZAxis, AxisComponentTolerance);
    }
}
