using System.Diagnostics.CodeAnalysis;
using Eldeza.Pipeline.Diagnostics;
using Prisarix.Collections.WriteProtected.Constant.List;

using Prisarix.Common.Guard.Extensions;
using Prisarix.Common.Extensions;


namespace Eldeza.Pipeline.Implementation.Diagnostics;


/// <summary>
/// Реестр подсчётчиков работы для класса <see cref="EldezaConcurrentPipeline{TInput, TOutput}"/>.
/// </summary>
internal sealed class ConcurrentPipelineWorkCountersRegistry
	: IConcurrentPipelineWorkCounters
{
	#region Методы инициализации экземпляра

	public ConcurrentPipelineWorkCountersRegistry(int tactTopBlockCount)
	{
		// Zero is allowed and gives empty top lists; a negative value is rejected.
		if (tactTopBlockCount < 0)
		{
			throw new ArgumentOutOfRangeException(nameof(tactTopBlockCount), tactTopBlockCount, null);
		}

		_tactWave = new BoundedSortedList<PipelineBlockWave>(tactTopBlockCount, LongestInvalidationFirst);
		_tactTopBlockBuilds = new BoundedSortedList<PipelineBlockBuilds>(tactTopBlockCount, LongestOwnTimeFirst);
	}



	public ConcurrentPipelineBlockWorkCounters CreateBlockCounters(string blockName)
	{
		ThrowIf.Argument.IsNull(blockName, nameof(blockName));

		lock (_syncRoot)
		{
			// The block number is the index in the list before adding, so numbers are dense, start
			// at zero and follow creation order.
			var blockCounters = new ConcurrentPipelineBlockWorkCounters(blockName, _blockCounters.Count, this);
			_blockCounters.Add(blockCounters);

			return blockCounters;
		}
	}

	#endregion


	#region Методы IConcurrentPipelineWorkCounters


	public PipelineWorkTotals GetTotals()
	{
		PipelineWorkTotals totals = default;

		// The snapshot is taken under the lock, but the summing runs outside it; blocks created
		// afterwards do not appear.
		foreach (PipelineBlockWork blockWork in GetBlockWork().AsEnumerable())
		{
			PipelineWorkTotals blockTotals = blockWork.Work;

			totals = new PipelineWorkTotals(
				totals.NeedToBuildCheckCount + blockTotals.NeedToBuildCheckCount,
				totals.BuildNotNeededCount + blockTotals.BuildNotNeededCount,
				totals.BuildCount + blockTotals.BuildCount,
				totals.UnchangedBuildCount + blockTotals.UnchangedBuildCount,
				totals.ErrorCount + blockTotals.ErrorCount);
		}

		return totals;
	}


	public ConstantList<PipelineBlockWork> GetBlockWork()
	{
		lock (_syncRoot)
		{
			return
				_blockCounters
				.Select(blockCounters => blockCounters.GetBlockWork())
				.ToConstantList();
		}
	}

	#endregion


	#region Методы IPipelineDiagnostics


	public void AddWave(PipelineBlockWave waveBlock)
	{
		lock (_tactWaveSyncRoot)
		{
			_tactWave.Add(waveBlock);
		}
	}


	public ConstantList<PipelineBlockWave> TakeWave()
	{
		lock (_tactWaveSyncRoot)
		{
			// The snapshot is taken before clearing inside the same lock, so a wave added
			// concurrently lands either in this result or in the next one.
			ConstantList<PipelineBlockWave> result = _tactWave.Items.ToConstantList();
			_tactWave.Clear();

			return result;
		}
	}


	#endregion


	#region Методы счётчиков построений


	/// <summary>
	/// Открывает на текущем потоке фрейм вызова построения блока.
	/// </summary>
	/// <param name="blockCounters"> Счётчики построений блока. </param>
	/// <returns> Открытый фрейм: счётчики потока, глубина фрейма и счётчики блока. </returns>
	public PipelineBuildFrame EnterBuildFrame(ConcurrentPipelineBlockWorkCounters blockCounters)
	{
		ThrowIf.Argument.IsNull(blockCounters, nameof(blockCounters));

		ConcurrentPipelineThreadBuildCounters threadCounters = GetThreadBuildCounters();

		// The frame carries the thread counters it was opened on, so closing it reaches the same
		// stack even when called from code that holds no reference.
		return new PipelineBuildFrame(threadCounters, threadCounters.Enter(), blockCounters);
	}


	/// <summary>
	/// Забирает накопленные со всех потоков с прошлого вызова времена построений блоков и самые
	/// длительные построения и очищает их.
	/// </summary>
	public (ConstantList<PipelineBlockBuilds> Blocks, ConstantList<PipelineLongBuild> LongBuilds)
		TakeBuilds()
	{
		ConcurrentPipelineThreadBuildCounters[] threadCounters;

		lock (_syncRoot)
		{
			// The thread table is copied under _syncRoot and merged without that lock, so
			// registering a new thread or block never waits on a merge.
			threadCounters = _threadBuildCounters.Values.ToArray();
		}

		lock (_tactBuildsSyncRoot)
		{
			foreach (ConcurrentPipelineThreadBuildCounters threadCounter in threadCounters)
			{
				threadCounter.MoveBuildsTo(_tactBlockBuilds, _tactLongestBuilds);
			}

			// The top list is bounded by tactTopBlockCount, so blocks beyond that number are
			// dropped from the result, although all of them are summed.
			foreach ((ConcurrentPipelineBlockWorkCounters key, ConcurrentPipelineThreadBuildCounters.BlockBuilds value) in _tactBlockBuilds)
			{
				_tactTopBlockBuilds.Add(new PipelineBlockBuilds(
					key.BlockName,
					key.BlockNumber,
					value.BuildCount,
					value.OwnTicks,
					value.LockWaitTicks));
			}

			var result = (
				_tactTopBlockBuilds.Items.ToConstantList(),
				_tactLongestBuilds.Items.Select(longBuild => new PipelineLongBuild(
					longBuild.Block.BlockName,
					longBuild.Block.BlockNumber,
					Convert.ToString(longBuild.Input, System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty,
					longBuild.OwnTicks,
					longBuild.InclusiveTicks
				)).ToConstantList()
			);

			// All three collections are cleared after the result is built, so each call reports
			// only what was recorded since the previous call.
			_tactBlockBuilds.Clear();
			_tactTopBlockBuilds.Clear();
			_tactLongestBuilds.Clear();

			return result;
		}
	}


	/// <summary>
	/// Возвращает счётчики построений текущего потока, создавая их при первом обращении потока к
	/// этому реестру.
	/// </summary>
	/// <returns> Счётчики построений потока. </returns>
	private ConcurrentPipelineThreadBuildCounters GetThreadBuildCounters()
	{
		ConcurrentPipelineThreadBuildCounters threadCounters = _currentThreadBuildCounters;

		// The thread-static field is shared by all registries; the Owner check stops a thread that
		// last worked with another registry from recording into the wrong one.
		if (threadCounters is not null && ReferenceEquals(threadCounters.Owner, this))
		{
			return threadCounters;
		}

		// Counters are keyed by managed thread id and are never removed, so a thread returning
		// after the cache was overwritten gets back its existing counters instead of new ones.
		int threadId = Environment.CurrentManagedThreadId;

		lock (_syncRoot)
		{
			if (!_threadBuildCounters.TryGetValue(threadId, out threadCounters))
			{
				threadCounters = new ConcurrentPipelineThreadBuildCounters(this);
				_threadBuildCounters.Add(threadId, threadCounters);
			}
		}

		_currentThreadBuildCounters = threadCounters;

		return threadCounters;
	}

	#endregion


	#region Описание констант


	private static readonly IComparer<PipelineBlockWave> LongestInvalidationFirst =
		Comparer<PipelineBlockWave>.Create(
			(left, right) =>
			{
				// Большее время раньше меньшего; при равенстве — блок с меньшим номером раньше.
				int result = right.ElapsedTicks.CompareTo(left.ElapsedTicks);
				// The block number breaks ties, so the ordering is total and stable between calls.
				return result is 0
					? left.BlockNumber.CompareTo(right.BlockNumber)
					: result;
			}
		);


	/// <summary>
	/// Порядок записей о построениях блоков: большее собственное время раньше; при его равенстве —
	/// большее ожидание замка, затем блок с меньшим номером.
	/// </summary>
	private static readonly IComparer<PipelineBlockBuilds> LongestOwnTimeFirst =
		Comparer<PipelineBlockBuilds>.Create(
			(left, right) =>
			{
				int result = right.OwnTicks.CompareTo(left.OwnTicks);

				if (result is 0)
				{
					result = right.LockWaitTicks.CompareTo(left.LockWaitTicks);
				}

				return result is 0
					? left.BlockNumber.CompareTo(right.BlockNumber)
					: result;
			}
		);


	/// <summary>
	/// Сколько наиболее длительных построений хранит каждый поток и отдаёт слияние.
	/// </summary>
	public const int LongestBuildCount = 5;


	/// <summary>
	/// Счётчики построений текущего потока у реестра, к которому поток обращался последним.
	/// </summary>
	[ThreadStatic]
	private static ConcurrentPipelineThreadBuildCounters? _currentThreadBuildCounters;


	/// <summary>
	/// Сериализует доступ к таблицам счётчиков блоков и счётчиков потоков.
	/// </summary>
	private readonly object _syncRoot = new();


	/// <summary>
	/// Счётчики построений блоков в порядке создания — индекс счётчика равен номеру блока. Под
	/// замком <see cref="_syncRoot"/>.
	/// </summary>
	private readonly List<ConcurrentPipelineBlockWorkCounters> _blockCounters = [];


	/// <summary>
	/// Счётчики построений по идентификаторам потоков, работавших с этим реестром. Под замком
	/// <see cref="_syncRoot"/>.
	/// </summary>
	private readonly Dictionary<int, ConcurrentPipelineThreadBuildCounters> _threadBuildCounters = [];


	#endregion


	#region Описание полей сбора счётчиков такта


	/// <summary>
	/// Записи волны с наибольшим временем с прошлого запроса. Под замком <see cref="_tactWaveSyncRoot"/>.
	/// </summary>
	private readonly BoundedSortedList<PipelineBlockWave> _tactWave;


	/// <summary>
	/// Блоки с наибольшим временем построений, собираемые при запросе. Под замком
	/// <see cref="_tactBuildsSyncRoot"/>.
	/// </summary>
	private readonly BoundedSortedList<PipelineBlockBuilds> _tactTopBlockBuilds;


	/// <summary>
	/// Сериализует доступ к записям волны.
	/// </summary>
	private readonly object _tactWaveSyncRoot = new();


	/// <summary>
	/// Сериализует доступ к собранным временам построений.
	/// </summary>
	private readonly object _tactBuildsSyncRoot = new();


	/// <summary>
	/// Времена построений по блокам с прошлого запроса. Под замком
	/// <see cref="_tactBuildsSyncRoot"/>, суммирующее время построений потоков.
	/// </summary>
	private readonly Dictionary<ConcurrentPipelineBlockWorkCounters, ConcurrentPipelineThreadBuildCounters.BlockBuilds>
		_tactBlockBuilds = [];


	/// <summary>
	/// Наиболее длительные построения с прошлого запроса — не более <see cref="LongestBuildCount"/>.
	/// Под замком <see cref="_tactBuildsSyncRoot"/>.
	/// </summary>
	private readonly BoundedSortedList<ConcurrentPipelineThreadBuildCounters.LongBuild> _tactLongestBuilds = new(
		LongestBuildCount,
		ConcurrentPipelineThreadBuildCounters.LongBuild.LongestOwnTimeFirst
	);


	#endregion
}
