/*
 * Finds a length for each straight element, given each element's direction, so that the sum of
 * each direction times its length equals a target displacement. With no elements, it succeeds with
 * empty lengths only when the displacement is near zero. Otherwise it builds a linear system and
 * branches on how many solutions that system reports. No solution fails, one solution is taken as
 * it stands, and infinitely many are settled by a GLOP linear program. That program keeps every
 * length non-negative and minimizes their sum.
 */
using Eldeza.AutomaticTraceRouting.Implementation.LinearAlgebra;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Google.OrTools.LinearSolver;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System;

namespace Eldeza.AutomaticTraceRouting.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentStraightElementLengthsFinder : IConcurrentStraightElementLengthsFinder
{
    /// <summary>
    /// Returns false when no lengths reach the displacement, and throws when elementDirections is
    /// an uninitialized struct.
    /// </summary>
    public bool TryFind(ConstantList<Vector3> elementDirections, in Vector3 elementsTargetDisplacement,
                        out StraightElementLengths elementLengths)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(elementDirections.IsValid, nameof(elementDirections));

        // With no elements nothing can move, so only a near-zero displacement within the 1e-5
        // tolerance is reachable: (0, 0, 1e-6) succeeds with empty lengths and (0, 0, 1) fails.
        if (elementDirections.IsEmpty)
        {
            if (elementsTargetDisplacement.IsZero(1e-5))
            {
                elementLengths = StraightElementLengths.Empty;
                return true;
            }

            elementLengths = default;
            return false;
        }

        StraightElementLengthsLinearSystem elementLengthsSystem =
            new StraightElementLengthsLinearSystem(elementDirections, in elementsTargetDisplacement);

        NumberOfLinearSystemSolutions numberOfSolutions = elementLengthsSystem.NumberOfSolutions;

        switch (numberOfSolutions)
        {
            case NumberOfLinearSystemSolutions.Zero:
                elementLengths = default;
                return false;

            case NumberOfLinearSystemSolutions.One:
                // The system's own try-method decides success here, and it can still reject its
                // single solution.
                return elementLengthsSystem.TryGetSingleSolution(out elementLengths);

            case NumberOfLinearSystemSolutions.Infinity:
                // Underdetermined case, such as four directions in three dimensions: of all exact
                // solutions, the one with the smallest total length is chosen.
                return TryFindByMinimizingTotalLength(in elementLengthsSystem, out elementLengths);

            default:
                // Reached only for enum values outside the three handled counts.
                throw new ArgumentOutOfRangeException(nameof(numberOfSolutions), numberOfSolutions, null);
        }
    }

    bool IConcurrentStraightElementLengthsFinder.TryFind(ConstantList<Vector3> elementDirections,
                                                         in Vector3 elementsTargetDisplacement,
                                                         out StraightElementLengths elementLengths)
        => TryFind(elementDirections, in elementsTargetDisplacement, out elementLengths);

    /// <summary>
    /// The solver is disposed when the method ends. Variables must be created before the
    /// constraints and the objective, because both look variables up by index. Any status other
    /// than OPTIMAL, including infeasible, gives false.
    /// </summary>
    private static bool TryFindByMinimizingTotalLength(in StraightElementLengthsLinearSystem elementLengthsSystem,
                                                       out StraightElementLengths straightElementLengths)
    {
        using (Solver solver = Solver.CreateSolver(SolverId))
        {
            SetElementLengthsGeometricConstraints(solver, in elementLengthsSystem);
            SetObjectiveToMinimizeVariablesSum(solver);

            if (solver.Solve() == Solver.ResultStatus.OPTIMAL)
            {
                // An optimal result from the solver is expected to form valid lengths, so a
                // rejection here is thrown as a broken invariant rather than returned as false.
                Guard.ThrowIf.Invariant.Failed(StraightElementLengths.TryCreate(GetSolutionValues(solver),
                                                                                out straightElementLengths),
                                               "Found straight element lengths are invalid");
                return true;
            }

            straightElementLengths = default;
            return false;
        }
    }

    private static void SetElementLengthsGeometricConstraints(Solver solver,
                                                              in StraightElementLengthsLinearSystem elementLengthsSystem)
    {
        // Creates one continuous variable per element, so variable i belongs to element i. The
        // returned array is discarded and later code reaches the variables through
        // solver.Variable(index).
        solver.MakeNumVarArray(elementLengthsSystem.ElementsCount, MinElementLength, MaxElementLength);
        SetConstraintToReachTargetPoint(solver, in elementLengthsSystem);
    }

    private static void SetConstraintToReachTargetPoint(Solver solver,
                                                        in StraightElementLengthsLinearSystem elementLengthsSystem)
    {
        Vector3 targetDisplacement = elementLengthsSystem.TargetDisplacement;
        Matrix3xN elementDirections = elementLengthsSystem.ElementDirectionsByColumns;
        int elementsCount = elementLengthsSystem.ElementsCount;

        // Adds one equality row per axis, whose lower and upper bounds are both the target
        // component: sum over elements of direction component times length equals that component.
        for (int index = 0; index < NumberOfDimensions; index++)
        {
            double value = GetComponent(in targetDisplacement, index);
            Constraint constraint = solver.MakeConstraint(value, value);

            for (int componentIndex = 0; componentIndex < elementsCount; componentIndex++)
            {
                Variable variable = solver.Variable(componentIndex);
                // The matrix is indexed as [axis row, element column], matching the variable
                // order.
                double coefficient = elementDirections[index, componentIndex];
                constraint.SetCoefficient(variable, coefficient);
            }
        }
    }

    /// <summary>
    /// Gives every length a weight of 1, so the objective is the total length. For directions +X
    /// and -X with target (2, 0, 0), the constraint is a − b = 2, and minimizing a + b gives a = 2,
    /// b = 0.
    /// </summary>
    private static void SetObjectiveToMinimizeVariablesSum(Solver solver)
    {
        Objective objective = solver.Objective();
        int numberOfVariables = solver.NumVariables();

        for (int variableIndex = 0; variableIndex < numberOfVariables; variableIndex++)
        {
            Variable variable = solver.Variable(variableIndex);
            objective.SetCoefficient(variable, 1);
        }

        objective.SetMinimization();
    }

    private static double[] GetSolutionValues(Solver solver)
    {
        // Takes the count from the solver, which matches ElementsCount only because exactly that
        // many variables were created first.
        int elementsCount = solver.NumVariables();
        double[] result = new double[elementsCount];

        for (int i = 0; i < elementsCount; i++)
        {
            result[i] = solver.Variable(i).SolutionValue();
        }

        return result;
    }

    /// <summary>
    /// Maps 0, 1 and 2 to X, Y and Z, and throws for any other index. The loop bound
    /// NumberOfDimensions keeps calls within range.
    /// </summary>
    private static double GetComponent(in Vector3 vector, int index)
        => index switch
           {
               0 => vector.X,
               1 => vector.Y,
               2 => vector.Z,
               _ => throw new ArgumentOutOfRangeException(nameof(index), index, null),
           };

    private const string SolverId = "GLOP";
    /// <summary>
    /// The zero lower bound forbids negative lengths, and there is no upper bound.
    /// </summary>
    private const double MinElementLength = 0, MaxElementLength = double.PositiveInfinity;
    private const int NumberOfDimensions = 3;
}
