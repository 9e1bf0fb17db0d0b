/*
 * Runs a FASTER key-value store as a disk-backed cache of class keys and values. The constructor
 * builds two log devices in the configured directory (main log and object log), a checkpoint
 * manager, per-thread serializers and the store settings. It then hands these to a size-tracking
 * store wrapper together with a heap-size tracker built from the configured limit and epsilon.
 * Each read or write opens a fresh session and disposes it before returning. Disposal releases the
 * store first, then the parts it was built on.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FasterKV.FasterHeapSizeTracking;
using Eldeza.Utils;
using FASTER.core;
using Prisarix.Scaffolding;

namespace Eldeza.FasterKV;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentFasterKVCache<TFasterKey, TFasterValue>
    : BaseDisposableAsync, IConcurrentFasterKVCache<TFasterKey, TFasterValue>
    where TFasterKey : class, IFasterKey
    where TFasterValue : class, IFasterValue
{
    /// <summary>
    /// ThreadLocal gives each thread its own serializer from the config factory; the lambdas in the
    /// settings read .Value, so the factory runs once per thread that serializes.
    /// </summary>
    private readonly ThreadLocal<BinaryObjectSerializer<TFasterKey>> _keySerializer;
    private readonly ThreadLocal<BinaryObjectSerializer<TFasterValue>> _valueSerializer;

    private readonly FasterKVSettings<TFasterKey, TFasterValue> _fasterSettings;
    private readonly FasterStorageWithSizeTracking<TFasterKey, TFasterValue> _store;
    private readonly IDevice _logDevice;
    private readonly IDevice _objectLogDevice;
    private readonly DeviceLogCommitCheckpointManager _checkpointManager;


    public ConcurrentFasterKVCache(
        FasterKVCacheConfig<TFasterKey, TFasterValue> config,
        IConcurrentFasterLogSizeManagerCreator logSizeManagerCreator)
    {
        Guard.ThrowIf.Argument.IsNull(config);
        Guard.ThrowIf.Argument.IsNull(logSizeManagerCreator);

        var fasterDirectory = LongPathManager.NormalizePathWithExtendedPrefixRemoval(config.LogFileDirectory);
        fasterDirectory = LongPathManager.AppendExtendedPrefix(fasterDirectory);

        // With LogFileName "cache" the files are cache.log here and cache.object.log below;
        // capacity -1 leaves the device size unbounded in FASTER, and recoverDevice false skips
        // device-level recovery.
        _logDevice = Devices.CreateLogDevice(
            Path.Combine(fasterDirectory, config.LogFileName + ".log"),
            recoverDevice: false,
            preallocateFile: false,
            capacity: -1,
            deleteOnClose: false,
            disableFileBuffering: true);
        _objectLogDevice = Devices.CreateLogDevice(
            Path.Combine(fasterDirectory, config.LogFileName + ".object.log"),
            recoverDevice: false,
            preallocateFile: false,
            capacity: -1,
            deleteOnClose: false,
            disableFileBuffering: true);

        // Checkpoints are written to the same directory, but through buffered, preallocated files,
        // unlike the unbuffered log devices.
        _checkpointManager = new DeviceLogCommitCheckpointManager(
            new LocalStorageNamedDeviceFactory(
                disableFileBuffering: false,
                deleteOnClose: false,
                preallocateFile: true),
            fasterDirectory);

        _keySerializer = new ThreadLocal<BinaryObjectSerializer<TFasterKey>>(config.KeySerializerFactory);
        _valueSerializer = new ThreadLocal<BinaryObjectSerializer<TFasterValue>>(config.ValueSerializerFactory);
        // TryRecoverLatest restores the newest checkpoint on startup if one exists.
        // ReadCopyOptions copies records read from disk back into the in-memory main log, so a
        // repeated read of the same key can be served from memory. ConcurrencyControlMode.None
        // turns off FASTER's own record locking.
        _fasterSettings = new FasterKVSettings<TFasterKey, TFasterValue>
        {
            LogDevice = _logDevice,
            ObjectLogDevice = _objectLogDevice,

            CheckpointManager = _checkpointManager,
            TryRecoverLatest = true,
            RemoveOutdatedCheckpoints = true,

            ReadCopyOptions = new ReadCopyOptions(ReadCopyFrom.Device, ReadCopyTo.MainLog),

            MemorySize = config.FasterBufferConfig.FasterInternalBufferSize,
            PageSize = config.FasterBufferConfig.FasterInternalBufferPageSize,

            KeySerializer = () => _keySerializer.Value,
            ValueSerializer = () => _valueSerializer.Value,
            EqualityComparer = config.KeyEqualityComparer,

            ConcurrencyControlMode = ConcurrencyControlMode.None
        };
        _store = new FasterStorageWithSizeTracking<TFasterKey, TFasterValue>(
            _fasterSettings,
            logSizeManagerCreator,
            new ConcurrentHeapSizeTracker(config.FasterBufferConfig.HeapObjectsSizeLimit,
                config.FasterBufferConfig.HeapSizeLimitReachedEpsilon));
    }

    /// <summary>
    /// A Found status means the record was served at once. IsPending means the read went to disk,
    /// so the method waits for it and scans the completed outputs for a found one. Otherwise it
    /// returns false.
    /// </summary>
    public bool TryGetValue(TFasterKey key, [MaybeNullWhen(false)] out TFasterValue value)
    {
        Guard.ThrowIf.Argument.IsNull(key);

        // A new session is created per call and disposed when the method returns.
        using var session = _store.NewSession();

        var readStatus = session.Read(key, out value);
        if (readStatus.Found)
            return true;

        if (readStatus.IsPending)
        {
            // wait: true blocks the calling thread until the pending disk reads finish.
            session.CompletePendingWithOutputs(out var completedOutputs, wait: true);
            // The using scope disposes the completed-outputs iterator even when the loop returns
            // early.
            using var scope = completedOutputs;

            while (completedOutputs.Next())
            {
                if (completedOutputs.Current.Status.Found)
                {
                    value = completedOutputs.Current.Output;
                    return true;
                }
            }
        }

        // Reached when the key is absent or a pending read completed without a Found status.
        return false;
    }

    public void Set(TFasterKey key, TFasterValue value)
    {
        Guard.ThrowIf.Argument.IsNull(key);
        Guard.ThrowIf.Argument.IsNull(value);

        using var session = _store.NewSession();
        // Upsert inserts the key or replaces its existing value.
        session.Upsert(key, value);
    }


    /// <summary>
    /// The store is disposed before the settings, checkpoint manager, devices and serializers it
    /// uses.
    /// </summary>
    protected override async ValueTask FreeManagedResourcesAsync()
    {
        await _store.DisposeAsync().ConfigureAwait(false);
        _fasterSettings.Dispose();
        _checkpointManager.Dispose();
        _objectLogDevice.Dispose();
        _logDevice.Dispose();
        _keySerializer.Dispose();
        _valueSerializer.Dispose();
    }
}
