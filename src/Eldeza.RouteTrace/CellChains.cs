using Prisarix.Common.Guard;
using System;
using System.Buffers;
using System.Numerics;
using System.Runtime.CompilerServices;

namespace Eldeza.RouteTrace;

/// <summary>
/// Fixed-capacity multimap from a cell to an <see langword="int"/> value.
/// Cells are stored in an open-addressing table, while the values of each cell are linked through an
/// explicit entry list. Cells are not deleted. A query walks one linked list and has no upper bound.
/// No internal synchronization is provided.
/// </summary>
internal sealed class CellChains<TCell> : IDisposable where TCell : struct, IEquatable<TCell>
{
	private const int None = -1;
	private const int MinSlotsCount = 16;
	private const uint FibonacciHashMultiplier = 0x9E3779B9;

	private readonly int _capacity;
	private readonly int _slotsShift;
	private readonly int _slotsMask;
	private readonly TCell[ ] _slotCells;
	private readonly int[ ] _slotLastEntries;
	private readonly Entry[ ] _entries;

	private int _count;
	private bool _disposed;

	public CellChains(int capacity)
	{
		_capacity = capacity;
		// Keep one direct slot for each value plus one slot per potentially non-empty cell.

		var minimalSlotsCount = Math.Max(2 * capacity, MinSlotsCount);
		// Rounding up to a power of two lets the mask wrap the probe and the top bits of the hash
		// pick the start slot; with capacity 20 the minimum 40 becomes 64 slots, shift 26 and mask
		// 63.
		var slotsCount = (int)BitOperations.RoundUpToPowerOf2((uint)minimalSlotsCount);
		_slotsShift = 32 - BitOperations.Log2((uint)slotsCount);
		_slotsMask = slotsCount - 1;
		_slotCells = ArrayPool<TCell>.Shared.Rent(slotsCount);
		_slotLastEntries = ArrayPool<int>.Shared.Rent(slotsCount);
		// Rented arrays may be longer and hold stale data, so only the first slotsCount entries
		// are used and marked empty.
		_slotLastEntries.AsSpan(0, slotsCount).Fill(None);

		_entries = ArrayPool<Entry>.Shared.Rent(Math.Max(capacity, 1));
	}

	public void Add(TCell cell, int value)
	{
		// Capacity counts values, not cells, so a repeated cell with another value still uses one
		// entry.
		if (_count == _capacity)
		{
			throw new InvalidOperationException("Cell chains capacity is exceeded.");
		}

		// The cell is written even when the slot already holds it, which keeps an empty slot and a
		// new cell consistent.
		var slot = FindSlot(cell);
		_slotCells[slot] = cell;
		// Each slot keeps only its newest entry; older values of the same cell are reached through
		// Previous.
		_entries[_count] = new(value, _slotLastEntries[slot]);
		_slotLastEntries[slot] = _count;
		_count++;
	}

	public void Clear()
	{
		// Cells are left in place; a None head makes the slot read as empty to FindSlot.
		_slotLastEntries.AsSpan(0, _slotsMask + 1).Fill(None);
		_count = 0;
	}

	/// <summary>
	/// Destination must hold every value of the cell; values come newest first and may repeat.
	/// </summary>
	public int CopyValuesTo(TCell cell, Span<int> destination)
	{
		var count = 0;
		var entry = _slotLastEntries[FindSlot(cell)];
		while (entry != None)
		{
			destination[count] = _entries[entry].Value;
			count++;
			entry = _entries[entry].Previous;
		}

		return count;
	}

	public void Dispose()
	{
		if (_disposed)
		{
			return;
		}

		_disposed = true;
		ArrayPool<TCell>.Shared.Return(_slotCells);
		ArrayPool<int>.Shared.Return(_slotLastEntries);
		ArrayPool<Entry>.Shared.Return(_entries);
	}

	private int FindSlot(TCell cell)
	{
		// The product keeps its top bits by the shift, giving a start slot below slotsCount.
		var slot = (int)((uint)cell.GetHashCode() * FibonacciHashMultiplier >> _slotsShift);
		// The probe ends because at most half the slots are ever filled, so an empty slot always
		// exists.
		while (_slotLastEntries[slot] != None && !_slotCells[slot].Equals(cell))
		{
			slot = (slot + 1) & _slotsMask;
		}

		return slot;
	}

	private readonly record struct Entry(int Value, int Previous);
}
