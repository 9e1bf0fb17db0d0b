using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.Implementation.LinearAlgebra
{
  /// <summary>
  /// The system "directions × lengths = target displacement": one unknown length per direction.
  /// </summary>
  internal readonly partial struct StraightElementLengthsLinearSystem
  {
    public StraightElementLengthsLinearSystem(ConstantList<Vector3> elementDirections, in Vector3 targetDisplacement)
    {
      Guard.ThrowIf.Argument.IsStructNotInitialized(elementDirections.IsValid, nameof(elementDirections));

      ElementDirectionsByColumns = new Matrix3xN(elementDirections);
      TargetDisplacement = SnapComponentsToZeroIfSmall(in targetDisplacement);
      NumberOfSolutions = GetNumberOfLinearSystemSolutions(ElementDirectionsByColumns, TargetDisplacement);
    }

    /// <summary>
    /// The one solution, through the pseudo-inverse; false when a length comes out negative.
    /// </summary>
    public bool TryGetSingleSolution(out StraightElementLengths elementLengths)
    {
      Guard.ThrowIf.Precondition.Failed(NumberOfSolutions == NumberOfLinearSystemSolutions.One, "The system has no single solution");

      var target = TargetDisplacement;
      return StraightElementLengths.TryCreate(ElementDirectionsByColumns.PseudoInverse() * target, out elementLengths);
    }
  }
}
