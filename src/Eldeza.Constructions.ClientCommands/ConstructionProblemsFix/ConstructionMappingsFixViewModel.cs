/*
 * Holds the state of the fix dialog: one row per fixable instance, a summary line, and whether
 * Accept is enabled, and turns the rows' choices into one FixConstructionMappingsCommand. The
 * constructor builds the rows, records the places of mapped instances that no row can change,
 * subscribes to each row's selection, computes occupancy, then sorts. After every selection change
 * it recounts instances per place and pushes the counts to all rows. It then raises
 * PropertyChanged for SummaryText and CanAccept so bound controls refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Eldeza.Constructions.Commands;
using Eldeza.Constructions.ClientLogic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using ConstructionResources = Eldeza.Constructions.ClientCommands.Resources.Strings;

namespace Eldeza.Constructions.ClientCommands.ConstructionProblemsFix
{
    public sealed class ConstructionMappingsFixViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Model id of the host product; it becomes the target of the built command.
        /// </summary>
        private readonly ModelId _hostProductId;
        private readonly List<MappingFixRowViewModel> _rows;
        /// <summary>
        /// Places held by mapped instances that have no row with a choice; they count as fixed
        /// occupants in every occupancy update.
        /// </summary>
        private readonly ConstantList<ProductOnConstruction> _placesOfUnchangedInstances;

        public ConstructionMappingsFixViewModel(
            ModelId hostProductId,
            string productName,
            ConstantList<InstanceConstructionMappingAnalysis> instanceAnalyses,
            ConstantList<MappedInstance> mappedInstances,
            ConstantList<InstanceToRemap> instancesToRemap)
        {
            Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));
            Guard.ThrowIf.Argument.IsStructNotInitialized(instanceAnalyses.IsValid, nameof(instanceAnalyses));
            Guard.ThrowIf.Argument.IsStructNotInitialized(mappedInstances.IsValid, nameof(mappedInstances));
            Guard.ThrowIf.Argument.IsStructNotInitialized(instancesToRemap.IsValid, nameof(instancesToRemap));

            _hostProductId = hostProductId;
            Title = string.Format(ConstructionResources.ConstructionMappingsFixWindowTitle, productName);
            _rows = CreateRows(instanceAnalyses, mappedInstances, instancesToRemap);
            // Must run after CreateRows because it reads each row's HasChoice.
            _placesOfUnchangedInstances = SelectPlacesOfUnchangedInstances(mappedInstances, _rows);

            foreach(var row in _rows)
                row.SelectionChanged += OnRowSelectionChanged;

            UpdatePlacesOccupancy();
            // Rows are sorted only here; later selection changes update texts but do not reorder
            // the list.
            _rows.Sort(CompareByShownColumns);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Title { get; }

        public IReadOnlyList<MappingFixRowViewModel> Rows => _rows;

        /// <summary>
        /// A row can count as fixed and as removing at the same time. Example: 5 rows, 3 fixed,
        /// none removing gives the plain summary with 3 and 5; if one removes, the removal format
        /// gets 3, 5 and 1.
        /// </summary>
        public string SummaryText
        {
            get
            {
                var fixed_ = 0;
                var removed = 0;
                foreach(var row in _rows)
                {
                    if(row.WillBeFixed)
                        fixed_++;
                    if(row.RemovesInstance)
                        removed++;
                }

                return removed == 0
                    ? string.Format(ConstructionResources.ConstructionMappingsFixSummary, fixed_, _rows.Count)
                    : string.Format(ConstructionResources.ConstructionMappingsFixSummaryWithRemovals, fixed_, _rows.Count, removed);
            }
        }

        /// <summary>
        /// True as soon as any row maps or removes; false for an empty row list or when every row
        /// does neither.
        /// </summary>
        public bool CanAccept
        {
            get
            {
                foreach(var row in _rows)
                {
                    if(row.MapsInstance || row.RemovesInstance)
                        return true;
                }
                return false;
            }
        }

        public FixConstructionMappingsCommand BuildCommand()
        {
            var builder = new FixConstructionMappingsCommand.Builder(_hostProductId);

            // Flags are checked independently, so one row may add both a mapping and a removal,
            // and a row with neither adds nothing.
            foreach(var row in _rows)
            {
                if(row.MapsInstance)
                {
                    var mapping = row.BuildMapping();
                    builder.AddMapping(mapping);
                }

                if(row.RemovesInstance)
                    builder.AddInstanceToRemove(row.InstanceId);
            }

            return builder.Build();
        }

        private static List<MappingFixRowViewModel> CreateRows(
            ConstantList<InstanceConstructionMappingAnalysis> instanceAnalyses,
            ConstantList<MappedInstance> mappedInstances,
            ConstantList<InstanceToRemap> instancesToRemap)
        {
            var instancesToRemapById = new Dictionary<ProductInstanceId, InstanceToRemap>(instancesToRemap.Count);
            foreach(var instanceToRemap in instancesToRemap)
                instancesToRemapById[instanceToRemap.Id] = instanceToRemap;

            // A lookup rather than a dictionary, since several mapped instances may share one
            // product-and-construction place.
            var mappedInstancesByPlace = mappedInstances.AsEnumerable().ToLookup(
                instance => new ProductOnConstruction(instance.Product, instance.ConstructionId));

            // Computed once over all analyses, so each row is created knowing which
            // single-candidate places other analyses also want.
            var contestedPlaces = MappingFixRows.SelectContestedSingleCandidatePlaces(instanceAnalyses);

            var rows = new List<MappingFixRowViewModel>(instanceAnalyses.Count);
            foreach(var instanceAnalysis in instanceAnalyses)
            {
                // Analyses for which TryCreate fails get no row, so Rows.Count can be lower than
                // instanceAnalyses.Count.
                if(MappingFixRows.TryCreate(instanceAnalysis, instancesToRemapById, mappedInstancesByPlace, contestedPlaces, out var row))
                    rows.Add(row);
            }
            return rows;
        }

        private static ConstantList<ProductOnConstruction> SelectPlacesOfUnchangedInstances(
            ConstantList<MappedInstance> mappedInstances,
            List<MappingFixRowViewModel> rows)
        {
            // Instances whose row has a choice are left out here; their place is counted later
            // from TryGetFinalPlace.
            var changedInstanceIds = new HashSet<ProductInstanceId>();
            foreach(var row in rows)
            {
                if(row.HasChoice)
                    changedInstanceIds.Add(row.InstanceId);
            }

            var placesOfUnchangedInstancesBuilder = ConstantList.CreateBuilder<ProductOnConstruction>(0);
            foreach(var mappedInstance in mappedInstances)
            {
                if(!changedInstanceIds.Contains(mappedInstance.InstanceId))
                    placesOfUnchangedInstancesBuilder.Add(new ProductOnConstruction(mappedInstance.Product, mappedInstance.ConstructionId));
            }

            return placesOfUnchangedInstancesBuilder.MoveToConstant();
        }

        private static void AddInstance(Dictionary<ProductOnConstruction, int> instancesCountByPlace, ProductOnConstruction place)
        {
            // A missing key leaves count at 0, so the first instance at a place stores 1.
            instancesCountByPlace.TryGetValue(place, out var count);
            instancesCountByPlace[place] = count + 1;
        }

        /// <summary>
        /// Compares the six shown texts in column order with DisplayNameComparer; each key is
        /// consulted only when all earlier keys tie.
        /// </summary>
        private static int CompareByShownColumns(MappingFixRowViewModel left, MappingFixRowViewModel right)
        {
            var comparer = DisplayNameComparer.Instance;

            var result = comparer.Compare(left.ObjectName, right.ObjectName);
            if(result != 0)
                return result;

            result = comparer.Compare(left.ProblemText, right.ProblemText);
            if(result != 0)
                return result;

            result = comparer.Compare(DescribeShownPlace(left), DescribeShownPlace(right));
            if(result != 0)
                return result;

            result = comparer.Compare(left.OutcomeText, right.OutcomeText);
            if(result != 0)
                return result;

            result = comparer.Compare(left.NestedBindingsText, right.NestedBindingsText);
            if(result != 0)
                return result;

            return comparer.Compare(left.HintText, right.HintText);
        }

        private static string DescribeShownPlace(MappingFixRowViewModel row)
        {
            // Uses the selected option's text when the row has a choice and a selection; otherwise
            // the row's cannot-fix text.
            return row.HasChoice && row.SelectedOption is { } option ? option.Text : row.CannotFixText;
        }

        /// <summary>
        /// Example: an unchanged instance at place P plus one row whose final place is P gives P a
        /// count of 2; rows without a final place add nothing. Every row then receives the same
        /// full map.
        /// </summary>
        private void UpdatePlacesOccupancy()
        {
            var instancesCountByPlace = new Dictionary<ProductOnConstruction, int>();

            foreach(var place in _placesOfUnchangedInstances)
                AddInstance(instancesCountByPlace, place);

            foreach(var row in _rows)
            {
                if(row.TryGetFinalPlace(out var finalPlace))
                    AddInstance(instancesCountByPlace, finalPlace);
            }

            foreach(var row in _rows)
                row.UpdatePlacesOccupancy(instancesCountByPlace);
        }

        private void OnRowSelectionChanged(object sender, EventArgs e)
        {
            // Occupancy is recomputed first so rows hold current counts before the summary and
            // CanAccept are read again.
            UpdatePlacesOccupancy();

            OnPropertyChanged(nameof(SummaryText));
            OnPropertyChanged(nameof(CanAccept));
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
