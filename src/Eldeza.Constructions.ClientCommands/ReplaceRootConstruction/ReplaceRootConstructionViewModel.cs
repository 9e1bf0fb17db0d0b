/*
 * Drives the window that replaces a product's root construction. The constructor builds one row
 * per old-tree object in tree order and finds the old root row, the one whose id has an empty
 * context. It also sorts the new-root candidates and prepares the notice about mapped insertion
 * owners. Choosing a candidate runs SelectNewRootAsync: it resets every row, asks the server to
 * analyse the new tree, and, if the reply is still current, hands each row its place options
 * through ShowChoices. Each later pair or position change calls Refresh, which recomputes the base
 * point, the row remarks and the summary. BuildCommand turns the chosen pairs into the command
 * once no row is in error.
 */
#nullable enable
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Eldeza.Constructions.ClientCommands.ReplaceRootConstruction
{
	public sealed class ReplaceRootConstructionViewModel
		: INotifyPropertyChanged
	{
		#region fields
		[Localizable(false)]
		private const string ListSeparator = ", ";
		//===========================================================================================
		private readonly ModelId _productId;
		private readonly IConcurrentRepositoryCommandsClient _commandsClient;
		private readonly ReplacementRowViewModel[] _rows;
		private readonly ReplacementRowViewModel _oldRootRow;   //Строка корня старого дерева: её позиция — базовая точка ввода
		//===========================================================================================
		private NewTreeState _newTreeState;
		/// <summary>Сопоставления нового дерева; есть только в состоянии Shown.</summary>
		private ReplacementPairs? _pairs;
		/// <summary>Выбранная в таблице строка: её переключатели открываются справа.</summary>
		private ReplacementRowViewModel _selectedRow;
		/// <summary>Номер последнего запрошенного дерева: устаревшие ответы отбрасываются.</summary>
		private int _newTreeRequestNumber;
		/// <summary>Текст ошибки чтения нового дерева.</summary>
		private string _newTreeErrorText = string.Empty;
		#endregion

		#region constructors
		/// <summary>
		/// Refresh is given both to every row and to Position as their change callback. At
		/// construction the state is NotChosen, so these callbacks return at once until a tree is
		/// shown.
		/// </summary>
		public ReplaceRootConstructionViewModel(
			ModelId productId,
			string productName,
			RootConstructionReplacementAnalysis analysis,
			IConcurrentRepositoryCommandsClient commandsClient)
		{
			Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));
			Guard.ThrowIf.Argument.IsNull(analysis, nameof(analysis));
			Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
			//---------------------------------------
			_productId = productId;
			_commandsClient = commandsClient;
			Title = string.Format(Strings.ReplaceRootConstructionWindowTitle, productName);

			// CreateRows has to run first, because the selected row, CurrentRootText and Position
			// all read the old root row it returns.
			_rows = CreateRows(analysis.OldConstructions, Refresh, out _oldRootRow);
			_selectedRow = _oldRootRow;
			CurrentRootText = string.Format(Strings.ReplaceRootCurrentRoot, _oldRootRow.Name);
			Position = new RootPositionViewModel(_oldRootRow.Name, _oldRootRow.OldConstruction.PlacementInProduct, Refresh);
			Candidates = SortCandidates(analysis.NewRootCandidates);
			InsertionOwnersText = DescribeMappedInsertionOwners(analysis.InsertionOwners);
			SelectNewRootCommand = new DelegateAsyncCommand(
				candidate => SelectNewRootAsync((NewRootConstructionCandidate)candidate),
				true);
		}
		#endregion

		#region public
		public event PropertyChangedEventHandler? PropertyChanged;
		public string Title { get; }
		public string CurrentRootText { get; }
		/// <summary>Варианты нового корня, упорядоченные по виду и имени изделия.</summary>
		public IReadOnlyList<NewRootConstructionCandidate> Candidates { get; }
		/// <summary>Выбранный вариант нового корня; задаётся командой выбора.</summary>
		public NewRootConstructionCandidate? SelectedCandidate { get; private set; }
		/// <summary>Команда выбора корня: аргументом — вариант из <see cref="Candidates"/> или <see langword="null"/>
		/// для снятия выбора.</summary>
		public ICommand SelectNewRootCommand { get; }
		public bool IsNewTreeLoading =>
			_newTreeState == NewTreeState.Loading;
		//===========================================================================================
		/// <summary>Строки таблицы по иерархии старого дерева.</summary>
		public IReadOnlyList<ReplacementRowViewModel> Rows =>
			this._rows;
		/// <summary>Строка, чьи варианты показываются в панели справа.</summary>
		public ReplacementRowViewModel? SelectedRow
		{
			get => this._selectedRow;
			set
			{
				this._selectedRow = value!;
				OnPropertyChanged(nameof(this.SelectedRow));
			}
		}
		public bool IsNewTreeShown =>
			this._newTreeState == NewTreeState.Shown;
		//===========================================================================================
		/// <summary>Старый корень, координаты и способ ввода и пересчитываемая вставка в выбранный корень.</summary>
		public RootPositionViewModel Position { get; }
		/// <summary>Пояснение о владельцах вставок переставляемых объектов; пустое, когда его нет.</summary>
		public string InsertionOwnersText { get; }
		public bool IsInsertionOwnersNoticeShown =>
			this.InsertionOwnersText.Length > 0;
		/// <summary>
		/// Empty while nothing is chosen or the tree is loading, the error text after a failed
		/// read, and the pair counts once the tree is shown.
		/// </summary>
		public string SummaryText =>
			this._newTreeState switch
			{
				NewTreeState.NotChosen or NewTreeState.Loading => string.Empty,
				NewTreeState.Failed => this._newTreeErrorText,
				NewTreeState.Shown => this.DescribeShownTreeSummary(),
				_ => throw new InvalidOperationException("Every state of the new tree is described"),
			};
		public bool IsSummaryError =>
			this._newTreeState switch
			{
				NewTreeState.NotChosen or NewTreeState.Loading => false,
				NewTreeState.Failed => true,
				NewTreeState.Shown => this.HasErrorRows(),
				_ => throw new InvalidOperationException("Every state of the new tree is described"),
			};
		/// <summary>
		/// BuildCommand checks this same condition, so the command can only be built from a shown
		/// tree whose rows all have a non-error status.
		/// </summary>
		public bool CanReplace =>
			this._newTreeState == NewTreeState.Shown &&
			!this.HasErrorRows();
		#endregion

		#region public methods
		/// <summary>Команда замены по выбранным сопоставлениям строк. Доступна только когда
		/// <see cref="CanReplace"/>.</summary>
		public ReplaceRootConstructionCommand BuildCommand()
		{
			// Shown is reached only after a non-null candidate is chosen, and clearing the choice
			// resets the state to NotChosen, so SelectedCandidate is set past this check.
			Guard.ThrowIf.Precondition.Failed(
				this.CanReplace,
				"The root construction is replaced only when every row allows it");
			var placesByObject = ConstantDictionary.CreateBuilder<ProductInstanceId, NewTreePlace>(this._rows.Length);
			// Only rows with a chosen pair are added, keyed by the old object's id. Rows left
			// without a pair are absent from the dictionary rather than mapped to an empty place.
			foreach (var row in this._rows)
			{
				if (row.TryGetPair(out var pair))
				{
					placesByObject.Add(row.OldConstruction.Id, pair.Place);
				}
			}
			return new ReplaceRootConstructionCommand(
				this._productId,
				this.SelectedCandidate!.ProductId,
				placesByObject.MoveToConstant(),
				this.Position.CommandPlacement);
		}
		#endregion

		#region private methods
		/// <summary>Сводка готового дерева: число связанных объектов, которые переносятся, и тех, что остаются
		/// без сопоставления.</summary>
		private string DescribeShownTreeSummary()
		{
			// Any row in error replaces the counts with the cannot-replace text.
			if (this.HasErrorRows())
			{
				return Strings.ReplaceRootCannotReplace;
			}
			// Counts are sums of BoundObjectCount, not numbers of rows. For example, a paired row
			// with 3 bound objects and an unpaired row with 2 give moved 3 and unbound 2, so the
			// text with the unbound count is used. With unbound 0 only the moved text is returned.
			int moved = 0;
			int unbound = 0;
			foreach (var row in this._rows)
			{
				if (row.TryGetPair(out _))
				{
					moved += row.OldConstruction.BoundObjectCount;
				}
				else
				{
					unbound += row.OldConstruction.BoundObjectCount;
				}
			}
			var movedText = StringsCountedNouns.Format(moved, "ReplaceRootSummaryMovedCounted");
			return unbound <= 0
				? movedText
				: string.Format(Strings.ReplaceRootSummaryWithUnbound, movedText, unbound);
		}
		private static ReplacementRowViewModel[] CreateRows(
			ReadOnlyList<RootConstructionReplacementAnalysis.OldConstruction> oldConstructions,
			Action onPairChosen,
			out ReplacementRowViewModel oldRootRow)
		{
			// The root is the row whose id has an empty context. If several rows match, the last
			// one wins. If none matches, the invariant throws.
			var rows = new ReplacementRowViewModel[oldConstructions.Count];
			ReplacementRowViewModel? root = null;
			for (var i = 0; i < rows.Length; i++)
			{
				var row = new ReplacementRowViewModel(oldConstructions[i], onPairChosen);
				rows[i] = row;
				if (row.OldConstruction.Id.IsContextEmpty)
				{
					root = row;
				}
			}
			Guard.ThrowIf.Invariant.Failed(root is not null, "The old tree contains its root");
			oldRootRow = root!;
			// The returned array is in tree order, keyed by id and owner, then by name and by Z
			// translation. oldRootRow still refers to the same row object after sorting.
			return ConstructionTreeOrder.Sort(
				(ReadOnlyList<ReplacementRowViewModel>)rows,
				row => row.OldConstruction.Id,
				row => GetOwnerId(row.OldConstruction.Id),
				row => row.Name,
				row => row.OldConstruction.PlacementInProduct.Translation.Z);
		}
		/// <summary>Владелец объекта в изделии; у корня владельца нет.</summary>
		private static ProductInstanceId? GetOwnerId(ProductInstanceId constructionId) =>
			constructionId.IsContextEmpty ? null : constructionId.GetBottomInstanceId();
		/// <summary>Варианты по виду, затем по имени изделия.</summary>
		private static NewRootConstructionCandidate[] SortCandidates(ReadOnlyList<NewRootConstructionCandidate> candidates)
		{
			// Sorts a copy, so the analysis list keeps its own order.
			var result = candidates.ToArray();
			Array.Sort(
				result,
				(left, right) => ConstructionKindThenNameOrder.Compare(left.Kind, left.ProductName, right.Kind, right.ProductName));
			return result;
		}
		/// <summary>Названия отображённых владельцев в кавычках единым списком по алфавиту; пусто, если таких нет.</summary>
		private static string DescribeMappedInsertionOwners(
			ReadOnlyList<RootConstructionReplacementAnalysis.InsertionOwner> insertionOwners)
		{
			// Unmapped owners are skipped. For example, a mapped owner A and an unmapped owner B
			// yield a notice naming only A, quoted. With no mapped owners the text is empty, which
			// hides the notice.
			var names = new List<string>(insertionOwners.Count);
			foreach (var owner in insertionOwners)
			{
				if (owner.IsMapped)
				{
					names.Add(owner.Name);
				}
			}
			if (names.Count == 0)
			{
				return string.Empty;
			}
			names.Sort(DisplayNameComparer.Instance);
			var quotedNames = names.Select(name => Eldeza.Constructions.ClientLogic.Resources.Strings.QuotedName(name));
			return string.Format(
				Strings.ReplaceRootInsertionOwners,
				string.Join(ListSeparator, quotedNames));
		}
		/// <summary><see langword="null"/> снимает выбор; устаревшие ответы сервера отбрасываются.
		/// Продолжения после «await» возвращаются в поток интерфейса: «ConfigureAwait(true)» явный.</summary>
		private async Task SelectNewRootAsync(NewRootConstructionCandidate? candidate)
		{
			// Reference comparison, so picking the same instance again, or clearing an already
			// cleared choice, does nothing.
			if (ReferenceEquals(this.SelectedCandidate, candidate))
			{
				return;
			}
			this.SelectedCandidate = candidate;
			// The number is taken before the await and compared after it. If candidate X gets
			// number 1 and Y gets number 2 before X's reply arrives, X's reply sees 1 ≠ 2 and is
			// dropped.
			var requestNumber = ++this._newTreeRequestNumber;
			this._pairs = null;
			this._newTreeErrorText = string.Empty;
			this._newTreeState = candidate is null ? NewTreeState.NotChosen : NewTreeState.Loading;
			//Варианты прежнего дерева больше не показываются
			foreach (var row in this._rows)
			{
				row.HideChoice();
			}
			//Все свойства меняются разом
			OnPropertyChanged(string.Empty);
			if (candidate is null)
			{
				return;
			}
			var analyzeCommand = new AnalyzeNewRootConstructionCommand(this._productId, candidate.ProductId);
			var result = await this._commandsClient.ExecuteCommandAsync(analyzeCommand).ConfigureAwait(true);
			if (requestNumber != this._newTreeRequestNumber)
			{
				return;
			}
			// On failure an empty error list falls back to the generic cannot-read text. Otherwise
			// the error texts are joined one per line.
			if (result.TryGetFallibleCommandOutput(out var errorTexts, out var analysis))
			{
				this.ShowChoices(analysis);
			}
			else
			{
				this._newTreeErrorText = errorTexts.Count == 0
					? Strings.CannotReadConstructionTree
					: string.Join(Environment.NewLine, errorTexts);
				this._newTreeState = NewTreeState.Failed;
			}
			OnPropertyChanged(string.Empty);
		}
		/// <summary>Новое дерево готово: строкам показываются варианты мест и предложенные сопоставления.</summary>
		private void ShowChoices(NewRootConstructionAnalysis newTree)
		{
			// _pairs and the Shown state are set before anything else, because the Refresh call at
			// the end returns early unless the state is Shown, and Refresh reads _pairs.
			var pairs = new ReplacementPairs(newTree);
			this._pairs = pairs;
			this._newTreeState = NewTreeState.Shown;
			var places = SortPlaces(newTree.NewPlaces, out var placeIndexByPlace);
			var displayNames = GetDisplayNames(places);
			// This one array is shared by all unmapped rows. Index 0 is the no-pair option, and
			// the place at sorted index i sits at index i + 1. Every place in it is marked
			// allowed.
			var options = new PairOptionViewModel[places.Length + 1];
			options[0] = PairOptionViewModel.NoPair();
			for (var i = 0; i < places.Length; i++)
			{
				var place = places[i];
				options[i + 1] = PairOptionViewModel.Place(place, displayNames[i], place.Path.Depth - 1, true);
			}
			foreach (var row in this._rows)
			{
				var oldConstruction = row.OldConstruction;
				var mapped = oldConstruction.MappedInstanceNames.Count > 0;
				// Mapped rows get their own array with no no-pair option, so their offset is 0.
				// Unmapped rows use the shared array with offset 1. A place suggested at sorted
				// index 2 selects option 3 for an unmapped row and option 2 for a mapped one. A
				// mapped row with no suggestion starts with nothing selected.
				var rowOptions = mapped ? CreateOptionsOfSameProduct(oldConstruction, places, displayNames) : options;
				//У сопоставленных объектов варианта «нет сопоставления» нет
				var noPairOffset = mapped ? 0 : 1;
				var rowSelected = mapped ? null : options[0];
				if (pairs.TrySuggest(oldConstruction, out var suggestedPlace))
				{
					rowSelected = rowOptions[noPairOffset + placeIndexByPlace[suggestedPlace.Place]];
				}
				row.ShowChoice(rowOptions, rowSelected);
			}
			// Position is reset before Refresh so that the base point is recomputed from the old
			// root's new pair.
			this.Position.ResetToOldRoot();
			this.Refresh();
		}
		#endregion

		#region private methods
		/// <summary>Места упорядочены по иерархии нового дерева, как и строки старого.
		/// В <paramref name="placeIndexByPlace"/> — позиция места в упорядоченном списке.</summary>
		private static NewRootConstructionAnalysis.NewPlace[] SortPlaces(
			ReadOnlyList<NewRootConstructionAnalysis.NewPlace> newPlaces,
			out ConstantDictionary<NewTreePlace, int> placeIndexByPlace)
		{
			// Uses the same tree-order keys as the rows. The index map lets a suggested place be
			// turned into its option index in ShowChoices.
			var sorted = ConstructionTreeOrder.Sort(
				newPlaces,
				place => place.Place,
				place => GetOwnerPlace(place.Place),
				place => place.Path.Name,
				place => place.PlacementInNewRoot.Translation.Z);
			var indexes = ConstantDictionary.CreateBuilder<NewTreePlace, int>(sorted.Length);
			for (var i = 0; i < sorted.Length; i++)
			{
				indexes.Add(sorted[i].Place, i);
			}
			placeIndexByPlace = indexes.MoveToConstant();
			return sorted;
		}
		/// <summary>Место владельца; у места нового корня владельца нет.</summary>
		private static NewTreePlace? GetOwnerPlace(NewTreePlace place)
		{
			// A place with an id in the new-root product is owned by the new root when the id's
			// context is empty, and otherwise by its bottom instance. A place without such an id
			// gets no owner.
			return place.TryGetIdInNewRootProduct(out var id)
				? id.IsContextEmpty ? NewTreePlace.NewRoot : NewTreePlace.InNewRoot(id.GetBottomInstanceId())
				: null;
		}
		private static string[] GetDisplayNames(NewRootConstructionAnalysis.NewPlace[] places)
		{
			var names = new ConstructionPath[places.Length];
			for (var i = 0; i < places.Length; i++)
			{
				names[i] = places[i].Path;
			}
			var displayNames = new string[places.Length];
			for (var i = 0; i < places.Length; i++)
			{
				// Each display name is computed against the full list of paths, not from its own
				// path alone.
				displayNames[i] = names[i].GetDisplayName(names);
			}
			return displayNames;
		}
		/// <summary>Варианты для сопоставленного объекта: все места, каждое со своим признаком допустимости,
		/// без варианта «нет сопоставления».</summary>
		private static PairOptionViewModel[] CreateOptionsOfSameProduct(
			RootConstructionReplacementAnalysis.OldConstruction oldConstruction,
			NewRootConstructionAnalysis.NewPlace[] places,
			string[] displayNames)
		{
			var options = new PairOptionViewModel[places.Length];
			for (var i = 0; i < places.Length; i++)
			{
				var place = places[i];
				// Unlike the shared options, each place here is marked allowed only if
				// ReplacementPairs.IsAllowed accepts it for this object.
				options[i] = PairOptionViewModel.Place(
					place,
					displayNames[i],
					place.Path.Depth - 1,
					ReplacementPairs.IsAllowed(oldConstruction, place));
			}
			return options;
		}
		private void Refresh()
		{
			//Пока новое дерево не показано, обновлять нечего
			if (this._newTreeState != NewTreeState.Shown)
			{
				return;
			}
			//Базовая точка ввода — место, сопоставленное корню старого дерева
			NewRootConstructionAnalysis.NewPlace? rootPair = this._oldRootRow.TryGetPair(out var oldRootPair) ? oldRootPair : null;
			// rootPair is null when the old root row has no pair.
			this.Position.SetRootPair(rootPair);
			var basePoint = this.Position.NewRootPlacement;
			var pairList = new List<(RootConstructionReplacementAnalysis.OldConstruction, NewRootConstructionAnalysis.NewPlace)>(this._rows.Length);
			foreach (var row in this._rows)
			{
				if (row.TryGetPair(out var place))
				{
					pairList.Add((row.OldConstruction, place));
				}
			}
			// Overrides are collected from all current pairs before any remark is built, so each
			// row's remarks see the whole mapping.
			var overrides = PairValueOverrides.Collect(pairList);
			//Пояснения каждой строки
			foreach (var row in this._rows)
			{
				var oldConstruction = row.OldConstruction;
				NewRootConstructionAnalysis.NewPlace? place = row.TryGetPair(out var chosen) ? chosen : null;
				// _pairs is non-null here, because it is set together with the Shown state and
				// cleared only when the state leaves Shown.
				var hasAllowed = this._pairs!.HasAllowedPlace(oldConstruction);
				var remarks = ReplacementRowDetails.Describe(oldConstruction, place, hasAllowed, basePoint, overrides);
				row.ShowRemarks(remarks);
			}
			// The summary, its error flag and CanReplace are derived from row statuses, so they
			// are raised after the remarks are shown.
			OnPropertyChanged(nameof(this.SummaryText));
			OnPropertyChanged(nameof(this.IsSummaryError));
			OnPropertyChanged(nameof(this.CanReplace));
		}
		private bool HasErrorRows()
		{
			foreach (var row in this._rows)
			{
				if (row.Status == ReplacementRowStatus.Error)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// CallerMemberName supplies the calling property's name. The string.Empty passed in
		/// SelectNewRootAsync overrides it and refreshes every binding.
		/// </summary>
		private void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		#endregion

		#region nested types
		private enum NewTreeState
		{
			NotChosen = 0,
			Loading = 1,
			Failed = 2,
			Shown = 3,
		}
		#endregion
	}
}
