/*
 * Looks up a product instance's description by asking a dependency evaluator for one held
 * dependency's data, keyed by the instance id, and turns the optional result into a try-get
 * pattern. The struct only keeps the evaluator and dependency it was built with.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Pipeline.BimBlocks
{
    internal readonly struct ProductInstanceDescriptionProvider<TDescription>
        where TDescription : IProductInstanceDescription
    {
        private readonly IDependenciesEvaluator _evaluator;
        private readonly IDependency<IConcurrentProductInstanceDescriptionProvider<TDescription>> _dependency;

        public ProductInstanceDescriptionProvider(IDependenciesEvaluator evaluator, IDependency<IConcurrentProductInstanceDescriptionProvider<TDescription>> dependency)
        {
            // Both arguments are checked before any field is set, so a value built through this
            // constructor never holds a null evaluator or dependency.
            Guard.ThrowIf.Argument.IsNull(dependency, nameof(dependency));
            Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

            _evaluator = evaluator;
            _dependency = dependency;
        }

        /// <summary>
        /// When no description is found, description is left as the default of TDescription.
        /// </summary>
        public bool TryGetDescription(ProductInstanceId id, [MaybeNullWhen(false)] out TDescription description)
        {
            // Nothing is cached between calls, so each lookup goes back to the evaluator with the
            // same dependency and the given id.
            if (_evaluator.GetData(_dependency, id).TryGetValue(out TDescription foundDescription))
            {
                description = foundDescription;
                return true;
            }

            description = default;
            return false;
        }
    }
}
