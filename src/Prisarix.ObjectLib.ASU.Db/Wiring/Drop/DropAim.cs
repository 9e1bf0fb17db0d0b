using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Drop;

/// <summary>
/// Where a signal is dropped: onto the device itself, onto one of its ports, or onto a whole group of ports.
/// </summary>
public readonly struct DropAim {

    /// <summary>
    /// The default value has port id 0 and no group, which is exactly the aim that reaches the
    /// modules.
    /// </summary>
    public static DropAim Device => default;

    /// <summary>
    /// Port id 0 here gives the same value as Device, so a zero port id aims at the device.
    /// </summary>
    public static DropAim OnPort(int portId) => new(portId, kind: null);

    public static DropAim OnPortsOf(PortKind kind) {
        Guard.ThrowIf.Argument.IsNull(kind);

        // Port id 0 marks a group aim; the group alone then narrows which ports are allowed.
        return new DropAim(portId: 0, kind);
    }

    /// <summary>
    /// Tells whether the port to resolve belongs to the aimed group, always true when the aim points at a single port or at the device.
    /// </summary>
    public bool Allows(PortKind kind) {
        Guard.ThrowIf.Argument.IsNull(kind);

        return _kind is null || _kind.Equals(kind);
    }
    public int PortId { get; }

    /// <summary>
    /// Whether the drop reaches the modules hung on the device, false when the aim is a port or a group of ports.
    /// </summary>
    public bool ReachesModules => PortId == 0 && _kind is null;

    private DropAim(int portId, PortKind? kind) {
        PortId = portId;
        _kind = kind;
    }

    private readonly PortKind? _kind;
}
