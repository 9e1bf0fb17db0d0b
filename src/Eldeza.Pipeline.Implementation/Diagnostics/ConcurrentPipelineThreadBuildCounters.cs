using System.Diagnostics.CodeAnalysis;
using Prisarix.Common.Guard.Extensions;


namespace Eldeza.Pipeline.Implementation.Diagnostics;


/// <summary>
/// Счётчики построений одного потока: стек фреймов вызовов построения этого потока и накопленные
/// с прошлого слияния времена его построений.
/// </summary>
internal sealed class ConcurrentPipelineThreadBuildCounters
{
	/// <summary>
	/// Максимальное число построений с наибольшим собственным временем, которое хранит поток между
	/// двумя слияниями.
	/// </summary>
	private const int ThreadLongestBuildCount = ConcurrentPipelineWorkCountersRegistry.LongestBuildCount;


	/// <summary>
	/// Порог учёта ожидания замка построения, равный десяти микросекундам в тиках <see cref="System.Diagnostics.Stopwatch"/>.
	/// Более короткое ожидание в счётчик ожидания не относится.
	/// </summary>
	private static readonly long MinCountedLockWaitTicks = System.Diagnostics.Stopwatch.Frequency / 100_000;


	/// <summary>
	/// Фрейм одного вызова построения этого потока. Вызов встаёт в стек фреймов потока до взятия
	/// замка построения, так что время его запроса замка нужно отметить отдельно от начала.
	/// </summary>
	/// <param name="startedTimestamp"> Отметка времени начала вызова построения. </param>
	private struct Frame(long startedTimestamp)
	{
		/// <summary>
		/// Отметка времени начала вызова построения.
		/// </summary>
		public long StartedTimestamp { get; } = startedTimestamp;

		/// <summary>
		/// Отметка времени получения замка построения или <see langword="null"/>, если получение
		/// замка не отмечалось.
		/// </summary>
		public long? LockedTimestamp { get; set; }

		/// <summary>
		/// Отметка времени начала действия построения или <see langword="null"/>, если действие
		/// построения не начиналось.
		/// </summary>
		public long? BuildStartedTimestamp { get; set; }

		/// <summary>
		/// Суммарное время вложенных вызовов построений, закрывшихся внутри этого вызова, в тактах
		/// секундомера.
		/// </summary>
		public long ChildrenTicks { get; set; }

		/// <summary>
		/// Значение <see cref="ChildrenTicks"/> на начало действия построения, чтобы взять частное
		/// время действия без времени вложенных вызовов, закрывшихся внутри этого действия.
		/// </summary>
		public long ChildrenTicksBeforeBuild { get; set; }
	}


	/// <summary>
	/// Время одного построения блока, самого долгого у этого потока между двумя слияниями.
	/// </summary>
	/// <param name="Block"> Блок, построение которого занимало время. </param>
	/// <param name="Input"> Входной объект построения. </param>
	/// <param name="OwnTicks"> Частное время построения. </param>
	/// <param name="InclusiveTicks"> Валовое время построения. </param>
	internal readonly record struct LongBuild(
		ConcurrentPipelineBlockWorkCounters Block,
		object Input,
		long OwnTicks,
		long InclusiveTicks
	)
	{
		/// <summary>
		/// Порядок с наиболее долгим по частному времени построением в голове.
		/// </summary>
		public static readonly IComparer<LongBuild> LongestOwnTimeFirst =
			Comparer<LongBuild>.Create(
				(left, right) => right.OwnTicks.CompareTo(left.OwnTicks)
			);
	}


	/// <summary>
	/// Время построений одного блока.
	/// </summary>
	/// <param name="BuildCount"> Число построений. </param>
	/// <param name="OwnTicks"> Частное время действий построений. </param>
	/// <param name="LockWaitTicks"> Суммарное время ожиданий замка построений. </param>
	internal readonly record struct BlockBuilds(
		long BuildCount,
		long OwnTicks,
		long LockWaitTicks
	)
	{
		/// <summary>
		/// Суммирует две оценки времени построений одного блока.
		/// </summary>
		/// <param name="other"> Прибавляемое время. </param>
		/// <returns> Суммарное время. </returns>
		public BlockBuilds Add(BlockBuilds other)
		{
			return new BlockBuilds(
				BuildCount + other.BuildCount,
				OwnTicks + other.OwnTicks,
				LockWaitTicks + other.LockWaitTicks
			);
		}
	}


