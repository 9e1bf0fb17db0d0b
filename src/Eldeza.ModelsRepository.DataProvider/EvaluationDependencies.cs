/*
 * Pairs an expression string with the DependencyIdsList it depends on. Construction rejects a null
 * expression and a default, invalid dependency list, so both properties are always set.
 */
namespace Eldeza.ModelsRepository.DataProvider
{
    public sealed class EvaluationDependencies
    {
        public EvaluationDependencies(string expression, DependencyIdsList actualDependencies)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(actualDependencies.IsValid, nameof(actualDependencies));
            Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));

            Expression = expression;
            ActualDependencies = actualDependencies;
        }

        public string Expression { get; }
        public DependencyIdsList ActualDependencies { get; }
    }
}
