/*
 * Counts the solutions of a linear system: none, exactly one or infinitely many.
 */
using JetBrains.Annotations;

namespace Eldeza.AutomaticTraceRouting.Implementation.LinearAlgebra
{
  internal enum NumberOfLinearSystemSolutions
  {
    Zero,
    One,
    Infinity
  }
}
