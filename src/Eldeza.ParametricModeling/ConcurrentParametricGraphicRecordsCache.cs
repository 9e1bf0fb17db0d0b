using System.Diagnostics.CodeAnalysis;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.FasterKV.FasterHeapSizeTracking;
using Eldeza.Utils;

using FASTER.core;

using Microsoft.Extensions.Logging;

using Prisarix.Scaffolding;

namespace Eldeza.ParametricModeling;

/// <summary>
/// Concurrent storage for <see cref="ParametricGraphicKey"/>-<see cref="ParametricGraphicValue"/> pairs.
/// </summary>
[ InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag)) ]
internal sealed class ConcurrentParametricGraphicRecordsCache : BaseDisposableAsync, IConcurrentParametricGraphicRecordsCache
{
	/// <summary>
	/// Shared storage directory for concurrent parametric graphic cache.
	/// </summary>
	private const string ParametricGraphicCacheDirectory = "ParametricGraphicDataV2";

	/// <summary>
	/// FASTER internal memory buffer size.
	/// </summary>
	/// <remarks>
	/// We have can 64 MB experimental window to process up to 1M of objects.
	/// </remarks>
	private const long FasterInternalBufferSize = 64 * 1024 * 1024;

	/// <summary>
	/// FASTER internal memory buffer page size.
	/// </summary>
	private const long FasterInternalBufferPageSize = 512;

	/// <summary>
	/// Preliminary size limit of objects on managed heap, that are stored in <see cref="_store"/>.
	/// </summary>
	private const long HeapObjectsSizeLimit = 64 * 1024 * 1024;

	/// <summary>
	/// Epsilon to determine, when the size limit for heap objects is reached.
	/// </summary>
	/// <remarks>
	/// Reaching limit is not strict, so it depends on check. If limit is not really reached,
	/// <see cref="HeapSizeLimitReachedEpsilon"/> will help detecting indicator of close limit.
	/// </remarks>
	private const long HeapSizeLimitReachedEpsilon = 32 * 1024;

	/// <summary>
	/// Configuration for <see cref="FasterStorageWithSizeTracking{TKey,TValue}"/>.
	/// </summary>
	private readonly FasterKVSettings<ParametricGraphicKey, ParametricGraphicValue> _config;

	/// <summary>
	/// Instance of FASTER store.
	/// </summary>
	private readonly FasterStorageWithSizeTracking<ParametricGraphicKey, ParametricGraphicValue> _store;

	/// <summary>
	/// Log device for FASTER operations.
	/// </summary>
	private readonly IDevice _logDevice;

	/// <summary>
	/// Log device for object deltas, that cannot be placed in internal memory.
	/// </summary>
	private readonly IDevice _objectLogDevice;

	/// <summary>
	/// Checkpoint manager for background snapshots.
	/// </summary>
	private readonly DeviceLogCommitCheckpointManager _checkpointManager;

	/// <summary>
	/// Serializer for <see cref="ParametricGraphicKey"/>.
	/// </summary>
	private readonly ThreadLocal<ParametricGraphicKeyObjectSerializer> _keyObjectSerializer =
		new ( () => new ParametricGraphicKeyObjectSerializer () );

	/// <summary>
	/// Serializer for <see cref="ParametricGraphicValue"/>.
	/// </summary>
	private readonly ThreadLocal<ParametricGraphicValueObjectSerializer> _valueObjectSerializer =
		new ( () => new ParametricGraphicValueObjectSerializer () );

	/// <summary>
	/// Key equality comparer.
	/// </summary>
	private readonly ParametricGraphicKeyEqualityComparer _keyEqualityComparer = new ();

