/*
 * Saves an edited table-view profile into the repository product that stores it, inside one
 * repository transaction, and reports how model ids map to the ids of the families actually
 * written. TryHandle looks up the product and its name and profile families, then writes columns
 * first, then groups with their reflections and filters. It keeps that order because reflections
 * resolve column ids through the column map, and the content-control group is looked up in the
 * group map. Each part is matched to a family through GetOrAddFamily by the model's id. Groups and
 * nested referenced-object filters are walked breadth-first with queues, so each child receives
 * its parent's repository id. The returned map keeps only ids that differ after the save.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils;
using Eldeza.TableView;
using Prisarix.Extensions;

namespace Eldeza.Editor.Basic.Reactors.Product
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed partial class ConcurrentUpdateTableViewProfileCommandHandler
        : IConcurrentRepositoryCommandHandler<TableViewTranslationMap, UpdateTableViewProfileCommand>
    {
        /// <summary>
        /// Every read and write the handler makes runs in this repository's transactions; it is the
        /// handler's only state between calls.
        /// </summary>
        private readonly IConcurrentRepository _repository;

        /// <summary>
        /// A null repository is rejected here, so TryHandle can use the field without checking it.
        /// </summary>
        public ConcurrentUpdateTableViewProfileCommandHandler(IConcurrentRepository repository)
        {
            Guard.ThrowIf.Argument.IsNull(repository);

            _repository = repository;
        }

        /// <summary>
        /// The output is assigned whether or not the save succeeded, so callers must check the
        /// return value before relying on the map.
        /// </summary>
        public bool TryHandle(UpdateTableViewProfileCommand input, out TableViewTranslationMap output)
        {
            Guard.ThrowIf.Argument.IsNull(input);

            // Filled inside the transaction; if the product or its families are missing, the
            // transaction returns early, the map stays empty and the method reports failure.
            var translatingMap = new Dictionary<InstanceId,InstanceId>();
            // Set last in the body, so a body that returned early is not taken for a saved profile.
            var updated = false;
            // The lambda writes to the captured translatingMap and updated, so after the call they
            // show how far the body got.
            var executed = _repository.TryExecuteTransaction(access =>
            {
                // If there is no product under ProfileComponentId, the body ends before any write.
                if (!access.TryGetProduct(input.ProfileComponentId, out var profileProduct))
                    return;

                ProductPredefinedFamily<IProductName> productNameFields = default;
                ProductPredefinedFamily<ITableViewProfile> currentProfile = default;
                // Both families must exist, and nothing is written before this check passes.
                if (!profileProduct.TryGetPredefinedFamily(out productNameFields) ||
                    !profileProduct.TryGetPredefinedFamily(out currentProfile))
                    return;

                var modelProfile = input.Profile;

                productNameFields.UpdatePropertyIfNeed(x => x.Name, modelProfile.Name);

                // Columns are written before groups because the reflections inside groups
                // translate their ColumnId through this map.
                var clmns= UpdateColumns(modelProfile.Columns, profileProduct);
                // The content-control standard group is passed in so that it is saved with the
                // root groups and its id enters the group map, which the next line needs.
                var grps = UpdateGroups(modelProfile.RootGroups, modelProfile.ContentControl.StandardGroup, clmns, profileProduct);
                // This must follow UpdateGroups because it reads the content-control group's
                // repository id from grps.
                var controlGroupId = GetContentControlGroupOrEmpty(modelProfile.ContentControl, grps);
                translatingMap.AddRange(clmns);
                translatingMap.AddRange(grps);
                // Profile-level settings come last, and ContentControlGroup receives the
                // translated id rather than the model's id.
                currentProfile.UpdatePropertyIfNeed(p => p.GlobalCounterInitialValue, modelProfile.GlobalCounterInitialValue);
                currentProfile.UpdatePropertyIfNeed(p => p.HideEmptyColumnsInEditor, modelProfile.HideEmptyColumnsInEditor);
                currentProfile.UpdatePropertyIfNeed(p => p.ContentControlGroup, controlGroupId);
                currentProfile.UpdatePropertyIfNeed(p => p.ControlElementsFiltering, modelProfile.ContentControl.ControlElementsFilteringByStandard);
                currentProfile.UpdatePropertyIfNeed(p => p.ControlElementsDuplication, modelProfile.ContentControl.ControlElementsDuplication);
                currentProfile.UpdatePropertyIfNeed(p => p.ExportToWordTemplate, modelProfile.ExportToWordTemplate);
                currentProfile.UpdatePropertyIfNeed(p => p.ExportToDwgTemplate, modelProfile.ExportToDwgTemplate);
                currentProfile.UpdatePropertyIfNeed(p => p.TitlePageTemplate, modelProfile.TitlePageTemplate);
                currentProfile.UpdatePropertyIfNeed(p => p.FirstPageTemplate, modelProfile.FirstPageTemplate);
                currentProfile.UpdatePropertyIfNeed(p => p.SubsequentPagesTemplate, modelProfile.SubsequentPagesTemplate);
                updated = true;
            }, TransactionDescription.UpdatingTableViewProfile);

            // The map is built inside the transaction but trimmed after it; it is answered only
            // when the transaction ran and its body reached the end.
            output = TrimTranslatingMap(translatingMap);
            return executed && updated;
        }

        /// <summary>
        /// Keeps only the ids the save changed: an id stored under itself needs no translation, and
        /// readers of the map keep an id they don't find in it.
        /// </summary>
        private static TableViewTranslationMap TrimTranslatingMap(Dictionary<InstanceId, InstanceId> translatingMap)
        {
            // Example: {c1 → c1, c2 → r7} becomes {c2 → r7}.
            return new TableViewTranslationMap(translatingMap
                .Where(pair => !pair.Key.Equals(pair.Value))
                .ToConstantDictionary(pair => pair.Key, pair => pair.Value));
        }

        /// <summary>
        /// Gives the repository id of the content-control standard group, or InstanceId.Empty when
        /// the control has none.
        /// </summary>
        private static InstanceId GetContentControlGroupOrEmpty
            (TableViewContentControl contentControl,
            ReadOnlyDictionary<InstanceId, InstanceId> groupsMap)
        {
            // A null StandardGroup and an already-empty id both give Empty, and Empty is returned
            // without a map lookup.
            var map= contentControl.StandardGroup?.Id ?? InstanceId.Empty;

            // A non-empty id is present because UpdateGroups queued the same StandardGroup and
            // recorded its id before this call.
            return map.IsEmpty()?map:groupsMap[map];
        }

        /// <summary>
        /// Writes one column family for each model column and returns a map from model
        /// ColumnFamilyId to the id of the family written.
        /// </summary>
        private static Dictionary<InstanceId, InstanceId> UpdateColumns(ConstantList<ColumnInfo> newColumns,IProduct profileProduct)
        {
            var map = new Dictionary<InstanceId, InstanceId>();
            using var columnFamilyProvider = new MultipleFamiliesProvider<ITableViewColumnInfo>(profileProduct);

            for(int i=0;i<newColumns.Count;i++)
            {
                var columnInfo= newColumns[i];
                // The column is matched by the model's ColumnFamilyId, and the map records the id
                // of the family returned. TrimTranslatingMap later drops the pair if the two ids
                // are equal.
                var columnFamily = columnFamilyProvider.GetOrAddFamily(new(columnInfo.ColumnFamilyId));
                columnFamily.UpdatePropertyIfNeed(p => p.Name, columnInfo.Name);
                columnFamily.UpdateEnumPropertyIfNeed(p=>p.DisplayMode, columnInfo.DisplayMode);
                columnFamily.UpdatePropertyIfNeed(p => p.ColumnWidth, columnInfo.Width);
                // Index stores the list position: with columns [A, B, C], B gets 1.
                columnFamily.UpdatePropertyIfNeed(p => p.Index, i);

                // Dictionary.Add throws ArgumentException if two model columns share a
                // ColumnFamilyId, and that exception leaves the transaction body.
                map.Add(columnInfo.ColumnFamilyId, columnFamily.Id.AsUntyped());
            }

            return map;
        }

        /// <summary>
        /// Writes the group tree breadth-first and returns model group id → repository group id.
        /// Each group's reflections and filters are written when that group is visited.
        /// </summary>
        private static Dictionary<InstanceId, InstanceId> UpdateGroups
            (ConstantList<TableViewGroup> newGroups,
            TableViewGroup? contentControlGroup ,
            ReadOnlyDictionary<InstanceId,InstanceId> columnsMap,
            IProduct profileProduct)
        {
            // These providers and the filter updater live for the whole traversal and are disposed
            // together when the method returns.
            using var groupFamilyProvider = new MultipleFamiliesProvider<ITableViewGroup>(profileProduct);
            using var reflectionFamilyProvider = new MultipleFamiliesProvider<ITableViewColumnReflection>(profileProduct);
            using var filterUpdater=new GroupFiltersUpdater(profileProduct);

            var map = new Dictionary<InstanceId, InstanceId>();
            // Each entry carries the parent's repository id (Empty for roots) and the group's
            // position among its siblings.
            var queue = new Queue<(TableViewGroup group, InstanceId parentGroupId, int index)>();

            for (int i = 0; i < newGroups.Count; i++)
            {
                // Root groups get Empty as parent and their list position as index.
                queue.Enqueue((newGroups[i], InstanceId.Empty, i));
            }

            if(contentControlGroup is not null)
            {
                // The content-control group is queued as one more root after the others: with two
                // root groups it gets index 2.
                queue.Enqueue((contentControlGroup, InstanceId.Empty, newGroups.Count));
            }

            while (queue.Count > 0)
            {
                // The queue hands out groups level by level, so a parent is written, and its
                // repository id known, before any of its inner groups.
                var (groupInfo, parentId, index) = queue.Dequeue();
                var groupFamily = groupFamilyProvider.GetOrAddFamily(new(groupInfo.Id));
                // TryAdd keeps the first mapping if the same model id is visited again, but the
                // family is still updated on every visit.
                map.TryAdd(groupInfo.Id, groupFamily.Id.AsUntyped());
                // Maps each column id to its position in this group's ColumnsSortingOrder; this
                // becomes each reflection's SortingPriority.
                var sortingOrder = GetColumnsSortingOrderByColumnIdMap(groupInfo.ColumnsSortingOrder);

                groupFamily.UpdatePropertyIfNeed(p=>p.GroupUp, groupInfo.GroupUp);
                groupFamily.UpdatePropertyIfNeed(p=>p.Name, groupInfo.Name);
                groupFamily.UpdatePropertyIfNeed(p=>p.InitialCounterValue, groupInfo.InitialCounterValue);
                // ParentGroupId takes the parent's repository id, not its model id.
                groupFamily.UpdatePropertyIfNeed(p=>p.ParentGroupId, parentId);
                groupFamily.UpdatePropertyIfNeed(p=>p.Index, index);
                groupFamily.UpdatePropertyIfNeed(p=>p.NumberOfEmptyRowsBeforeSubGroups, groupInfo.NumberOfEmptyRowsBeforeSubGroups);
                groupFamily.UpdatePropertyIfNeed(p=>p.NumberOfEmptyRowsAfterSubGroups, groupInfo.NumberOfEmptyRowsAfterSubGroups);
                groupFamily.UpdateEnumPropertyIfNeed(p => p.InitialValueSettingMethod, groupInfo.InitialValueSettingMethod);

                // The group map passed here holds only groups visited so far. Counter ids that
                // name groups not yet visited therefore stay as the model gave them.
                foreach(var r in groupInfo.Reflections)
                {
                    UpdateReflection(r, reflectionFamilyProvider, groupFamily.Id.AsUntyped(), columnsMap, map, sortingOrder);
                }

                // A filter's index is its position within this group.
                for(int i=0;i<groupInfo.Filters.Count;i++)
                {
                    filterUpdater.UpdateFilter(groupInfo.Filters[i], groupFamily.Id.AsUntyped(), i);
                }

                // Inner groups go to the back of the queue with this group's repository id as
                // parent and their sibling position as index.
                for (int i = 0; i < groupInfo.InnerGroups.Count; i++)
                {
                    queue.Enqueue((groupInfo.InnerGroups[i], groupFamily.Id.AsUntyped(), i));
                }
            }

            return map;
        }

        /// <summary>
        /// Writes one reflection family and rewrites its column and counter-group references to
        /// repository ids.
        /// </summary>
        private static void UpdateReflection
            (TableViewColumnReflection reflection,
            MultipleFamiliesProvider<ITableViewColumnReflection> currentReflections,
            InstanceId groupId,
            ReadOnlyDictionary<InstanceId, InstanceId> columnsMap,
            ReadOnlyDictionary<InstanceId, InstanceId> groupsMap,
            ReadOnlyDictionary<InstanceId, int> columnsSortingPriorities)
        {
            var currentReflection = currentReflections.GetOrAddFamily(new(reflection.FamilyIdOfReflection));
            // Both counter lists pass through the group map, so a counter that names a saved group
            // points at that group's repository id.
            var counterIds = EnsureGroupIdsCorrespondToIdsFromRepo(reflection.Mask.CounterIdentifiers, groupsMap);
            var postSummationCounterIds = EnsureGroupIdsCorrespondToIdsFromRepo(reflection.PostSummationMask.CounterIds, groupsMap);

            // A column missing from the group's sorting order gets a priority equal to the order's
            // length, after every listed column. Example: with order [A, B], A gets 0, B gets 1
            // and every other column gets 2.
            if (!columnsSortingPriorities.TryGetValue(reflection.ColumnId, out var priority))
            {
                priority = columnsSortingPriorities.Count;
            }

            currentReflection.UpdatePropertyIfNeed(p => p.Mask, reflection.Mask.Mask);
            currentReflection.UpdatePropertyIfNeed(p => p.DefaultValueForAbsentProperties, reflection.DefaultValueForAbsentProperties);
            // ColumnId is looked up in the map built by UpdateColumns, so it must name one of the
            // profile's columns.
            currentReflection.UpdatePropertyIfNeed(p => p.ColumnId, columnsMap[reflection.ColumnId]);
            // groupId is the owning group's repository id, not its model id.
            currentReflection.UpdatePropertyIfNeed(p => p.GroupId, groupId);
            currentReflection.UpdatePropertyIfNeed(p => p.Separator, reflection.Separator);
            currentReflection.UpdatePropertyIfNeed(p => p.PostSummationMask, reflection.PostSummationMask.Mask);
            currentReflection.UpdatePropertyIfNeed(p => p.SortingPriority, priority);

            currentReflection.UpdateEnumPropertyIfNeed(p => p.SummationKind, reflection.PostSummationMask.SummationKind);
            currentReflection.UpdateEnumPropertyIfNeed(p => p.JoinType, reflection.JoinType);
            currentReflection.UpdateEnumPropertyIfNeed(p => p.SortingType, reflection.SortingType);

            currentReflection.UpdateListPropertyIfNeed(p => p.FamilyFieldIdentifiers, reflection.Mask.PropertyIdentifiers);
            currentReflection.UpdateListPropertyIfNeed(p => p.CounterIdentifiers, counterIds);
            currentReflection.UpdateListPropertyIfNeed(p => p.PostSummationCounterIdentifiers, postSummationCounterIds);
            currentReflection.UpdateListPropertyIfNeed(p => p.NestedFamilyFieldIdentifiers, reflection.Mask.NestedPropertyIdentifiers);
        }

        /// <summary>
        /// Returns the same list instance when no id needs translating; otherwise it returns a new
        /// list of the same length and order.
        /// </summary>
        private static ConstantList<InstanceId> EnsureGroupIdsCorrespondToIdsFromRepo
            (ConstantList<InstanceId> currentIds,
            ReadOnlyDictionary<InstanceId,InstanceId> groupMap)
        {
            // An empty input is returned as it is, without creating a builder.
            if (currentIds.IsEmpty)
                return currentIds;

            var builder = ConstantList.CreateBuilder<InstanceId>(currentIds.Count);
            var changed = false;

            foreach (var item in currentIds)
            {
                // Ids that are absent from the map, or mapped to themselves, are copied unchanged.
                // Example: [g1, g2] with g1 → r1 and g2 → g2 gives [r1, g2].
                if (groupMap.TryGetValue(item, out var value) && !item.Equals(value))
                {
                    builder.Add(value);
                    changed = true;
                }
                else
                    builder.Add(item);
            }

            // If nothing changed, the built list is discarded and the original is returned.
            if(!changed)
                return currentIds;

            return builder.MoveToConstant();
        }

        /// <summary>
        /// Maps each column id to its position in the sorting order: [C, A] gives C → 0 and A → 1.
        /// </summary>
        private static ConstantDictionary<InstanceId, int> GetColumnsSortingOrderByColumnIdMap(ConstantList<InstanceId> columnsOrder)
        {
            return columnsOrder
                .AsEnumerable()
                .Select((InstanceId id, int index) => (id, index))
                .ToConstantDictionary(pair => pair.id, pair => pair.index);
        }

        /// <summary>
        /// Holds the five filter-family providers over one product. Being a ref struct it cannot
        /// leave the stack frame, and the using in UpdateGroups calls its Dispose.
        /// </summary>
        private readonly ref struct GroupFiltersUpdater
        {
            private readonly MultipleFamiliesProvider<ITableViewFilter> _currentFilters;
            private readonly MultipleFamiliesProvider<ITableViewFilterByFamily> _currentFiltersByFamily;
            private readonly MultipleFamiliesProvider<ITableViewFilterByPropertyCondition> _currentFiltersByProperty;
            private readonly MultipleFamiliesProvider<ITableViewFilterByPropertyExpression> _currentFilterByPropertyExpressions;
            private readonly MultipleFamiliesProvider<ITableViewFilterByReferencedObject> _currentFiltersByReferencedObject;

            /// <summary>
            /// All five providers are created over the same product.
            /// </summary>
            public GroupFiltersUpdater(IProduct profileProduct)
            {
                Guard.ThrowIf.Argument.IsNull(profileProduct);

                _currentFilters = new(profileProduct);
                _currentFiltersByFamily = new(profileProduct);
                _currentFiltersByProperty = new(profileProduct);
                _currentFilterByPropertyExpressions = new(profileProduct);
                _currentFiltersByReferencedObject = new(profileProduct);
            }

            /// <summary>
            /// Disposes each of the five providers once.
            /// </summary>
            public void Dispose()
            {
                _currentFilters.Dispose();
                _currentFiltersByFamily.Dispose();
                _currentFiltersByProperty.Dispose();
                _currentFiltersByReferencedObject.Dispose();
                _currentFilterByPropertyExpressions.Dispose();
            }

            /// <summary>
            /// Writes a group's top-level filter, its family filters and their property
            /// expressions, then works through the queue of nested referenced-object filters.
            /// </summary>
            public void UpdateFilter(TableViewFilter filter, InstanceId groupId, int index)
            {
                Guard.ThrowIf.Argument.IsNull(filter);

                var currentFilter = _currentFilters.GetOrAddFamily(new(filter.FamilyIdOfFilter));

                currentFilter.UpdatePropertyIfNeed(p => p.Name, filter.Name);
                currentFilter.UpdatePropertyIfNeed(p => p.GroupId, groupId);
                currentFilter.UpdatePropertyIfNeed(p => p.Index, index);

                // Every call below shares this queue, so property filters at any depth can add
                // nested filters to it.
                var recursiveFiltersToUpdate = new Queue<RecursiveFilter>();

                for (int i = 0; i < filter.FiltersByFamily.Count; i++)
                {
                    UpdateFilterByFamily
                        (filter.FiltersByFamily[i],
                        currentFilter.Id.AsUntyped(),
                        filter.FiltersByFamily[i].Condition,
                        filter.FiltersByFamily[i].FamilyLocation,
                        filter.FiltersByFamily[i].AbsenceFamilyLocation,
                        i,
                        recursiveFiltersToUpdate);
                }

                // Each nested filter is written as a referenced-object filter, and its own
                // property filters may queue more. The loop ends when a pass adds none, and a
                // parent expression is always saved before its nested filter.
                while (recursiveFiltersToUpdate.Any())
                {
                    var (propertyFilterId, recursiveFilter) = recursiveFiltersToUpdate.Dequeue();
                    UpdateFilterByReferencedObject(recursiveFilter, propertyFilterId, recursiveFiltersToUpdate);
                }
            }

            /// <summary>
            /// Writes one family filter, then its property filters. Through FilterId the family
            /// filter belongs either to a top-level filter or to a referenced-object filter.
            /// </summary>
            private void UpdateFilterByFamily
                (FilterByFamily filterByFamily,
                InstanceId filterId,
                FilterByFamilyCondition condition,
                FamilyLocationInHierarchy familyLocation,
                AbsenceFamilyLocation absenceFamilyLocation,
                int index,
                Queue<RecursiveFilter> recursiveFiltersToUpdate)
            {
                var familyFilter = _currentFiltersByFamily.GetOrAddFamily(new(filterByFamily.FamilyIdOfFamilyFilter));

                // filterId is the owner's repository id, which lets this method serve both kinds
                // of owner.
                familyFilter.UpdatePropertyIfNeed(p => p.FilterId, filterId);
                familyFilter.UpdatePropertyIfNeed(p => p.SelectedFamilyFacadeId, filterByFamily.FacadeId);
                familyFilter.UpdateEnumPropertyIfNeed(p => p.FamilyCondition, condition);
                // FamilyLocation is split into Location and Level, which go to two separate
                // properties.
                familyFilter.UpdateEnumPropertyIfNeed(p => p.FamilyLocation, familyLocation.Location);
                familyFilter.UpdateEnumPropertyIfNeed(p => p.AbsenceFamilyLocation, absenceFamilyLocation);
                familyFilter.UpdatePropertyIfNeed(p => p.FamilyLocationLevel, familyLocation.Level);
                // Index is the position within the owner's list of family filters.
                familyFilter.UpdatePropertyIfNeed(p => p.Index, index);

                // Each property filter is linked to this family filter's repository id.
                foreach (var propertyFilter in filterByFamily.FiltersByProperty)
                {
                    UpdateFilterByProperty(propertyFilter, familyFilter.Id, recursiveFiltersToUpdate);
                }
            }

            /// <summary>
            /// Writes the expression for one property filter and its conditions, and queues the
            /// filter's referenced-object filter if it has one.
            /// </summary>
            private void UpdateFilterByProperty
                (FilterByProperty filterByProperty,
                FamilyId filterByFamilyId,
                Queue<RecursiveFilter> recursiveFiltersToUpdate)
            {
                // The expression is matched directly by ExpressionId, which is already a FamilyId.
                var currentExpression = _currentFilterByPropertyExpressions
                    .GetOrAddFamily(filterByProperty.Expression.ExpressionId);

                var expression = filterByProperty.Expression;

                currentExpression.UpdatePropertyIfNeed
                    (p => p.FilterByFamilyId, filterByFamilyId.AsUntyped());

                currentExpression.UpdatePropertyIfNeed
                    (p => p.Expression, expression.FormatString);

                currentExpression.UpdatePropertyIfNeed
                    (p => p.PropertyId, filterByProperty.FieldId);

                // Maps model ConditionId to repository condition id. Because it assigns through
                // the indexer, a repeated ConditionId keeps the id from its last write.
                var conditionsIdsMap = new Dictionary<FamilyId, FamilyId>();
                foreach (var condition in expression.Conditions)
                {
                    conditionsIdsMap[condition.ConditionId] =
                        UpdateFilterByPropertyCondition
                            (condition, 
                            filterByFamilyId);
                }

                // The expression's condition list is written in model order with repository ids.
                // Every lookup succeeds because the map was filled from the same Conditions.
                currentExpression.UpdateListPropertyIfNeed
                    (p => p.FiltersByPropertyConditionsIds,
                    expression.Conditions.ToConstantList(
                        c => conditionsIdsMap[c.ConditionId].AsUntyped()));

                // The nested filter waits in the queue with this expression's repository id as its
                // parent, and UpdateFilter's loop saves it.
                if (filterByProperty.FilterByReferencedObject.HasValue)
                {
                    recursiveFiltersToUpdate.Enqueue
                        (new RecursiveFilter
                            (currentExpression.Id.AsUntyped(),
                            filterByProperty.FilterByReferencedObject.Value));
                }
            }

            /// <summary>
            /// Writes one property condition under the family filter and returns the id of the
            /// family written, which the expression's condition list refers to.
            /// </summary>
            private FamilyId UpdateFilterByPropertyCondition
                (TableViewPropertyFilterCondition filterByPropertyCondition,
                FamilyId filterByFamilyId)
            {
                var currentCondition = _currentFiltersByProperty
                    .GetOrAddFamily(filterByPropertyCondition.ConditionId);

                currentCondition.UpdatePropertyIfNeed
                    (p => p.FilterByFamilyId, filterByFamilyId.AsUntyped());
                // Both the constant and the formula parts of the reference value are stored, along
                // with ReferenceValueType below.
                currentCondition.UpdatePropertyIfNeed
                    (p => p.ReferenceValue, filterByPropertyCondition.ReferenceValue.ConstantValue);
                currentCondition.UpdatePropertyIfNeed
                    (p => p.ReferenceValueFormula, filterByPropertyCondition.ReferenceValue.FormulaValue.Formula);
                currentCondition.UpdateListPropertyIfNeed
                    (p => p.NestedFamilyFieldIdentifiers, filterByPropertyCondition.ReferenceValue.FormulaValue.PropertyIdentifiers);
                currentCondition.UpdateEnumPropertyIfNeed
                    (p => p.ComparisonOperator, filterByPropertyCondition.Operator);
                currentCondition.UpdateEnumPropertyIfNeed
                    (p => p.ReferenceValueType, filterByPropertyCondition.ReferenceValue.ReferenceValueType);
                currentCondition.UpdatePropertyIfNeed
                    (p => p.PropertyId, filterByPropertyCondition.PropertyId);

                return currentCondition.Id;
            }

            /// <summary>
            /// Writes a nested filter, linked through FilterByPropertyId to the expression that
            /// referenced it, and then its family filters, which may queue deeper filters.
            /// </summary>
            private void UpdateFilterByReferencedObject
                (TableViewFilter filter,
                InstanceId propertyFilterId,
                Queue<RecursiveFilter> recursiveFiltersToUpdate)
            {
                // The nested filter is stored with the referenced-object provider, not the
                // top-level filter provider, though it is matched by the same FamilyIdOfFilter
                // field.
                var currentFilter = _currentFiltersByReferencedObject.GetOrAddFamily(new(filter.FamilyIdOfFilter));

                // Unlike top-level filters, nested filters receive no group id or index.
                currentFilter.UpdatePropertyIfNeed(p => p.Name, filter.Name);
                currentFilter.UpdatePropertyIfNeed(p => p.FilterByPropertyId, propertyFilterId);

                for (int i = 0; i < filter.FiltersByFamily.Count; i++)
                {
                    UpdateFilterByFamily
                        (filter.FiltersByFamily[i],
                        currentFilter.Id.AsUntyped(),
                        filter.FiltersByFamily[i].Condition,
                        filter.FiltersByFamily[i].FamilyLocation,
                        filter.FiltersByFamily[i].AbsenceFamilyLocation,
                        i,
                        recursiveFiltersToUpdate);
                }
            }

            /// <summary>
            /// Each queue item pairs the parent expression's repository id with the nested filter,
            /// and UpdateFilter deconstructs it.
            /// </summary>
            private readonly record struct RecursiveFilter(InstanceId PropertyFilterId ,TableViewFilter Filter);
        }
    }
}
