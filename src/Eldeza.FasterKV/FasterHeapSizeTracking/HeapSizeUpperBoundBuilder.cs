/*
 * Builds an upper-bound estimate of the heap bytes an object graph takes: each value-type layer
 * adds an 8-byte overhead and each reference-type layer adds 48 bytes to the summed size of what
 * it contains. Factories nest, so an outer builder wraps inner builders' sizes, and Build returns
 * the total.
 */
namespace Eldeza.FasterKV.FasterHeapSizeTracking
{
    using Prisarix.Common.Guard;

    public readonly struct HeapSizeUpperBoundBuilder
    {
        private const long ManagedObjectMaxOverhead = 48;
        private const long UnmanagedObjectMaxOverhead = 8;
        private readonly long _size;

        /// <summary>
        /// Negative sizes are rejected here; default(HeapSizeUpperBoundBuilder) skips this
        /// constructor and builds 0.
        /// </summary>
        private HeapSizeUpperBoundBuilder(long size)
        {
            ThrowIf.Argument.Negative(size);

            _size = size;
        }

        public long Build() => _size;

        /// <summary>
        /// Example: ForValueType with 16 bytes of fields gives 24.
        /// </summary>
        public static HeapSizeUpperBoundBuilder ForValueType<T>(long internalValuesSize) where T : struct =>
            new(UnmanagedObjectMaxOverhead + internalValuesSize);

        public static HeapSizeUpperBoundBuilder ForValueType<T>(HeapSizeUpperBoundBuilder internalObject)
            where T : struct => ForValueType<T>(internalObject._size);

        public static HeapSizeUpperBoundBuilder ForValueType<T>(HeapSizeUpperBoundBuilder internalObject1,
            HeapSizeUpperBoundBuilder internalObject2) where T : struct =>
            ForValueType<T>(internalObject1._size + internalObject2._size);

        public static HeapSizeUpperBoundBuilder ForValueType<T>(params HeapSizeUpperBoundBuilder[] internalObjects)
            where T : struct
        {
            ThrowIf.Argument.IsNull(internalObjects);

            return ForValueType<T>(SumSizes(internalObjects));
        }

        /// <summary>
        /// Example: a reference object holding a 10-byte array,
        /// ForReferenceType(ByteArraySizeBuilder of length 10), gives 10 + 48 = 58 for the array
        /// and 58 + 48 = 106 in all.
        /// </summary>
        public static HeapSizeUpperBoundBuilder ForReferenceType<T>(long internalValuesSize) where T : class =>
            new(ManagedObjectMaxOverhead + internalValuesSize);

        public static HeapSizeUpperBoundBuilder ForReferenceType<T>(HeapSizeUpperBoundBuilder internalObject)
            where T : class => ForReferenceType<T>(internalObject._size);

        public static HeapSizeUpperBoundBuilder ForReferenceType<T>(HeapSizeUpperBoundBuilder internalObject1,
            HeapSizeUpperBoundBuilder internalObject2) where T : class =>
            ForReferenceType<T>(internalObject1._size + internalObject2._size);

        public static HeapSizeUpperBoundBuilder ForReferenceType<T>(params HeapSizeUpperBoundBuilder[] internalObjects)
            where T : class
        {
            ThrowIf.Argument.IsNull(internalObjects);

            return ForReferenceType<T>(SumSizes(internalObjects));
        }

        private static long SumSizes(params HeapSizeUpperBoundBuilder[] internalObjectSizeBuilders)
        {
            long sumSizes = 0;

            foreach (var internalObjectSizeBuilder in internalObjectSizeBuilders)
            {
                // Checked addition throws OverflowException instead of wrapping to a negative
                // total.
                sumSizes = checked(sumSizes + internalObjectSizeBuilder._size);
            }

            return sumSizes;
        }
    }
}
