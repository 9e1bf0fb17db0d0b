/*
 * Finds merge conflicts where one branch removes a property while the opposite branch still uses
 * it. Usage is gathered from two sources into one builder per property id. The first source is the
 * shared helper's operation dependencies. The second is opposite-branch operations that modify the
 * property's data field in a family that the backward reference provider returns for the custom
 * family owning the removed property. Each property whose builder succeeds yields one conflict,
 * and as with instances the work is deferred until enumeration.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.Property;
using Eldeza.Collaboration.Merge.Detectors.RemovedUsedInstance.ProductInstance;
using Eldeza.Collaboration.Merge.Detectors.Utilities;
using Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;
using static Prisarix.Common.Guard.ThrowIf.Argument;

namespace Eldeza.Collaboration.Merge.Detectors.RemovedUsedInstance.Property
{
    /// <summary>
    /// Wykrywacz konfliktów przy usuwaniu w konkurujących transakcjach użytej właściwości przez pole instancji/produktu
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
    internal sealed class ConcurrentRemovedUsedPropertyDetector :
      IConcurrentMergedTransactionsConflictDetector<RemovedUsedPropertyConflict>
    {
        private readonly IConcurrentMergeConflictIdGenerator _conflictIdGenerator;

        private readonly IConcurrentOperationDependenciesProvider _operationDependenciesProvider;

        /// <summary>
        /// Used only while collecting removed-property data, to widen each removed property to
        /// every family that refers back to its owning custom family.
        /// </summary>
        private readonly IConcurrentFamilyBackwardReferenceProvider _backwardReferenceProvider;

        /// <summary>
        /// Inicjalizuje nowe wystąpienie klasy
        /// </summary>
        /// <param name="conflictIdGenerator">Generator identyfikatorów konfliktów</param>
        /// <param name="operationDependenciesProvider">Dostawca zależności pomiędzy operacjami</param>
        /// <param name="backwardReferenceProvider">Dostawca odwrotnych odniesień</param>
        public ConcurrentRemovedUsedPropertyDetector(IConcurrentMergeConflictIdGenerator conflictIdGenerator,
          IConcurrentOperationDependenciesProvider operationDependenciesProvider,
          IConcurrentFamilyBackwardReferenceProvider backwardReferenceProvider)
        {
            IsNull(conflictIdGenerator, nameof(conflictIdGenerator));
            IsNull(operationDependenciesProvider, nameof(operationDependenciesProvider));
            IsNull(backwardReferenceProvider, nameof(backwardReferenceProvider));

            _conflictIdGenerator = conflictIdGenerator;
            _operationDependenciesProvider = operationDependenciesProvider;
            _backwardReferenceProvider = backwardReferenceProvider;
        }

        /// <inheritdoc />
        public MergeConflictsCategory Order => MergeConflictsCategory.RemovedUsedProperty;

        /// <inheritdoc />
        /// <exception cref="ArgumentNullException">
        /// <paramref name="readAccess"/> is <see langword="null"/>
        /// </exception>
        public IEnumerable<IMergeConflict> Detect(MergeSessionConfiguration sessionConfiguration,
          IMergeRepositoryReadAccess readAccess)
        {
            // Only readAccess is guarded; the repository access taken from it is reused for all
            // property and family description lookups below.
            IsNull(readAccess, nameof(readAccess));

            var mergedOperations = sessionConfiguration.MergedOperations;
            var repositoryAccess = readAccess.RepositoryAccess;

            (var removedPropertiesInLocal, var removedPropertiesInOther) =
              ConcurrentRemovedInstancesHelper.FindRemovedProperties(mergedOperations, repositoryAccess);

            // Prunes both removal dictionaries in place before either is read by CreateConflicts.
            CollectionsHelper.RemoveDuplicatingKeysAndOperationsCommonForBothBranches(removedPropertiesInLocal,
              removedPropertiesInOther,
              mergedOperations);

            // Local removals are checked against other-branch operations and flagged true; the
            // call below mirrors it with false.
            var localConflicts =
              CreateConflicts(removedPropertiesInLocal, mergedOperations.OtherOperations, true, mergedOperations,
                repositoryAccess);
            var otherConflicts =
              CreateConflicts(removedPropertiesInOther, mergedOperations.LocalOperations, false, mergedOperations,
                repositoryAccess);

            // Lazy concatenation; local-removal conflicts come first.
            return localConflicts.Concat(otherConflicts);
        }

        private IEnumerable<IMergeConflict> CreateConflicts(
          IReadOnlyDictionary<RepositoryObjectId, OperationWithId<RemoveReferenceIdFromCollectionOperation>>
            removedProperties, ConstantList<OperationWithId<Operation>> oppositeBranchOperations,
          bool propertiesRemovedInLocal, MergedOperations mergedOperations, IRepositoryReadAccess readAccess)
        {
            // This dictionary of builders is extended by the next call before any builder is
            // built.
            var conflictingOperationsByProperty = ConcurrentRemovedInstancesHelper
              .FindConflictingOperationsOnRemovedInstances(removedProperties, oppositeBranchOperations, mergedOperations, _operationDependenciesProvider);

            // Adds field-level usages into the same builders, creating a builder for a property
            // that had no dependency-based match.
            FindConflictingOperationsOnRemovedFieldIds(removedProperties, oppositeBranchOperations, mergedOperations,
              readAccess, conflictingOperationsByProperty);

            foreach (var (removedPropertyId, conflictingOperationsBuilder) in conflictingOperationsByProperty)
            {
                if (conflictingOperationsBuilder.TryBuild(out var conflictingOperations))
                {
                    // Every key here exists in removedProperties: keys added by the field scan
                    // come from referencedObjectsByFieldId, whose values are removedProperties
                    // keys.
                    var removePropertyOperation = removedProperties[removedPropertyId].Operation;

                    var conflict =
                      new RemovedUsedPropertyConflict(_conflictIdGenerator.Generate(), removePropertyOperation,
                        conflictingOperations, propertiesRemovedInLocal);
                    yield return conflict;
                }
            }
        }

        /// <summary>
        /// Scans every opposite-branch operation once and records it under each removed property
        /// whose field it modifies in an affected family.
        /// </summary>
        private void FindConflictingOperationsOnRemovedFieldIds(
 IReadOnlyDictionary<RepositoryObjectId, OperationWithId<RemoveReferenceIdFromCollectionOperation>> removedProperties,
 ConstantList<OperationWithId<Operation>> oppositeBranchOperations,
 MergedOperations mergedOperations, IRepositoryReadAccess readAccess,
 Dictionary<RepositoryObjectId, OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon>
   conflictingOperationsByProperty)
        {
            // Deconstruction is positional: CustomFamilyToRemovedFields becomes
            // simpleTypeFieldsToRemove, and PropertyFieldIdToObjectId becomes
            // referencedObjectsByFieldId.
            var (simpleTypeFieldsToRemove, referencedObjectsByFieldId) =
              GetRemovedPropertiesData(removedProperties, readAccess);

            foreach (var operation in oppositeBranchOperations)
            {
                var modifiedFields = _operationDependenciesProvider.ProvideModifiedFields(operation.Operation);

                foreach (var modifiedField in modifiedFields)
                {
                    // Example: property P with field F is removed from custom family C, and C has
                    // backward-referencing families A and B, giving {A:{F}, B:{F}}. An operation
                    // writing F on A matches here, but one writing F on an unrelated family does
                    // not.
                    if (simpleTypeFieldsToRemove.TryGetValue(modifiedField.FamilyId.DataObjectId,
                          out var fieldIdsWhichShouldBeRemoved) &&
                        fieldIdsWhichShouldBeRemoved.Contains(modifiedField.DataFieldId))
                    {
                        // Cannot miss, because each field id placed in a family's set was added to
                        // referencedObjectsByFieldId in the same loop iteration.
                        var propertyRemoved = referencedObjectsByFieldId[modifiedField.DataFieldId];

                        // The builder is created on first match; an operation modifying several
                        // matching fields is added once for each match.
                        conflictingOperationsByProperty.GetOrAdd(propertyRemoved,
                          () => new OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon(mergedOperations))
                          .Add(operation);
                    }
                }
            }
        }

        private RemovedPropertiesData GetRemovedPropertiesData(
          IReadOnlyDictionary<RepositoryObjectId, OperationWithId<RemoveReferenceIdFromCollectionOperation>>
            removedProperties, IRepositoryReadAccess readAccess)
        {
            // Sized for one entry per removed property.
            var referencedObjectsByFieldId = new Dictionary<DataValueFieldId, RepositoryObjectId>(removedProperties.Count);
            var simpleTypeFieldsToRemove = new Dictionary<RepositoryObjectId, HashSet<DataValueFieldId>>();

            foreach (var (removedPropertyId, removedPropertyOperation) in removedProperties)
            {
                // The removed object id is wrapped as an InstanceId to read its description; the
                // description's PropertyId is the data field id the property stands for.
                var propertyDescription = readAccess.GetRepositoryPropertyDescription(new InstanceId(removedPropertyId));
                var simpleTypeFieldIdReferencedByProperty = propertyDescription.PropertyId;
                // Dictionary.Add throws if two removed properties report the same field id.
                referencedObjectsByFieldId.Add(simpleTypeFieldIdReferencedByProperty, removedPropertyId);

                // The owning custom family is resolved from the model id of the collection the
                // property was removed from.
                var customFamilyDescription = readAccess.GetCustomFamilyDescription(removedPropertyOperation.Operation.CollectionOwnerId.ModelId);

                // Each backward-referencing family is keyed by its DataObjectId, which is the key
                // compared against modifiedField.FamilyId.DataObjectId during the scan.
                foreach (var backwardReferenceFamilyId in _backwardReferenceProvider.GetBackwardReferences(customFamilyDescription).Select(f => f.Id.DataObjectId))
                {
                    simpleTypeFieldsToRemove.GetOrAdd(backwardReferenceFamilyId,
                        () => new HashSet<DataValueFieldId>())
                      .Add(simpleTypeFieldIdReferencedByProperty);
                }
            }

            return new RemovedPropertiesData(simpleTypeFieldsToRemove, referencedObjectsByFieldId);
        }

        /// <summary>
        /// Bundles the two lookups so the scan can test family and field first, then map the field
        /// back to the removed property.
        /// </summary>
        private readonly record struct RemovedPropertiesData(
          Dictionary<RepositoryObjectId, HashSet<DataValueFieldId>> CustomFamilyToRemovedFields,
          Dictionary<DataValueFieldId, RepositoryObjectId> PropertyFieldIdToObjectId);
    }
}
