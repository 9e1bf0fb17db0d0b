using Eldeza.CollectionsObjectPools;
using Eldeza.Functional;
using Prisarix.Extensions;
using System.Collections.Concurrent;

namespace Eldeza.Pipeline.BasicBlocks;

/// <summary>
/// Defines the base class for the blocks that compose the result of a block by applying
/// a deterministic calculation block to every value of a collection of a dependent block.
/// </summary>
/// <typeparam name="TInput">The type of the argument of the calculation this block provides.</typeparam>
/// <typeparam name="TIntermediate">The type of the items of the intermediate collection forming the input of the second block.</typeparam>
/// <typeparam name="TOutput">The type of the items of the collection provided by this block.</typeparam>
public abstract class ConcurrentListAggregationBlock<TInput, TIntermediate, TOutput> : IConcurrentListAggregationBlock<TInput, TIntermediate, TOutput>
	where TInput : notnull
	where TIntermediate : notnull
	where TOutput : notnull
{
	#region Constant data.

	/// <summary>
	/// The smallest composition whose result is maintained incrementally.
	/// Below it the result is built from all the members each time, which is cheaper than maintaining the state.
	/// </summary>
	private const int MinMemberCountForIncrementalBuild = 256;

	#endregion Constant data.

	#region Dependent block

	private readonly IDependency<IConcurrentCalculationBlock<TInput, IReadOnlyCollection<TIntermediate>>> _firstDependency;

	#endregion Dependent block

	#region Dependent block

	private readonly IDependency<IConcurrentCalculationBlock<TIntermediate, Optional<TOutput>>> _secondDependency;

	#endregion Dependent block

	#region Invalidation mapping

	private readonly Func<IReadOnlyCollection<TIntermediate>, IEnumerable<TInput>> _originalInputSelector;

	#endregion Invalidation mapping

	#region Incremental state

	private readonly ConcurrentDictionary<TInput, AggregationState> _states = new();

	#endregion Incremental state

	#region Shared change journal

	private readonly ChangeJournal _changeJournal = new();

	#endregion Shared change journal

	#region Construction

	/// <summary>
	/// Creates a new instance of this class.
	/// </summary>
	/// <param name="firstDependency">The block providing the input collections consumed by the block for further transformation.</param>
	/// <param name="secondDependency">
	/// The block of the values of which the result of this block is composed. For each value of <paramref name="firstDependency"/>
	/// it produces a list which changes do not have to imply changes in its parent.
	/// </param>
	/// <param name="originalInputSelector">A function selecting the input of <paramref name="firstDependency"/> an intermediate value belongs to.</param>
	protected ConcurrentListAggregationBlock(IDependency<IConcurrentCalculationBlock<TInput, IReadOnlyCollection<TIntermediate>>> firstDependency,
		IDependency<IConcurrentCalculationBlock<TIntermediate, Optional<TOutput>>> secondDependency,
		Func<IReadOnlyCollection<TIntermediate>, IEnumerable<TInput>> originalInputSelector)
	{
		Guard.ThrowIf.Argument.IsNull(originalInputSelector);
		Guard.ThrowIf.Argument.IsNull(secondDependency);
		Guard.ThrowIf.Argument.IsNull(firstDependency);
		_firstDependency = firstDependency;
		_secondDependency = secondDependency;
		_originalInputSelector = originalInputSelector;
	}

	#endregion Construction

	#region Invalidation

	/// <inheritdoc />
	public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator,
		IOutputInvalidator<TInput> invalidator)
	{
		Guard.ThrowIf.Argument.IsNull(invalidator);
		Guard.ThrowIf.Argument.IsNull(changedInputsProvider);
		invalidator.InvalidateOutputs(changedInputsProvider.GetChangedInputs(_firstDependency));
		var changedMembers = changedInputsProvider.GetChangedInputs(_secondDependency);
		// An empty change is not journaled, which keeps the version unchanged and spares states a
		// pointless update.
		if (changedMembers.Count > 0)
		{
			_changeJournal.Append(changedMembers);
		}
		// A changed member is journaled before the inputs it belongs to are invalidated, so any
		// build of those inputs, even one starting right after the invalidation, replays it.
		invalidator.InvalidateOutputs(_originalInputSelector(changedMembers));
	}

	#endregion Invalidation

	#region Data building

	/// <inheritdoc />
	public IReadOnlyCollection<TOutput> BuildData(TInput input, Optional<IReadOnlyCollection<TOutput>> currentResult, IDependenciesEvaluator evaluator)
	{
		Guard.ThrowIf.Argument.IsNull(input);
		Guard.ThrowIf.Argument.IsNull(evaluator);
		var members = evaluator.GetData(_firstDependency, input);
		// Compositions smaller than the threshold never keep a state, so small inputs hold no
		// incremental memory.
		if (members.Count < MinMemberCountForIncrementalBuild)
		{
			// A small composition is cheaper to resolve completely and sheds any state left by the incremental build.
			_states.TryRemove(input, out _);
			return BuildFromAllMembers(members, currentResult, evaluator);
		}
		// One state per input is shared by concurrent builds of that input, which its own lock
		// serialises.
		var state = _states.GetOrAdd(input, _ => new AggregationState());
		try
		{
			return state.Build(members, currentResult, member => ReadMember(member, evaluator), _changeJournal);
		}
		catch
		{
			// The state may be left inconsistent, so it is dropped.
			_states.TryRemove(input, out _);
			throw;
		}
	}

	/// <summary>
	/// Resolves all the members at once and combines their results from the scratch.
	/// </summary>
	private IReadOnlyCollection<TOutput> BuildFromAllMembers(IReadOnlyCollection<TIntermediate> members, Optional<IReadOnlyCollection<TOutput>> currentResult,
		IDependenciesEvaluator evaluator)
	{
		using var buildingHandler = HashSetPool<TOutput>.Instance.GetHandler(out var buildingData);
		foreach (var member in members)
		{
			var read = ReadMember(member, evaluator);
			if (read.Value is var value && value.HasValue)
			{
				buildingData.Add(value.Value);
			}
		}
		// An equal rebuilt set returns the caller's instance, so an unchanged output is reported
		// as unchanged; a copy is needed since the pooled set is returned on disposal.
		return !currentResult.HasValue || !IsDataEqual(currentResult.Value, buildingData)
			? buildingData.ToHashSet()
			: currentResult.Value;
	}

	/// <summary>
	/// Reads the current value of a member, making a failed member known instead of failing the whole composition.
	/// </summary>
	private MemberRead ReadMember(TIntermediate member, IDependenciesEvaluator evaluator)
	{
		try
		{
			return new(evaluator.GetData(_secondDependency, member), IsFailed: false);
		}
		catch (DependencyEvaluationFailedException)
		{
			return new(Optional<TOutput>.None, IsFailed: true);
		}
	}

	#endregion Data building

	#region Prefetch / equality

	/// <inheritdoc />
	public void AskForPrefetch(TInput input, IPrefetcher evaluator)
	{
		Guard.ThrowIf.Argument.IsNull(input);
		Guard.ThrowIf.Argument.IsNull(evaluator);
		evaluator.AskForPrefetch(_firstDependency, input);
	}

	/// <inheritdoc />
	public bool IsDataEqual(IReadOnlyCollection<TOutput> left, IReadOnlyCollection<TOutput> right)
	{
		Guard.ThrowIf.Argument.IsNull(right);
		Guard.ThrowIf.Argument.IsNull(left);
		// Both arguments are expected to be hash sets built by this block; any other collection
		// type makes the cast throw.
		return ((HashSet<TOutput>)left).SetEquals(right);
	}

	#endregion Prefetch / equality

	#region Incremental state

	/// <summary>
	/// The result of the calculation exactly as it was last built, together with the last known value of every member.
	/// </summary>
	private sealed class AggregationState
	{
		private readonly object _syncRoot = new();
		private readonly Dictionary<TIntermediate, Optional<TOutput>> _values = new();
		private readonly HashSet<TIntermediate> _failedMembers = new();

		/// <summary>
		/// The composition the result currently reflects.
		/// </summary>
		private IReadOnlyCollection<TIntermediate>? _members;

		/// <summary>
		/// The last built result.
		/// </summary>
		private HashSet<TOutput>? _result;

		/// <summary>
		/// Whether the result and the composition hold the same sequence of items,
		/// in which case a single replacement is applied in place.
		/// </summary>
		private bool _isResultInMemberOrder;

		private int _membersWithValueCount;

		/// <summary>
		/// The version of the journal the reflected state is consistent with.
		/// </summary>
		private long _appliedJournalVersion;

		/// <summary>
		/// Makes the state reflect the given composition and returns its result.
		/// </summary>
		public IReadOnlyCollection<TOutput> Build(IReadOnlyCollection<TIntermediate> members, Optional<IReadOnlyCollection<TOutput>> currentResult,
			Func<TIntermediate, MemberRead> read, ChangeJournal journal)
		{
			Guard.ThrowIf.Argument.IsNull(journal);
			Guard.ThrowIf.Argument.IsNull(read);
			Guard.ThrowIf.Argument.IsNull(members);
			lock (_syncRoot)
			{
				// The current result is updated incrementally only when it is the very instance
				// this state produced; any other result, or none, forces a rebuild.
				return IsLastBuiltResult(currentResult) ? Update(members, currentResult, read, journal) : Rebuild(members, currentResult, read, journal);
			}
		}

		/// <summary>
		/// Indicates whether the <paramref name="currentResult"/> is the result this state built last.
		/// Only then may it and the changes it is known to have undergone be used to maintain the result in place.
		/// </summary>
		private bool IsLastBuiltResult(Optional<IReadOnlyCollection<TOutput>> currentResult)
		{
			// Reference equality is used because an equal but different set carries no guarantee
			// about the state behind it.
			return currentResult.HasValue && _result is not null && ReferenceEquals(_result, currentResult.Value);
		}

		/// <summary>
		/// Resolves the whole composition and composes the result from the scratch.
		/// Whatever was read before is discarded, which makes the state fully reflect <paramref name="members"/>.
		/// </summary>
		private IReadOnlyCollection<TOutput> Rebuild(IReadOnlyCollection<TIntermediate> members, Optional<IReadOnlyCollection<TOutput>> currentResult,
			Func<TIntermediate, MemberRead> read, ChangeJournal journal)
		{
			// The version is taken before reading, so changes reported while reading are replayed
			// on the next update instead of being lost.
			_appliedJournalVersion = journal.Version;
			_values.Clear();
			_values.EnsureCapacity(members.Count);
			_failedMembers.Clear();
			_membersWithValueCount = 0;
			_result = null;
			using var buildingHandler = HashSetPool<TOutput>.Instance.GetHandler(out var buildingData);
			foreach (var member in members)
			{
				// A member that appears more than once in a collection is read only once.
				if (_values.ContainsKey(member))
				{
					continue;
				}
				if (Store(member, read(member)) is var value && value.HasValue)
				{
					buildingData.Add(value.Value);
				}
			}
			_members = members;
			// Passing the caller's current result lets an unchanged rebuild return that same
			// instance.
			return CommitResult(buildingData, currentResult.HasValue ? (HashSet<TOutput>)currentResult.Value : null)!;
		}

		/// <summary>
		/// Accounts for the changes registered since the state was built and maintains the result in place.
		/// Members whose read changed the result are read again, while the rest are taken from the state as they are.
		/// Should the journal not reach back far enough, the whole composition is resolved again.
		/// </summary>
		private IReadOnlyCollection<TOutput> Update(IReadOnlyCollection<TIntermediate> members, Optional<IReadOnlyCollection<TOutput>> currentResult,
			Func<TIntermediate, MemberRead> read, ChangeJournal journal)
		{
			var previous = _result!;
			using var membersToRereadHandler = ListPool<TIntermediate>.Instance.GetHandler(out var membersToReread);
			if (!TryCollectMembersToReread(journal, membersToReread, out var journalVersion))
			{
				return Rebuild(members, currentResult, read, journal);
			}
			// The applied version moves forward before the rereads, so changes appended meanwhile
			// are replayed by the next build rather than skipped.
			_appliedJournalVersion = journalVersion;
			// The result has exactly as many items as members with a value only when no two
			// members share an output, which the in-place replacement relies on.
			var hadAllValues = _membersWithValueCount == previous.Count;
			var compositionChanged = false;
			if (!ReferenceEquals(members, _members))
			{
				compositionChanged = ApplyComposition(members, read);
			}
			// An in-place replacement is applicable only when the previous result is known to be the composed sequence itself and gains nothing.
			var isInMemberOrder = _isResultInMemberOrder && hadAllValues;
			using (ListPool<(TOutput Previous, TOutput Replacement)>.Instance.GetHandler(out var replacements))
			{
				var valuesChanged = false;
				foreach (var member in membersToReread)
				{
					// An entry of the journal may point to a member that has been removed since, which is ignored.
					if (!_values.TryGetValue(member, out var previousValue))
					{
						continue;
					}
					// Store also clears or records the failure of the member, so a member failing
					// again stays in the failed set for the next build.
					if (Store(member, read(member)) is var replacingValue && !previousValue.Equals(replacingValue))
					{
						valuesChanged = true;
						if (previousValue.HasValue && replacingValue.HasValue)
						{
							replacements.Add((previousValue.Value, replacingValue.Value));
						}
						else
						{
							// Either the output appears or disappears, which changes the set itself and requires composing it again.
							isInMemberOrder = false;
						}
					}
				}
				if (!compositionChanged && !valuesChanged)
				{
					// Returning the same instance lets the caller's identity check keep treating
					// it as the last built result.
					return previous;
				}
				// Replacements applied through Remove then Add keep a set valid only when no
				// replacement collides with an existing or another replacing item.
				if (isInMemberOrder && CanReplaceKeepingOrder(previous, replacements))
				{
					return ReplaceKeepingOrder(previous, replacements);
				}
				using var buildingHandler = HashSetPool<TOutput>.Instance.GetHandler(out var buildingData);
				CollectInMemberOrder(buildingData);
				return CommitResult(buildingData, previous)!;
			}
		}

		/// <summary>
		/// Collects the members that the changes known to the journal since the state was built are about,
		/// together with the members whose read failed before. A member removed since and added again is among the latter.
		/// </summary>
		private bool TryCollectMembersToReread(ChangeJournal journal, List<TIntermediate> membersToReread, out long journalVersion)
		{
			using var changedMembersHandler = HashSetPool<TIntermediate>.Instance.GetHandler(out var changedMembers);
			// The number of known values caps how many changed members are worth replaying before
			// a full rebuild is cheaper.
			if (!journal.TryCollectChangedSince(_appliedJournalVersion, _values.Count, changedMembers, out journalVersion))
			{
				return false;
			}
			foreach (var member in changedMembers)
			{
				if (_values.ContainsKey(member))
				{
					membersToReread.Add(member);
				}
			}
			// Failed members are reread on every build even without a journal entry, which is how
			// a failure is retried; the changed-set check avoids adding one twice.
			foreach (var member in _failedMembers)
			{
				if (!changedMembers.Contains(member))
				{
					membersToReread.Add(member);
				}
			}
			return true;
		}

		/// <summary>
		/// Makes the state contain exactly the members of <paramref name="members"/>, reading only the new ones
		/// when the new composition is reachable from the previous one through one or more additions and removals.
		/// </summary>
		private bool ApplyComposition(IReadOnlyCollection<TIntermediate> members, Func<TIntermediate, MemberRead> read)
		{
			var previous = _members;
			_members = members;
			_isResultInMemberOrder = false;
			if (!VersionedComposition.TryGetChangesSince(previous, members, out var composition))
			{
				ApplyWholeComposition(members, read);
				return true;
			}
			return ApplyCompositionChanges(composition, read);
		}

		/// <summary>
		/// Drops the members that left the composition and reads the ones that joined it.
		/// </summary>
		private bool ApplyCompositionChanges(IVersionedComposition<TIntermediate> composition, Func<TIntermediate, MemberRead> read)
		{
			var contentChanged = false;
			foreach (var member in composition.Removed)
			{
				// Only a removed member that had a value changes the result; one without a value
				// leaves the output set as it was.
				contentChanged |= Forget(member).HasValue;
			}
			foreach (var member in composition.Added)
			{
				// An added member already known is kept with its stored value and not read again.
				if (!_values.ContainsKey(member))
				{
					contentChanged |= Store(member, read(member)).HasValue;
				}
			}
			return contentChanged;
		}

		/// <summary>
		/// Reconciles the state with a composition that cannot be derived from the previous one by additions and removals:
		/// members that left it are forgotten, the ones that joined it are read, and the rest are kept untouched.
		/// </summary>
		private void ApplyWholeComposition(IReadOnlyCollection<TIntermediate> members, Func<TIntermediate, MemberRead> read)
		{
			using var membersHandler = HashSetPool<TIntermediate>.Instance.GetHandler(out var current);
			using var leftMembersHandler = ListPool<TIntermediate>.Instance.GetHandler(out var leftMembers);
			current.UnionWith(members);
			// Left members are gathered first, since removing from the dictionary while
			// enumerating its keys would throw.
			foreach (var member in _values.Keys)
			{
				if (!current.Contains(member))
				{
					leftMembers.Add(member);
				}
			}
			foreach (var member in leftMembers)
			{
				Forget(member);
			}
			foreach (var member in members)
			{
				if (!_values.ContainsKey(member))
				{
					Store(member, read(member));
				}
			}
		}

		/// <summary>
		/// Indicates whether none of the replacements adds an item that is already present or that another replacement adds as well.
		/// Only then does applying them in the listed order keep the result a valid set, without touching the rest of it.
		/// </summary>
		private static bool CanReplaceKeepingOrder(HashSet<TOutput> previous, List<(TOutput Previous, TOutput Replacement)> replacements)
		{
			using var replacementsHandler = HashSetPool<TOutput>.Instance.GetHandler(out var replacementItems);
			foreach (var (_, replacement) in replacements)
			{
				// A replacement value that is already present, or is coming to be in place of multiple previous values,
				// forces the result to be composed from the scratch.
				if (previous.Contains(replacement) || !replacementItems.Add(replacement))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Applies the changes to a fresh copy of the previous result, which keeps its order and comparer.
		/// </summary>
		private IReadOnlyCollection<TOutput> ReplaceKeepingOrder(HashSet<TOutput> previous, List<(TOutput Previous, TOutput Replacement)> replacements)
		{
			// The copy is not built from a shared pool, as it is kept by the state across builds
			// and the caller may keep it as well, so a pooled instance would share its fate with foreign ones.
			var result = new HashSet<TOutput>(previous, previous.Comparer);
			foreach (var (previousValue, replacementValue) in replacements)
			{
				result.Remove(previousValue);
				result.Add(replacementValue);
			}
			_result = result;
			return result;
		}

		/// <summary>
		/// Collects the known values in the order the composition lists their members, from the scratch.
		/// </summary>
		private void CollectInMemberOrder(HashSet<TOutput> output)
		{
			foreach (var member in _members!)
			{
				if (_values.TryGetValue(member, out var value) && value.HasValue)
				{
					output.Add(value.Value);
				}
			}
		}

		/// <summary>
		/// Turns the collected data into the result, reusing the previous one when the data did not change.
		/// The result is recorded as the block's one, so the identity comparison of its contract methods holds for it.
		/// </summary>
		private IReadOnlyCollection<TOutput> CommitResult(HashSet<TOutput> output, HashSet<TOutput>? previous)
		{
			if (previous is not null && previous.SetEquals(output))
			{
				_result = previous;
				// The reused set keeps its own order, so it counts as in member order only if it
				// enumerates exactly like the newly collected data.
				_isResultInMemberOrder = previous.SequenceEqual(output);
				return previous;
			}
			// The pooled set goes back to the pool when its handler is disposed, so the result
			// must be a separate copy.
			var result = output.ToHashSet();
			_result = result;
			_isResultInMemberOrder = true;
			return result;
		}

		/// <summary>
		/// Records the read value of the member and returns it.
		/// </summary>
		private Optional<TOutput> Store(TIntermediate member, MemberRead read)
		{
			var wasFailed = _failedMembers.Contains(member);
			// The value count is adjusted for the overwritten value before the new one is counted,
			// so rereading a member never counts it twice.
			if (_values.TryGetValue(member, out var previousValue) && previousValue.HasValue)
			{
				_membersWithValueCount--;
			}
			_values[member] = read.Value;
			if (read.Value.HasValue)
			{
				_membersWithValueCount++;
			}
			if (read.IsFailed)
			{
				_failedMembers.Add(member);
			}
			else if (wasFailed)
			{
				_failedMembers.Remove(member);
			}
			return read.Value;
		}

		/// <summary>
		/// Forgets the recorded value of the member and returns it, or none for a member that was not recorded.
		/// </summary>
		private Optional<TOutput> Forget(TIntermediate member)
		{
			// A forgotten member also leaves the failed set, so a removed member is not retried
			// until it rejoins the composition.
			_failedMembers.Remove(member);
			if (!_values.Remove(member, out var value))
			{
				return Optional<TOutput>.None;
			}
			if (value.HasValue)
			{
				_membersWithValueCount--;
			}
			return value;
		}
	}

	/// <summary>
	/// The outcome of reading the value a member contributes, separating the failed read from the absent value.
	/// </summary>
	private readonly record struct MemberRead(Optional<TOutput> Value, bool IsFailed);

	/// <summary>
	/// The changes the dependent block reported, kept so that the states can account for them.
	/// </summary>
	private sealed class ChangeJournal
	{
		#region Constant data.

		/// <summary>
		/// The number of changed members the journal keeps at most.
		/// </summary>
		private const int Capacity = 4096;

		#endregion Constant data.

		private readonly object _syncRoot = new();
		private readonly List<(long Version, TIntermediate[] Members)> _entries = new();

		private long _version;
		private long _oldestReadableVersion;
		private int _memberCount;

		/// <summary>
		/// The number of the most recent recorded invalidation.
		/// </summary>
		public long Version
		{
			get
			{
				lock (_syncRoot)
				{
					return _version;
				}
			}
		}

		/// <summary>
		/// Records a change.
		/// </summary>
		public void Append(IReadOnlyCollection<TIntermediate> changedMembers)
		{
			Guard.ThrowIf.Argument.IsNull(changedMembers);
			lock (_syncRoot)
			{
				_version++;
				if (changedMembers.Count > Capacity)
				{
					// Discarding the journal altogether forces the states to rebuild, which covers the change.
					_entries.Clear();
					_memberCount = 0;
					// With no entries left, every state applied before this version fails the
					// readable-version check and rebuilds.
					_oldestReadableVersion = _version;
					return;
				}
				// The members are copied, so later changes to the reported collection cannot alter
				// what the journal replays.
				_entries.Add((_version, changedMembers.ToArray()));
				_memberCount += changedMembers.Count;
				var discardedCount = 0;
				while (_memberCount > Capacity)
				{
					_memberCount -= _entries[discardedCount].Members.Length;
					// Each discarded entry moves the oldest readable version up to its own
					// version, so a state that applied exactly that version still reads only the
					// entries kept after it. Example: entries at versions 3, 4 and 5 hold 2000,
					// 2000 and 1000 members; appending 5 brings the count to 5000, entry 3 is
					// dropped, the count becomes 3000 and the oldest readable version becomes 3.
					_oldestReadableVersion = _entries[discardedCount].Version;
					discardedCount++;
				}
				_entries.RemoveRange(0, discardedCount);
			}
		}

		/// <summary>
		/// Collects all the members reported to change after the given version into <paramref name="changedMembers"/>.
		/// </summary>
		/// <returns>
		/// <see langword="false"/> when the journal does not reach that far back and also when collecting goes over the limit.
		/// </returns>
		public bool TryCollectChangedSince(long version, int maxChangedMemberCount, HashSet<TIntermediate> changedMembers,
			out long currentVersion)
		{
			Guard.ThrowIf.Argument.IsNull(changedMembers);
			lock (_syncRoot)
			{
				currentVersion = _version;
				// A state whose applied version is older than the oldest readable one may have
				// missed members from discarded entries, so it must rebuild.
				if (version < _oldestReadableVersion)
				{
					return false;
				}
				// Only the entries appended after the given version are unread.
				var firstUnreadEntry = _entries.Count;
				var unreadMemberCount = 0;
				// Entries are appended in increasing version order, so walking back from the end
				// stops at the first entry the caller has already applied.
				while (firstUnreadEntry > 0 && _entries[firstUnreadEntry - 1].Version > version)
				{
					firstUnreadEntry--;
					unreadMemberCount += _entries[firstUnreadEntry].Members.Length;
				}
				// Collecting more changed members than the state holds values would cost more than
				// a rebuild, so the caller is told to rebuild instead.
				if (unreadMemberCount > maxChangedMemberCount)
				{
					return false;
				}
				for (var entryIndex = firstUnreadEntry; entryIndex < _entries.Count; entryIndex++)
				{
					foreach (var member in _entries[entryIndex].Members)
					{
						changedMembers.Add(member);
					}
				}
				return true;
			}
		}
	}

	#endregion Incremental state
}
