/*
 * Opens a ConcurrentFasterKVCache on a temp folder, writes a value, disposes the cache, then opens
 * a second cache on the same folder and reads the value back. A second test checks the epsilon
 * band of ConcurrentHeapSizeTracker. Name and Text wrap strings as key and value, with binary
 * serializers and an ordinal comparer, which is what the cache config needs to store them. Dispose
 * removes the folder after each test, and the exception logger rethrows whatever it receives, so
 * errors raised inside the cache surface in the test.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.FasterKV;
using Eldeza.FasterKV.FasterHeapSizeTracking;
using Eldeza.Infrastructure.Model.Exceptions;
using FASTER.core;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// The FASTER cache (Eldeza.FasterKV) on its log files in a folder of its own, with the heap size tracking its
/// project scope gives it.
/// </summary>
public sealed class FasterKVTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so every test gets its own folder name.
    /// </summary>
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "eldeza-faster-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_value_set_is_read_back_from_the_files_by_the_next_cache_on_them()
    {
        var written = Open();
        written.Set(new Name("duct-1"), new Text("200x100"));
        // The first cache is disposed before the second opens, so the value the reopened cache
        // finds comes from the files.
        await written.DisposeAsync();

        var reopened = Open();
        Assert.True(reopened.TryGetValue(new Name("duct-1"), out var value));
        Assert.Equal("200x100", value.Value);
        // A key that was never written is reported absent.
        Assert.False(reopened.TryGetValue(new Name("duct-2"), out _));
        await reopened.DisposeAsync();
    }

    [Fact]
    public void The_heap_limit_band_is_left_only_beyond_the_epsilon()
    {
        // Trace with limit 100 and epsilon 10: at 109 the tracker is neither over nor below, at
        // 110 it is over, and after -20, at 90, it is below.
        var tracker = new ConcurrentHeapSizeTracker(limit: 100, epsilon: 10);
        tracker.Add(109);
        Assert.False(tracker.IsOverLimitWithEpsilon || tracker.IsBelowLimitWithEpsilon);
        tracker.Add(1);
        Assert.True(tracker.IsOverLimitWithEpsilon);
        tracker.Add(-20);
        Assert.True(tracker.IsBelowLimitWithEpsilon);
    }

    public void Dispose()
    {
        if (Directory.Exists(_folder))
        {
            Directory.Delete(_folder, recursive: true);
        }
    }

    private ConcurrentFasterKVCache<Name, Text> Open() =>
        new(new FasterKVCacheConfig<Name, Text>(
                _folder,
                "Test",
                new FasterKVCacheBufferConfig(1L << 15, 1L << 12, 1L << 20, 1L << 10),
                () => new NameSerializer(),
                () => new TextSerializer(),
                new NameComparer()),
            new ConcurrentFasterLogSizeManagerCreator(new ThrowingExceptionLogger()));

    private sealed class Name(string value) : IFasterKey
    {
        public string Value { get; } = value;

        /// <summary>
        /// The size is an upper bound built by the string helper from the wrapped text.
        /// </summary>
        public long SizeInBytes => HeapSizeUpperBoundBuilderHelper.StringSizeBuilder(Value).Build();
    }

    private sealed class Text(string value) : IFasterValue
    {
        public string Value { get; } = value;

        public long SizeInBytes => HeapSizeUpperBoundBuilderHelper.StringSizeBuilder(Value).Build();
    }

    private sealed class NameComparer : IFasterEqualityComparer<Name>
    {
        /// <summary>
        /// The hash uses ordinal comparison, matching the ordinal == in Equals, so equal keys
        /// always hash alike.
        /// </summary>
        public long GetHashCode64(ref Name key) => key.Value.GetHashCode(StringComparison.Ordinal);

        public bool Equals(ref Name left, ref Name right) => left.Value == right.Value;
    }

    private sealed class NameSerializer : BinaryObjectSerializer<Name>
    {
        /// <summary>
        /// writer and reader come from BinaryObjectSerializer; BinaryWriter.Write(string)
        /// length-prefixes the text, and ReadString reads it back the same way.
        /// </summary>
        public override void Serialize(ref Name obj) => writer.Write(obj.Value);

        public override void Deserialize(out Name obj) => obj = new Name(reader.ReadString());
    }

    private sealed class TextSerializer : BinaryObjectSerializer<Text>
    {
        public override void Serialize(ref Text obj) => writer.Write(obj.Value);

        public override void Deserialize(out Text obj) => obj = new Text(reader.ReadString());
    }

    private sealed class ThrowingExceptionLogger : IConcurrentExceptionLogger
    {
        /// <summary>
        /// Rethrows every posted exception.
        /// </summary>
        public void Post(Exception exception, AdditionalInformation? additionalInformation = default) => throw exception;
    }
}
