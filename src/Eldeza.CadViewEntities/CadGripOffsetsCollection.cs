/*
 * Accumulates one translation offset per custom grip, summing the offsets when the same grip is
 * added more than once, and enumerates the resulting pairs through a struct enumerator. Empty has
 * no dictionary: it reports empty and enumerates nothing, but Add fails on it. Only the
 * parameterless constructor creates a writable collection. Copies of the struct share one
 * dictionary reference, so each copy sees the others' additions.
 */
using System.Collections.Generic;
using Prisarix.CadInterop.CustomGrip;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities;

public readonly struct CadGripOffsetsCollection
{
  private readonly Dictionary<Prisarix.CadInterop.CustomGrip.ICustomGripData, CadVector3D>? _customGripOffsets;

  /// <summary>
  /// default skips the parameterless constructor, so the dictionary stays null.
  /// </summary>
  public static CadGripOffsetsCollection Empty => default;

  public CadGripOffsetsCollection()
  {
    _customGripOffsets = new Dictionary<Prisarix.CadInterop.CustomGrip.ICustomGripData, CadVector3D>();
  }

  public bool IsEmpty
  {
    get
    {
      if (_customGripOffsets == null)
      {
        return true;
      }

      return _customGripOffsets.Count == 0;
    }
  }

  public bool HasElements => !IsEmpty;

  public void Add(Prisarix.CadInterop.CustomGrip.ICustomGripData gripData, CadVector3D offset)
  {
    Guard.ThrowIf.Argument.IsNull(gripData, nameof(gripData));
    Guard.ThrowIf.Field.IsNull(_customGripOffsets, nameof(_customGripOffsets));

    // A repeated grip is summed component by component: adding (1,0,0) and then (0,2,0) leaves
    // (1,2,0).
    if (_customGripOffsets.TryAdd(gripData, offset))
    {
      return;
    }

    CadVector3D offsetFromCollection = _customGripOffsets[gripData];

    _customGripOffsets[gripData] =
      new CadVector3D(offsetFromCollection.X + offset.X, offsetFromCollection.Y + offset.Y,
        offsetFromCollection.Z + offset.Z);
  }

  public Enumerator GetEnumerator()
  {
    return new Enumerator(_customGripOffsets);
  }

  /// <summary>
  /// This pattern-based enumerator lets foreach run over the struct directly, and it tolerates the
  /// null dictionary of Empty.
  /// </summary>
  public struct Enumerator
  {
    private readonly bool _hasValues;
    private Dictionary<Prisarix.CadInterop.CustomGrip.ICustomGripData, CadVector3D>.Enumerator _enumerator;

    public Enumerator(Dictionary<Prisarix.CadInterop.CustomGrip.ICustomGripData, CadVector3D>? customGripOffsets)
    {
      if (customGripOffsets != null)
      {
        _hasValues = true;
        _enumerator = customGripOffsets.GetEnumerator();
        return;
      }

      _hasValues = false;
      _enumerator = default;
    }

    public bool MoveNext()
    {
      return _hasValues && _enumerator.MoveNext();
    }

    public (Prisarix.CadInterop.CustomGrip.ICustomGripData GripData, CadVector3D Offset) Current
    {
      get
      {
        // Reading Current from an enumerator over Empty throws instead of returning a default
        // pair.
        Guard.ThrowIf.Precondition.Failed(_hasValues, "No values to enumerate");
        var (gripData, vector) = _enumerator.Current;
        return (gripData, vector);
      }
    }
  }
}
