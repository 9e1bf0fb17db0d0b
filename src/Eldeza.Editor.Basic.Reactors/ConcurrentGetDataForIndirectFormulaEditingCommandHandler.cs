/*
 * Collects what an editor needs to edit an indirect formula on one property of a family. TryHandle
 * opens a read connection and checks that the family exists and that its product contains template
 * predefined families. It then derives the instance the family is bound to and the current
 * formula's dependencies, and finally gathers all facades plus the facades guaranteed for the
 * bound instance or the top product. Each failed check yields a Fail output with a message, yet
 * TryHandle still returns true, so failures travel inside the output. All private helpers read
 * through the same open connection.
 */
using System.Diagnostics.CodeAnalysis;

using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.Functional;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Utils;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Editor.Basic.Reactors
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentGetDataForIndirectFormulaEditingCommandHandler
        : IConcurrentRepositoryCommandHandler<
            IFallibleCommandOutput<
                DataForIndirectFormulaEditingWithSingleDependencyInstance>,
            GetDataForIndirectFormulaEditingCommand>
    {
        private readonly IConcurrentRepository _repository;
        private readonly IConcurrentActualFamilyFacadesDataProvider _facadesDataProvider;
        private readonly IConcurrentFormulaValueConverter _formulaValueConverter;
        private readonly IConcurrentFamiliesForMatchingProvider _familiesForMatchingProvider;

        public ConcurrentGetDataForIndirectFormulaEditingCommandHandler(
            IConcurrentRepository repository,
            IConcurrentActualFamilyFacadesDataProvider facadesDataProvider,
            IConcurrentFormulaValueConverter formulaValueConverter,
            IConcurrentFamiliesForMatchingProvider familiesForMatchingProvider)
        {
            Guard.ThrowIf.Argument.IsNull(familiesForMatchingProvider);
            Guard.ThrowIf.Argument.IsNull(formulaValueConverter);
            Guard.ThrowIf.Argument.IsNull(facadesDataProvider);
            Guard.ThrowIf.Argument.IsNull(repository);

            _repository = repository;
            _facadesDataProvider = facadesDataProvider;
            _formulaValueConverter = formulaValueConverter;
            _familiesForMatchingProvider = familiesForMatchingProvider;
        }

        public bool TryHandle(
            GetDataForIndirectFormulaEditingCommand input,
            [MaybeNullWhen(false)] out IFallibleCommandOutput<DataForIndirectFormulaEditingWithSingleDependencyInstance> output)
        {
            // A null command is rejected before any connection is opened.
            Guard.ThrowIf.Argument.IsNull(input);

            // Every later step, including each helper, reads through this one connection, which is
            // disposed when TryHandle returns on any path.
            using (IRepositoryReadConnection connection = _repository.ReadConnection()) {
                FamilyId editedFamilyId = input.EditedInstanceFieldId.FamilyId;
                if (!connection.TryGetFamily(editedFamilyId, out IReadOnlyFamily? family)) {
                    output = FallibleCommandOutput.Fail<DataForIndirectFormulaEditingWithSingleDependencyInstance>(Strings.CannotAccessFamily);

                    // Returning true means the command was handled; the caller reads the failure
                    // from output.
                    return true;
                }

                // Для индиректных формул можно указывать формулу только для свойств семейств шаблонных обьектов
                if (!connection.TryGetProduct(editedFamilyId.DataObjectId.ModelId, out IReadOnlyProduct? product)
                    || !product.ContainsPredefinedFamilies<ITemplateProduct>()) {
                    output = FallibleCommandOutput.Fail<DataForIndirectFormulaEditingWithSingleDependencyInstance>(Strings.IndirectFormulaCanBeSetOnlyForTemplateFamilies);

                    return true;
                }

                // family is non-null here because TryGetFamily succeeded above; on failure,
                // errorMessage carries the reason into the Fail output.
                if (!TryGetBoundInstanceIdAndInitialFormulaDependencies(connection, family!, input.EditedInstanceFieldId.DataFieldId,
                    out Optional<ProductInstanceId> boundInstanceId, out IndirectFormulaEvaluationDependencies initialDependencies, out string errorMessage)
                ) {
                    output = FallibleCommandOutput.Fail<DataForIndirectFormulaEditingWithSingleDependencyInstance>(errorMessage);

                    return true;
                }

                // Facades are gathered only after every check has passed, so a failing command
                // skips this read.
                ConstantDictionary<FamilyFacadeId, IFamilyFacadeData> allFacadeDatas = _facadesDataProvider.GatherFacades(connection);
                ConstantSet<FamilyFacadeId> guaranteedFamilyFacadeIds = GetGuaranteedFamilyFacadeIds(connection, boundInstanceId, editedFamilyId);

                output = FallibleCommandOutput.Success(
                    new DataForIndirectFormulaEditingWithSingleDependencyInstance(initialDependencies, boundInstanceId,
                        guaranteedFamilyFacadeIds, allFacadeDatas));

                return true;
            }
        }

        /// <summary>
        /// With a bound instance, asks the matching provider for facades of that instance; without
        /// one, it falls back to the product of the edited family's top instance. A bound instance
        /// or top product that can't be found yields an empty set rather than a failure, so the
        /// command still succeeds.
        /// </summary>
        private ConstantSet<FamilyFacadeId> GetGuaranteedFamilyFacadeIds(
            IRepositoryReadAccess readAccess, Optional<ProductInstanceId> boundInstanceId, FamilyId editedFamilyId)
        {
            if (boundInstanceId.HasValue) {
                if (!readAccess.TryGetProductInstance(boundInstanceId.Value, out IReadOnlyProductInstance? boundInstance)) {
                    return ConstantSet<FamilyFacadeId>.Empty;
                }

                return _familiesForMatchingProvider.Provide(readAccess, boundInstance).ToConstantSet();
            }

            ModelId topProductId = editedFamilyId.ProductOfTopInstance();
            if (!readAccess.TryGetProduct(topProductId, out IReadOnlyProduct? topProduct)) {
                return ConstantSet<FamilyFacadeId>.Empty;
            }

            return _familiesForMatchingProvider.Provide(topProduct).ToConstantSet();
        }

        /// <summary>
        /// Succeeds only for predefined families that TryGetBoundInstanceId recognises, and success
        /// can still leave boundInstanceId as None, as for a leader without a valid bound id. All
        /// out values are first set to empty defaults so every path assigns them;
        /// initialDependencies may still come back empty when the formula can't be reused.
        /// </summary>
        private bool TryGetBoundInstanceIdAndInitialFormulaDependencies(
            IRepositoryReadAccess readAccess, IReadOnlyFamily family, DataValueFieldId editedFieldId,
            out Optional<ProductInstanceId> boundInstanceId, out IndirectFormulaEvaluationDependencies initialDependencies, out string errorMessage)
        {
            boundInstanceId = Optional<ProductInstanceId>.None;
            initialDependencies = IndirectFormulaEvaluationDependencies.Empty;
            errorMessage = string.Empty;

            // Формулы можно указывать только для свойств семейств шаблонных обьектов (у них можно получить привязанный продукт)
            if (family is not IReadOnlyPredefinedFamily predefinedFamily || !TryGetBoundInstanceId(predefinedFamily, out boundInstanceId)) {
                errorMessage = Strings.IndirectFormulaCanBeSetOnlyForTemplateFamilies;
                return false;
            }

            IReadOnlyPropertyInstance editedProperty = family.GetProperty(editedFieldId);
            initialDependencies = ExtractEvaluationDependencies(readAccess, boundInstanceId, editedProperty);

            return true;
        }

        private IndirectFormulaEvaluationDependencies ExtractEvaluationDependencies(
            IRepositoryReadAccess readAccess, Optional<ProductInstanceId> boundInstanceId, IReadOnlyPropertyInstance property)
        {
            // Evaluating the property yields its dependencies; a null value means there is no
            // formula to carry over, so editing starts from empty dependencies.
            EvaluationDependencies? evaluationDependencies = property.Evaluate().EvaluationDependencies;
            if (evaluationDependencies is null) {
                return IndirectFormulaEvaluationDependencies.Empty;
            }

            ConstantList<IndirectInstanceFieldId> indirectDependencies = GetIndirectDependencies(readAccess, evaluationDependencies);

            // If any dependency belongs to an instance other than the bound one, the whole formula
            // is dropped. For example, a formula reading one field of the bound instance and one
            // field of another instance yields Empty, not a list with just the first dependency.
            bool hasDependenciesNotFromBoundInstance = indirectDependencies.Any(
                dependency => !boundInstanceId.Equals(dependency.ProductInstanceId));
            if (hasDependenciesNotFromBoundInstance) {
                return IndirectFormulaEvaluationDependencies.Empty;
            }

            return new IndirectFormulaEvaluationDependencies(evaluationDependencies.Expression, indirectDependencies);
        }

        /// <summary>
        /// Stored indirect dependencies are returned as they are. Otherwise the direct dependency
        /// list is read and converted to indirect ids by the formula value converter, through the
        /// same connection.
        /// </summary>
        private ConstantList<IndirectInstanceFieldId> GetIndirectDependencies(
            IRepositoryReadAccess readAccess, EvaluationDependencies evaluationDependencies)
        {
            DependencyIdsList actualDependenciesList = evaluationDependencies.ActualDependencies;

            // Если IndirectDependencies не указаны, то нужно сконвертировать DirectDependencies
            if (actualDependenciesList.TryGetIndirectDependencies(out ConstantList<IndirectInstanceFieldId> indirectDependencies)) {
                return indirectDependencies;
            }

            ConstantList<InstanceFieldId> directDependencies = actualDependenciesList.GetDirectDependenciesOrThrow(allowConvertedFromIndirect: false);

            return _formulaValueConverter.ConvertToIndirect(readAccess, directDependencies);
        }

        /// <summary>
        /// Leaders and graphic symbols are the two recognised kinds. A leader always succeeds,
        /// giving None when its bound instance id isn't valid, and a graphic symbol succeeds with
        /// its HiddenObjectId. Any other predefined family returns false, which the caller turns
        /// into the template-only error.
        /// </summary>
        private static bool TryGetBoundInstanceId(IReadOnlyPredefinedFamily predefinedFamily, out Optional<ProductInstanceId> boundInstanceId)
        {
            if (predefinedFamily.TryCast(out ILeaderBase? leaderFamily)) {
                boundInstanceId = !leaderFamily.IdOfBoundProductInstance.IsValid
                    ? Optional<ProductInstanceId>.None
                    : leaderFamily.IdOfBoundProductInstance;

                return true;
            }
            if (predefinedFamily.TryCast(out IGraphicSymbol? graphicSymbolFamily)) {
                boundInstanceId = graphicSymbolFamily.HiddenObjectId;

                return true;
            }

            boundInstanceId = Optional<ProductInstanceId>.None;

            return false;
        }
    }
}
