using System;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Drop;

/// <summary>
/// Hands out the next connector order on each port of each host.
/// </summary>
/// <remarks>
/// Seeded with the orders of the existing connectors; a port without any starts at 0.
/// </remarks>
public sealed class PortOrders {

    /// <param name="links">Device id, port id and order of each of the existing connectors.</param>
    public PortOrders(IEnumerable<(int DeviceId, int PortId, int Order)> links) {
        Guard.ThrowIf.Argument.IsNull(links);

        foreach (var link in links) {
            Track(link.DeviceId, link.PortId, link.Order);
        }
    }

    /// <summary>The next order on the port, which is recorded as taken.</summary>
    public int Next(int hostId, int portId) {
        var key = (hostId, portId);
        // One above the largest order seen on the port; a port with none starts at 0. With
        // existing orders 0 and 3, the next ones are 4 and then 5.
        var order = _largest.TryGetValue(key, out var largest) ? largest + 1 : 0;

        // Recorded at once, so two calls for the same port never hand out the same order.
        _largest[key] = order;

        return order;
    }
    private readonly Dictionary<(int DeviceId, int PortId), int> _largest = [];

    private void Track(int hostId, int portId, int order) {
        var key = (hostId, portId);

        // The largest order is kept whatever order the links come in, so gaps are not filled.
        _largest[key] = _largest.TryGetValue(key, out var largest)
            ? Math.Max(largest, order)
            : order;
    }
}