	/// <summary>
	/// Creates a new instance of <see cref="ConcurrentParametricGraphicRecordsCache"/> class.
	/// </summary>
	public ConcurrentParametricGraphicRecordsCache (
		IProjectLocation projectLocation,
		IConcurrentFasterLogSizeManagerCreator logSizeManagerCreator )
	{
		Guard.ThrowIf.Argument.IsNull (logSizeManagerCreator);
		Guard.ThrowIf.Argument.IsNull (projectLocation);

		string folder = LongPathManager.NormalizePathWithExtendedPrefixRemoval (Path.Combine (
			projectLocation.Directory,
			"ParametricGraphic",
			ParametricGraphicCacheDirectory ) );
		// The extended prefix is removed first and then added back, so the path carries exactly
		// one prefix and can exceed the usual length limit.
		folder = LongPathManager.AppendExtendedPrefix (folder);

		_logDevice = Devices.CreateLogDevice (
			Path.Combine ( folder, "ParametricGraphicCache.log" ),
			false,
			false,
			-1L,
			false,
			false,
			true );

		_objectLogDevice = Devices.CreateLogDevice (
			Path.Combine ( folder, "ParametricGraphicCache.object.log" ),
			false,
			false,
			-1L,
			false,
			false,
			true );

		_checkpointManager = new DeviceLogCommitCheckpointManager (
			new LocalStorageNamedDeviceFactory ( deleteOnClose: false, disableFileBuffering: false, preallocateFile: true ),
			folder,
			false,
			null );

		_config = new FasterKVSettings<ParametricGraphicKey, ParametricGraphicValue>
		{
			LogDevice = _logDevice,
			ObjectLogDevice = _objectLogDevice,
			CheckpointManager = _checkpointManager,
			TryRecoverLatest = true,
			RemoveOutdatedCheckpoints = true,
			ReadCopyOptions = new ReadCopyOptions ( ReadCopyFrom.Device, ReadCopyTo.MainLog ),
			MemorySize = FasterInternalBufferSize,
			PageSize = FasterInternalBufferPageSize,
			KeySerializer = () => _keyObjectSerializer.Value,
			ValueSerializer = () => _valueObjectSerializer.Value,
			EqualityComparer = _keyEqualityComparer
		};

		_store = new FasterStorageWithSizeTracking<ParametricGraphicKey, ParametricGraphicValue> (
			_config,
			logSizeManagerCreator,
			new ConcurrentHeapSizeTracker ( HeapObjectsSizeLimit, HeapSizeLimitReachedEpsilon ) );
	}


	/// <summary>
	/// Attempts to get value by key.
	/// </summary>
	public bool TryGetValue ( ParametricGraphicKey key, [ MaybeNullWhen ( false ) ] out ParametricGraphicValue value )
	{
		Guard.ThrowIf.Argument.IsNull (key);

		// A session is opened per call and disposed on return, so callers on any thread never
		// share one session.
		using var session = _store.NewSession ();

		var operationResult = session.Read ( key, out value );
		if ( operationResult.Found ) return true;

		if ( operationResult.IsPending )
		{
			// With wait set to true this blocks until the device reads issued by this session
			// finish, so the lookup stays synchronous even when the record has been spilled out of
			// memory.
			session.CompletePendingWithOutputs ( out var pending, wait: true );
			// The completed-outputs iterator holds pooled buffers and must be disposed even when a
			// match returns early from the loop.
			using var _ = pending;
			while ( pending.Next () )
			{
				if ( pending.Current.Status.Found )
				{
					value = pending.Current.Output;
					return true;
				}
			}
		}

		// A miss and an outstanding read that completed without finding the key both end here, and
		// value is left at its default.
		return false;
	}

	/// <summary>
	/// Adds or updates value.
	/// </summary>
	public void Add ( ParametricGraphicKey key, ParametricGraphicValue value )
	{
		Guard.ThrowIf.Argument.IsNull (key);
		Guard.ThrowIf.Argument.IsNull (value);

		using var session = _store.NewSession ();

		// Upsert replaces any existing record with an equal key, so adding a duplicate key
		// overwrites the earlier value.
		session.Upsert ( key, value );
	}


	/// <inheritdoc />
	protected override async ValueTask FreeManagedResourcesAsync ()
	{
		// The store is disposed first because it still uses the settings, checkpoint manager and
		// both log devices while it shuts down; releasing any of them earlier would leave it
		// writing to closed resources.
		await _store.DisposeAsync ().ConfigureAwait ( false );

		_config.Dispose ();
		_checkpointManager.Dispose ();
		_objectLogDevice.Dispose ();
		_logDevice.Dispose ();
		_keyObjectSerializer.Dispose ();
		_valueObjectSerializer.Dispose ();
	}
}
