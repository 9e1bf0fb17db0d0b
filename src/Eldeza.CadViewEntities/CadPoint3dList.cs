/*
 * Presents a list of positions as a read-only list of CAD points, converting each element with a
 * fixed scale on every access instead of storing converted points. The backing list starts empty
 * and can be replaced with SetInnerList. Count and the indexer always follow the latest list.
 */
using Eldeza.CadGeometryConverters;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.CadViewEntities;

public sealed class CadPoint3dList : IReadOnlyList<CadPoint3D>
{
  private IReadOnlyList<Position3D> _innerList;
  private readonly double _scale;

  public CadPoint3dList(double scale)
  {
    _scale = scale;
    _innerList = Array.Empty<Position3D>();
  }

  public void SetInnerList(IReadOnlyList<Position3D> innerList)
  {
    Guard.ThrowIf.Argument.IsNull(innerList, nameof(innerList));
    _innerList = innerList;
  }

  public IEnumerator<CadPoint3D> GetEnumerator()
  {
    // Enumeration is lazy, so each pass converts the points again. The list enumerated is the one
    // set when GetEnumerator is called.
    return _innerList.Select(p => p.ToCadPoint(_scale)).GetEnumerator();
  }

  IEnumerator IEnumerable.GetEnumerator()
  {
    return GetEnumerator();
  }

  public int Count => _innerList.Count;

  public CadPoint3D this[int index] => _innerList[index].ToCadPoint(_scale);
}
