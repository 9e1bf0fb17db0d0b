/*
 * A read-only list of custom grips in which each location appears once. Adding a grip whose
 * location equals an existing one within Meter.Epsilon replaces that grip in place and keeps its
 * index. Otherwise the grip is appended.
 */
using System.Collections;
using System.Collections.Generic;
using Eldeza.CadViewEntities;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;


namespace Eldeza.CadViewDocuments;

internal sealed class CustomGripDataCollection<T> : IReadOnlyList<T>
    where T : ICustomGripData
{
    public void Add(T customGripData)
    {
        Guard.ThrowIf.Argument.IsNull(customGripData, nameof(customGripData));
        var newGripLocation = customGripData.Grip.Location;
        // FindIndex returns the first element within tolerance, so when several stored grips lie
        // near the new location, the earliest one is replaced.
        var sameLocationIndex = _list.FindIndex(e => e.Grip.Location.Equals(newGripLocation, Meter.Epsilon));
        if (sameLocationIndex != -1)
        {
            _list[sameLocationIndex] = customGripData;
        }
        else
        {
            _list.Add(customGripData);
        }
    }

    public IEnumerator<T> GetEnumerator() => _list.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => _list.GetEnumerator();

    public int Count => _list.Count;

    public T this[int index] => _list[index];

    private readonly List<T> _list = new();
}
