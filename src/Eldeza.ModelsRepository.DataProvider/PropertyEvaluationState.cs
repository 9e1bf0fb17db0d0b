/*
 * Lists property evaluation states, from constant and function values to error and
 * missing-dependency states.
 */
namespace Eldeza.ModelsRepository.DataProvider;

public enum PropertyEvaluationState
{
    Constant,

    Function,

    ConstantInherit,

    FunctionInherit,

    TransientlyCalculated,

    CyclicDependency,

    CalculationError,

    DependenciesMissing,

    IndirectDependenciesMissing
}
