/*
 * View model for the map-to-construction dialog, wrapping a MapToConstructionModel. It builds one
 * binding row per binding choice, all sharing a ConstructionNames made from the source and binding
 * candidate paths. It computes a fixed status text once and subscribes to model.Changed. On every
 * change it refreshes all rows, re-checks the row selection, and raises notifications for the
 * properties derived from the model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eldeza.Constructions.ClientCommands.ObjectGroups;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.ClientCommands.SelectConstruction;
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.ClientCommands.MapToConstruction
{
	public sealed class MapToConstructionViewModel : INotifyPropertyChanged
	{
		private readonly MapToConstructionModel _model;
		private readonly List<MapBindingRowViewModel> _bindingRows;
		private GroupRowViewModel _selectedRow;

		public MapToConstructionViewModel(MapToConstructionModel model)
		{
			Guard.ThrowIf.Argument.IsNull(model, nameof(model));

			_model = model;
			_bindingRows = CreateBindingRows(model);

			// StatusText is computed once here and never re-raised, so it describes the analysis
			// as it was when the dialog opened.
			StatusText = DescribeStatus(model);
			SelectRowOnSectionVisibility();
			model.Changed += OnModelChanged;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public string InstanceName => _model.Analysis.InstanceName;

		public TextWithNames StatusText { get; }

		public ConstructionChoice Choice => _model.Choice;

		/// <summary>
		/// Accepting needs a selected candidate; any change to it arrives through OnModelChanged.
		/// </summary>
		public bool CanAccept => _model.Choice.SelectedCandidate != null;

		public bool HasBindingRows => _model.ChangesNestedBindings;

		public IReadOnlyList<MapBindingRowViewModel> BindingRows => _bindingRows;

		public GroupRowViewModel SelectedRow
		{
			get => _selectedRow;
			set
			{
				// Assigning the same row again raises no event.
				if (_selectedRow == value)
					return;

				_selectedRow = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Advice on the objects that lose their binding when the instance is mapped.
		/// Empty while no object loses its binding.
		/// </summary>
		public string ObjectsLosingBindingText
		{
			get
			{
				int objectCount = _model.ObjectsLosingBindingCount;
				// For example, 0 gives an empty string, and 4 formats "4" with ObjectsCounted into
				// SummaryObjectsLosingBinding.
				return objectCount <= 0
					? string.Empty
					: string.Format(Strings.SummaryObjectsLosingBinding,
						StringsCountedNouns.Format(objectCount, "ObjectsCounted"));
			}
		}

		public bool HasObjectsLosingBinding => _model.ObjectsLosingBindingCount > 0;

		private static List<MapBindingRowViewModel> CreateBindingRows(MapToConstructionModel model)
		{
			ConstructionNames names = CreateNames(model);

			var rows = new List<MapBindingRowViewModel>(model.BindingChoices.Count);
			foreach (BindingGroupChoice choice in model.BindingChoices)
				rows.Add(new MapBindingRowViewModel(choice, names));
			return rows;
		}

		private static ConstructionNames CreateNames(MapToConstructionModel model)
		{
			// The list holds the source paths of the choices that have one, followed by every
			// candidate path. The same list is passed as both ConstructionNames arguments.
			var paths = ConstantList.CreateBuilder<ConstructionPath>(0);
			foreach (BindingGroupChoice choice in model.BindingChoices)
			{
				if (choice.TryGetSourceConstructionPath(out ConstructionPath path))
					paths.Add(path);
			}

			foreach (ConstructionCandidate candidate in model.Analysis.BindingCandidates)
				paths.Add(candidate.Path);

			ConstantList<ConstructionPath> sources = paths.MoveToConstant();
			return new ConstructionNames(sources, sources);
		}

		private static TextWithNames DescribeStatus(MapToConstructionModel model)
		{
			ConstructionMappingAnalysis analysis = model.Analysis;

			// The checks run in order: not mapped, then mapped to an existing construction
			// (aligned or misaligned), then removed with a name, then removed without a name.
			if (!analysis.TryGetMappedConstruction(out CurrentConstruction construction))
				return TextWithNames.Plain(Strings.NotMapped);

			if (construction.TryGetExistingName(out string existingName))
			{
				string template = analysis.HasMisalignedPlacement
					? Strings.MappedToMisalignedConstruction
					: Strings.MappedToConstruction;
				// Prefers the path text of the candidate whose id matches the mapped construction,
				// and falls back to the plain existing name.
				string displayName = DescribeExistingConstruction(model.Choice, construction, existingName);
				return TextWithNames.Format(template, TextWithNames.Name(displayName));
			}

			if (!construction.TryGetRemovedName(out string removedName))
				return TextWithNames.Plain(Strings.MappedToRemovedConstructionWithoutName);

			return TextWithNames.Format(Strings.MappedToRemovedConstruction, TextWithNames.Name(removedName));
		}

		private static string DescribeExistingConstruction(
			ConstructionChoice choice,
			CurrentConstruction mappedConstruction,
			string existingName)
		{
			foreach (ConstructionCandidate candidate in choice.Candidates)
			{
				if (candidate.ConstructionId == mappedConstruction.Id)
					return candidate.Path.Text;
			}

			return existingName;
		}

		/// <summary>
		/// Puts the selection on the first row requiring a decision when the section opens.
		/// Re-checked on every model change.
		/// </summary>
		private void SelectRowOnSectionVisibility()
		{
			if (!HasBindingRows)
			{
				// A hidden section keeps no selection.
				SelectedRow = null;
				return;
			}

			// An existing selection is kept; only an empty selection is filled with the first row
			// requiring a decision.
			if (_selectedRow == null)
				SelectedRow = GroupRowViewModel.FindFirstRequiringDecision(_bindingRows);
		}

		private void OnModelChanged(object sender, EventArgs e)
		{
			// Rows are refreshed before the selection check, so the search for a row requiring a
			// decision sees their current state.
			foreach (MapBindingRowViewModel row in _bindingRows)
				row.Refresh();

			SelectRowOnSectionVisibility();

			OnPropertyChanged(nameof(CanAccept));
			OnPropertyChanged(nameof(HasBindingRows));
			OnPropertyChanged(nameof(ObjectsLosingBindingText));
			OnPropertyChanged(nameof(HasObjectsLosingBinding));
		}

		private void OnPropertyChanged([CallerMemberName] string propertyName = null)
			=> PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