	/// <summary>
	/// Each counter belongs to exactly one registry; the registry checks Owner to tell whether the
	/// thread-static cache points to its own counters or to another registry's.
	/// </summary>
	public ConcurrentPipelineThreadBuildCounters(ConcurrentPipelineWorkCountersRegistry owner)
	{
		ThrowIf.Argument.IsNull(owner, nameof(owner));
		Owner = owner;
	}


	/// <summary>
	/// Реестр, владеющий этими счётчиками потока.
	/// </summary>
	public ConcurrentPipelineWorkCountersRegistry Owner { get; }


	/// <summary>
	/// Открывает фрейм вызова построения и возвращает его глубину.
	/// </summary>
	public int Enter()
	{
		// The frame stack grows by doubling, starting from 16 frames, so nesting depth is
		// unbounded and a resize happens only when a new frame would not fit.
		if (_depth == _frames.Length)
		{
			Array.Resize(ref _frames, _frames.Length * 2);
		}

		_frames[_depth] = new Frame(System.Diagnostics.Stopwatch.GetTimestamp());
		// The returned value is the frame's index; callers must pass it back to OnLocked,
		// OnBuildStarted and Exit, and frames must close in reverse order of opening.
		return _depth++;
	}


	/// <summary>
	/// Отмечает получение замка построения на открытом фрейме.
	/// </summary>
	/// <param name="depth"> Глубина фрейма. </param>
	public void OnLocked(int depth)
	{
		// Without this mark, Exit counts the whole call up to its finish as lock wait.
		_frames[depth].LockedTimestamp = System.Diagnostics.Stopwatch.GetTimestamp();
	}


	/// <summary>
	/// Отмечает начало действия построения на открытом фрейме и запоминает время вложенных вызовов,
	/// закрывшихся до этой минуты, чтобы частное время отделило их от валового.
	/// </summary>
	/// <param name="depth"> Глубина фрейма. </param>
	public void OnBuildStarted(int depth)
	{
		ref Frame frame = ref _frames[depth];
		frame.BuildStartedTimestamp = System.Diagnostics.Stopwatch.GetTimestamp();
		// Children closed before the build action began are excluded from the action's own time;
		// only those closed during the action are subtracted in Exit.
		frame.ChildrenTicksBeforeBuild = frame.ChildrenTicks;
	}


	/// <summary>
	/// Закрывает фрейм после выхода из метода построения, относит время построения и ожидания замка
	/// в счётчики потока по блоку и прибавляет время вызова к вложенному времени внешнего фрейма.
	/// </summary>
	/// <typeparam name="TInput"> Тип входного объекта построения. </typeparam>
	/// <param name="depth"> Глубина фрейма. </param>
	/// <param name="block"> Счётчики блока. </param>
	/// <param name="input"> Входной объект построения. </param>
	public void Exit<TInput>(int depth, ConcurrentPipelineBlockWorkCounters block, TInput input)
	{
		ThrowIf.Argument.IsNull(block, nameof(block));
		ThrowIf.Argument.IsNull(input, nameof(input));

		long finishedTimestamp = System.Diagnostics.Stopwatch.GetTimestamp();
		Frame frame = _frames[depth];
		// Resetting the depth to this frame's index also drops any deeper frames left open, so the
		// next Enter reuses this slot.
		_depth = depth;

		// Небольшое ожидание замка построения — обычное справедливое получение, его не относят
		// счётчику ожидания, чтобы не размывать временем получения замка пиковое ожидание,
		// по которому судят о перегрузке.
		long waitTicks = (frame.LockedTimestamp ?? finishedTimestamp) - frame.StartedTimestamp;
		// The wait runs from the frame start to the lock mark, or to the finish if the lock was
		// never marked. With a 10 MHz stopwatch the threshold is 100 ticks, so a 99-tick wait
		// counts as zero.
		long countedWaitTicks = waitTicks >= MinCountedLockWaitTicks ? waitTicks : 0;

		if (frame.BuildStartedTimestamp is { } buildStarted)
		{
			long inclusiveTicks = finishedTimestamp - buildStarted;
			// Example: the action lasts 1000 ticks, and children adding 300 ticks close during it;
			// own time is 700. Children that closed earlier are not subtracted.
			long ownTicks = inclusiveTicks - (frame.ChildrenTicks - frame.ChildrenTicksBeforeBuild);
			Record(block, new BlockBuilds(1, ownTicks, countedWaitTicks), inclusiveTicks, input);
		}
		else if (countedWaitTicks > 0)
		{
			// A call that never started its action still reports a counted lock wait, with zero
			// builds, and never enters the longest list.
			Record(block, new BlockBuilds(0, 0, countedWaitTicks), 0, input);
		}

		// The parent receives this call's full time including its lock wait, measured again after
		// recording so that the recording cost is charged to the parent as well.
		if (depth > 0)
		{
			_frames[depth - 1].ChildrenTicks +=
				System.Diagnostics.Stopwatch.GetTimestamp() - frame.StartedTimestamp;
		}
	}


