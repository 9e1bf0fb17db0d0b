/*
 * Checks objects from another repository for conflicts before they are imported into the project
 * repository. TryHandle asks the import helper to widen the requested ids with companion products
 * read from the source repository, falling back to the requested ids if that read fails. With a
 * read connection on the project repository open, it asks the helper to compare the selected root
 * objects against it. The handler returns false with null output when that check returns false.
 * Otherwise it returns true with a failure message that names the product names the helper
 * reported, or else the conflict tree.
 */
namespace Eldeza.Editor.Basic.Reactors
{
    namespace ProjectImport
    {
        [Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(global::Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
        internal sealed class ConcurrentCheckForImportConflictsCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.Cloning.Data.ImportedObjectRelationsTreeNodeWithConflicts>>, global::Eldeza.Editor.Basic.Events.ProjectImport.CheckForImportConflictsCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
        {
            /// <summary>
            /// Caps how many names DescribeProductNames lists; the rest are only counted.
            /// </summary>
            private const int MaxShownProductNames = 10;
            private const string NamesSeparator = ", ";

            public ConcurrentCheckForImportConflictsCommandHandler(global::Eldeza.ServerUtils.ImportToProject.IConcurrentImportToProjectRepositoryHelper importHelper, global::Eldeza.ModelsRepository.IConcurrentRepository repository, global::Eldeza.ServerUtils.ImportToProject.IConcurrentImportCompanionProductsAggregator companionProductsAggregator)
            {
                global::Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
                global::Guard.ThrowIf.Argument.IsNull(importHelper, nameof(importHelper));
                global::Guard.ThrowIf.Argument.IsNull(companionProductsAggregator, nameof(companionProductsAggregator));

                _importHelper = importHelper;
                _repository = repository;
                _companionProductsAggregator = companionProductsAggregator;
            }
            private readonly global::Eldeza.ServerUtils.ImportToProject.IConcurrentImportToProjectRepositoryHelper _importHelper;
            private readonly global::Eldeza.ModelsRepository.IConcurrentRepository _repository;
            private readonly global::Eldeza.ServerUtils.ImportToProject.IConcurrentImportCompanionProductsAggregator _companionProductsAggregator;

            public bool TryHandle(global::Eldeza.Editor.Basic.Events.ProjectImport.CheckForImportConflictsCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.Cloning.Data.ImportedObjectRelationsTreeNodeWithConflicts>> output)

            {
                // The input is used inside both selector lambdas, so it is checked once up front.
                global::Guard.ThrowIf.Argument.IsNull(input, nameof(input));
                global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.ModelsRepository.DataProvider.InstanceId> extendedSourceObjectsIds;
                // The selector runs on the source connection the helper supplies and returns the
                // requested ids extended through the companion products aggregator.
                if (!_importHelper.TryGetObjectsFromRepository(input.RepositoryDescriptor, sourceConnection => RepositoryObjectsSelector.ExtendWithCompanionProducts(sourceConnection, input.SourceObjectsIds, _companionProductsAggregator), out extendedSourceObjectsIds))
                {
                    // A failed read does not stop the handler; it goes on with the ids as
                    // requested, so the check then covers only those objects.
                    extendedSourceObjectsIds = input.SourceObjectsIds;
                }
                // The using block disposes the destination connection on every return path,
                // including an exception thrown by the helper.
                using (var destinationConnection = _repository.ReadConnection())
                {
                    // The helper gets a root-object selector over the extended ids and the
                    // IsOldBuildingOrLevel predicate, and reports conflicts and product names as
                    // two out values; false from it ends the call with false and null output.
                    if (!_importHelper.TryCheckForImportConflicts<global::Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryRootObject>(input.RepositoryDescriptor, sourceRepositoryConnection => RepositoryObjectsSelector.Select<global::Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryRootObject>(sourceRepositoryConnection, extendedSourceObjectsIds), destinationConnection, global::Eldeza.Constructions.OldLevelsConversion.OldOrNewConstructionKinds.IsOldBuildingOrLevel, out var importedObjectsConflicts, out var foundProductNames))
                    {
                        output = null;
                        return false;
                    }
                    // Any reported product name makes the result a failure carrying a message, and
                    // the conflict tree is dropped; true is still returned because the command was
                    // handled.
                    if (foundProductNames.Count > 0)
                    {
                        var productNamesDescription = DescribeProductNames(foundProductNames);
                        output = global::Eldeza.RepositoryCommands.Base.FallibleCommandOutput.Fail<global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.Cloning.Data.ImportedObjectRelationsTreeNodeWithConflicts>>(Eldeza.Editor.Basic.Reactors.Resources.Strings.ImportedProductsContainOldLevels(productNamesDescription));
                        return true;
                    }
                    output = global::Eldeza.RepositoryCommands.Base.FallibleCommandOutput.Success(importedObjectsConflicts);
                    return true;
                }
            }

            private static string DescribeProductNames(global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<string> productNames)
            {
                // The capacity equals the number of names that will be shown: the total, but at
                // most ten.
                var builder = new global::System.Collections.Generic.List<string>(global::System.Math.Min(productNames.Count, MaxShownProductNames));
                foreach (var name in productNames)
                {
                    // The loop stops once ten names are added; with 13 names it adds ten quoted
                    // names and exits.
                    if (builder.Count == MaxShownProductNames)
                        break;
                    builder.Add(Eldeza.Editor.Basic.Reactors.Resources.Strings.QuotedName(name));
                }
                var namesPart = string.Join(NamesSeparator, builder);
                // For example, 13 names give hiddenNamesCount 3 and NamesAndMore(3, ten joined
                // names); 4 names give 0, so the joined list alone is returned.
                var hiddenNamesCount = productNames.Count - builder.Count;
                return hiddenNamesCount == 0 ? namesPart : Eldeza.Editor.Basic.Reactors.Resources.Strings.NamesAndMore(hiddenNamesCount, namesPart);
            }
        }
    }
}
