/*
 * Holds the result for one moved object: its id, the ids it depends on, and a
 * MovedObjectAdditionalParameters value. These are set once in a constructor and never reassigned.
 */
using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ServerUtils.Moving.DependencyProviders
{
    public sealed class MovedObjectWithDependencies
    {
        public ProductInstanceOrFamilyId Id { get; }
        public ConstantList<ProductInstanceOrFamilyId> Dependencies { get; }
        public MovedObjectAdditionalParameters AdditionalParameters { get; }

        /// <summary>
        /// Full form, used when dependencies are supplied; the parameters, the dependency list and
        /// the id are all checked before any property is set.
        /// </summary>
        public MovedObjectWithDependencies(ProductInstanceOrFamilyId id, ConstantList<ProductInstanceOrFamilyId> dependencies, MovedObjectAdditionalParameters additionalParameters)
        {
            Guard.ThrowIf.Argument.IsNull(additionalParameters, nameof(additionalParameters));
            Guard.ThrowIf.Argument.IsStructNotInitialized(dependencies.IsValid, nameof(dependencies));
            Guard.ThrowIf.Argument.IsStructNotInitialized(id.IsValid, nameof(id));

            Id = id;
            Dependencies = dependencies;
            AdditionalParameters = additionalParameters;
        }

        /// <summary>
        /// Short form for an object without dependencies; it gets the empty list and
        /// MovedObjectAdditionalParameters.Empty. MovedObjectDependencyProvider uses this form for
        /// ids that need no family lookup.
        /// </summary>
        public MovedObjectWithDependencies(ProductInstanceOrFamilyId id)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(id.IsValid, nameof(id));

            Id = id;
            Dependencies = ConstantList<ProductInstanceOrFamilyId>.Empty;
            AdditionalParameters = MovedObjectAdditionalParameters.Empty;
        }
    }
}