	/// <summary>
	/// Переносит накопленные с прошлого слияния времена построений потока в переданные коллекции и
	/// очищает их.
	/// </summary>
	/// <param name="blockBuilds"> Словарь времён построений по блокам. </param>
	/// <param name="longestBuilds"> Список построений с наибольшим собственным временем. </param>
	public void MoveBuildsTo(
		Dictionary<ConcurrentPipelineBlockWorkCounters, BlockBuilds> blockBuilds,
		BoundedSortedList<LongBuild> longestBuilds
	)
	{
		ThrowIf.Argument.IsNull(blockBuilds, nameof(blockBuilds));
		ThrowIf.Argument.IsNull(longestBuilds, nameof(longestBuilds));

		// Recording from the owning thread and merging from the collecting thread share this lock;
		// clearing inside it means no build is lost or counted twice between two merges.
		lock (_syncRoot)
		{
			foreach ((ConcurrentPipelineBlockWorkCounters key, BlockBuilds value) in _blockBuilds)
			{
				// Several threads can report the same block, so their totals are added rather than
				// overwritten.
				blockBuilds[key] = blockBuilds.TryGetValue(key, out BlockBuilds total)
					? total.Add(value)
					: value;
			}

			// The target list is bounded, so only the longest builds across all threads remain.
			longestBuilds.AddRange(_longestBuilds);

			_blockBuilds.Clear();
			_longestBuilds.Clear();
		}
	}


	/// <summary>
	/// Принимает время построения в счётчики потока по блоку и, если построение среди самых долгих,
	/// в список самых долгих построений потока.
	/// </summary>
	private void Record<TInput>(
		ConcurrentPipelineBlockWorkCounters block,
		BlockBuilds builds,
		long inclusiveTicks,
		TInput input
	)
	{
		lock (_syncRoot)
		{
			// A missing block yields a default value with zero counts, so the first record simply
			// stores the build.
			_blockBuilds.TryGetValue(block, out BlockBuilds current);
			_blockBuilds[block] = current.Add(builds);

			if (builds.BuildCount > 0 && IsAmongLongestBuilds(builds.OwnTicks))
			{
				_longestBuilds.Add(new LongBuild(block, input!, builds.OwnTicks, inclusiveTicks));
			}
		}
	}


	/// <summary>
	/// Попадает ли построение с указанным частным временем в число самых долгих построений потока.
	/// </summary>
	private bool IsAmongLongestBuilds(long ownTicks)
	{
		// The list is sorted longest first, so the last item is the shortest kept; a build ties
		// with it and is skipped once the list is full.
		return _longestBuilds.Items is var items
			   && (items.Count < ThreadLongestBuildCount
				   || ownTicks > items[^1].OwnTicks);
	}


	/// <summary>
	/// Глубина фрейма следующего вызова построения.
	/// </summary>
	private int _depth;


	/// <summary>
	/// Сериализует запись построений потока и их перенос при слиянии.
	/// </summary>
	private readonly object _syncRoot = new();


	/// <summary>
	/// Время построений этого потока по блокам с прошлого слияния.
	/// </summary>
	private readonly Dictionary<ConcurrentPipelineBlockWorkCounters, BlockBuilds>
		_blockBuilds = [];


	/// <summary>
	/// Построения этого потока с наибольшим собственным временем с прошлого слияния — не более
	/// <see cref="ThreadLongestBuildCount"/>.
	/// </summary>
	private readonly BoundedSortedList<LongBuild> _longestBuilds = new(
		ThreadLongestBuildCount,
		LongBuild.LongestOwnTimeFirst
	);


	/// <summary>
	/// Стек фреймов вызовов построения этого потока.
	/// </summary>
	private Frame[] _frames = new Frame[16];
}
