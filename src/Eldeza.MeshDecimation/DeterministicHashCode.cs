/*
 * Combines the hash codes of two values into one integer using fixed-constant mixing. A seed is
 * advanced by one round per input, and then the bits are mixed in a final step. No per-process
 * random seed is involved, so equal input hash codes always give the same result.
 */
using System.Numerics;
using System.Runtime.CompilerServices;

namespace Eldeza.MeshDecimation;

internal static class DeterministicHashCode
{
	private const uint Prime2 = 2246822519U;
	private const uint Prime3 = 3266489917U;
	private const uint Prime4 = 668265263U;
	private const uint Prime5 = 374761393U;

	public static int Combine<T1, T2>(T1 value1, T2 value2)
	{
		// A null value contributes 0.
		uint h = (uint)(value1?.GetHashCode() ?? 0);
		uint e1 = (uint)(value2?.GetHashCode() ?? 0);

		return (int)MixFinal(QueueRound(QueueRound(MixEmptyState() + 8U, h), e1));
	}

#pragma warning disable IDE0060
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private static uint QueueRound(uint hash, uint queuedValue)
	{
		return BitOperations.RotateLeft(hash + queuedValue * Prime3, 17) * Prime4;
	}
#pragma warning restore IDE0060
	private static uint MixEmptyState()
	{
		return Prime5;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private static uint MixFinal(uint hash)
	{
		hash ^= hash >> 15;
		hash *= Prime2;
		hash ^= hash >> 13;
		hash *= Prime3;
		hash ^= hash >> 16;

		return hash;
	}
}
