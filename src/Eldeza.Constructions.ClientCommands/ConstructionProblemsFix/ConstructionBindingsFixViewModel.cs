/*
 * Turns a server analysis into the rows of the rebind window. Groups are sorted by the
 * display-order smallest object name in each, with ties broken by bound construction id, and every
 * row receives the same candidate list sorted by path. The view model listens to each row's
 * PropertyChanged, so the summary text and the accept flag are re-raised whenever any row changes.
 * BuildCommand gathers the changes from rows able to produce one into a single command for the
 * product model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eldeza.Constructions.ClientCommands.BindToConstruction;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using JetBrains.Annotations;

namespace Eldeza.Constructions.ClientCommands.ConstructionProblemsFix
{

    /// <summary>
    /// View model of the construction bindings fix window
    /// </summary>
    public sealed class ConstructionBindingsFixViewModel : INotifyPropertyChanged
    {

        [NotNull]
        private readonly ModelId _productId;
        [NotNull]
        [ItemNotNull]
        private readonly List<BindingFixRowViewModel> _rows;


        public ConstructionBindingsFixViewModel(ModelId productId,
                                                [NotNull] string productName,
                                                [NotNull] ConstructionBindingsOutsideTreeAnalysis analysis)
        {
            Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));
            Guard.ThrowIf.Argument.IsNull(analysis, nameof(analysis));
            _productId = productId;
            Title = string.Format(Strings.ConstructionBindingsFixWindowTitle, productName);
            // Candidates are sorted once and the same sorted list is shared by every row.
            var bindingCandidates = ConstructionCandidateOrder.CopySortedByPath(analysis.BindingCandidates.AsReadOnly());
            var orderedGroups = SortByFirstObjectName(analysis.Groups);
            // One row is created per group, in sorted order, so the capacity equals the group
            // count.
            _rows = new List<BindingFixRowViewModel>(orderedGroups.Count);
            foreach (var orderedGroup in orderedGroups)
            {
                var row = new BindingFixRowViewModel(orderedGroup.Item2, bindingCandidates);
                row.PropertyChanged += OnRowChanged;
                _rows.Add(row);
            }
        }


        public event PropertyChangedEventHandler? PropertyChanged;


        /// <summary>
        /// Window title
        /// </summary>
        [NotNull]
        public string Title { get; }


        /// <summary>
        /// Object bindings ordered by the first bound object name
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public IReadOnlyList<BindingFixRowViewModel> Rows => _rows;


        /// <summary>
        /// Text indicating how many objects will be rebound of how many exist
        /// </summary>
        [NotNull]
        public string SummaryText
        {
            // Counts objects, not rows. For example, rows holding 3 and 2 objects with only the
            // first marked to be fixed format as rebound 3 of total 5.
            get
            {
                var rebound = 0;
                var total = 0;
                foreach (var row in _rows)
                {
                    total += row.ObjectsCount;
                    if (row.WillBeFixed)
                    {
                        rebound += row.ObjectsCount;
                    }
                }
                return string.Format(Strings.ConstructionBindingsFixSummary, rebound, total);
            }
        }


        /// <summary>
        /// Whether at least one object will be rebound
        /// </summary>
        public bool CanAccept
        {
            // Stops at the first row that will be fixed. With no rows at all the window cannot be
            // accepted.
            get
            {
                foreach (var row in _rows)
                {
                    if (row.WillBeFixed)
                    {
                        return true;
                    }
                }
                return false;
            }
        }


        /// <summary>
        /// Builds the command applying the constructions selected
        /// </summary>
        [NotNull]
        public ChangeConstructionBindingsCommand BuildCommand()
        {
            // Rows whose TryBuildChange fails are skipped. If none succeed, the command is built
            // with no changes added.
            var builder = new ChangeConstructionBindingsCommand.Builder(_productId);
            foreach (var row in _rows)
            {
                if (row.TryBuildChange(out var change))
                {
                    builder.Add(change);
                }
            }
            return builder.Build();
        }


        [NotNull]
        [ItemNotNull]
        private static List<(string, ConstructionBindingOutsideTreeGroup)> SortByFirstObjectName(
            [NotNull] Prisarix.Collections.WriteProtected.Constant.List.ConstantList<ConstructionBindingOutsideTreeGroup> groups)
        {
            // Each group is paired with its smallest name, computed once, so the sort comparisons
            // do not rescan the objects.
            var list = new List<(string, ConstructionBindingOutsideTreeGroup)>(groups.Count);
            foreach (var group in groups)
            {
                list.Add((FindFirstObjectName(group), group));
            }
            list.Sort((left, right) => CompareByFirstObjectName(left, right));
            return list;
        }


        [NotNull]
        private static string FindFirstObjectName([NotNull] ConstructionBindingOutsideTreeGroup group)
        {
            // Requires every group to hold at least one object, since the first one seeds the
            // search.
            var firstName = group.Objects[0].Name;
            foreach (var obj in group.Objects)
            {
                // The strict less-than keeps the earliest of several names that compare equal.
                if (DisplayNameComparer.Instance.Compare(obj.Name, firstName) < 0)
                {
                    firstName = obj.Name;
                }
            }
            return firstName;
        }


        private static int CompareByFirstObjectName((string, ConstructionBindingOutsideTreeGroup) left,
                                                    (string, ConstructionBindingOutsideTreeGroup) right)
        {
            var compareNames = DisplayNameComparer.Instance.Compare(left.Item1, right.Item1);
            // When the names tie, the bound construction id order decides, so groups sharing a
            // first name still get a fixed order.
            return compareNames != 0 ? compareNames : ProductInstanceIdOrder.Compare(left.Item2.BoundConstructionId, right.Item2.BoundConstructionId);
        }


        /// <summary>
        /// Any row property change, whichever property it is, re-raises both derived properties,
        /// because both depend on WillBeFixed and ObjectsCount across all rows.
        /// </summary>
        private void OnRowChanged(object? sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(SummaryText));
            OnPropertyChanged(nameof(CanAccept));
        }


        private void OnPropertyChanged([CallerMemberName][CanBeNull] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }

}
