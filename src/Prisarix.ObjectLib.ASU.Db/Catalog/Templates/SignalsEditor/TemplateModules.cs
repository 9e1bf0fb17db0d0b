/*
 * Edits the template draft's modules, with every change going through TemplateDraft's Add, Rehang
 * and Remove. The controller layouts read from the draft decide which ports accept a device. Units
 * are matched by reference, not by id, so callers must pass the very objects the draft holds.
 * Rehang calls CanRehang first, so both follow one set of rules.
 */
using Prisarix.ObjectLib.ASU.Db.Wiring.Layout;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates.SignalsEditor;

/// <summary>
/// Adds, re-hangs and removes the template's <see cref="DbAsuNodeTemplateModule">modules</see>
/// as edits of the template draft.
/// </summary>
public sealed class TemplateModules
{
    private readonly TemplateDraft _draft;

    public TemplateModules(TemplateDraft draft)
    {
        Guard.ThrowIf.Argument.IsNull(draft);

        _draft = draft;
    }

    /// <summary>The layout of a controller, <c>null</c> when it has none.</summary>
    public ControllerLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit>? HostOf(DbAsuNodeTemplateUnit controller)
    {
        Guard.ThrowIf.Argument.IsNull(controller);

        return _draft.Layout.Controllers.FirstOrDefault(layout => ReferenceEquals(layout.Unit, controller));
    }

    /// <summary>Hangs a module on the controller's first port that takes it, <c>null</c> when there is none.</summary>
    public DbAsuNodeTemplateModule? AddModule(DbAsuNodeTemplateUnit controller, DbOpsDevice module)
    {
        Guard.ThrowIf.Argument.IsNull(controller);
        Guard.ThrowIf.Argument.IsNull(module);

        // The first port PortsFor lists wins; it passes null where CanRehang passes the already
        // placed module. A controller with no layout or no fitting port yields null, and the draft
        // is left unchanged.
        var port = HostOf(controller)?.PortsFor(module, null).FirstOrDefault();
        if (port is null) return null;

        var placed = NewModule(module);
        placed.HostUnitId = controller.UnitId;
        placed.HostPortId = port.TrainId;

        _draft.Add(placed);

        return placed;
    }

    public DbAsuNodeTemplateModule? AddStanding(DbOpsDevice module)
    {
        Guard.ThrowIf.Argument.IsNull(module);
        // A standing module gets no host unit or port, and is added only when the cabinet kind
        // takes it.
        if (!CabinetKind.Instance.TakesModule(module)) return null;

        var placed = NewModule(module);
        _draft.Add(placed);

        return placed;
    }

    /// <summary>True when the module can hang on this controller's port, and is not there already.</summary>
    public bool CanRehang(DbAsuNodeTemplateUnit module, DbAsuNodeTemplateUnit host, int portId)
    {
        Guard.ThrowIf.Argument.IsNull(module);
        Guard.ThrowIf.Argument.IsNull(host);

        if (ModuleOf(module) is not { Device: { } found } placed) return false;
        // A module may only move between ports of its current host, and a move to the port it
        // already uses is refused.
        if (placed.HostUnitId != host.UnitId || portId == _draft.HostPortOf(placed)) return false;
        if (HostOf(host) is not { } layout) return false;

        // The target must be among the ports the layout offers this device, matched by TrainId.
        return layout.PortsFor(found, placed).Any(port => port.TrainId == portId);
    }

    public bool Rehang(DbAsuNodeTemplateUnit module, DbAsuNodeTemplateUnit host, int portId)
    {
        Guard.ThrowIf.Argument.IsNull(module);
        Guard.ThrowIf.Argument.IsNull(host);

        if (!CanRehang(module, host, portId)) return false;
        if (ModuleOf(module) is not { } placed) return false;

        _draft.Rehang(placed, portId);

        return true;
    }

    public bool RemoveModule(DbAsuNodeTemplateUnit module)
    {
        Guard.ThrowIf.Argument.IsNull(module);

        if (ModuleOf(module) is not { } placed) return false;

        _draft.Remove(placed);

        return true;
    }

    /// <summary>
    /// This is a reference match: a unit that is not one of the draft's module objects gives null,
    /// so Rehang and RemoveModule return false for it.
    /// </summary>
    private DbAsuNodeTemplateModule? ModuleOf(DbAsuNodeTemplateUnit unit)
        => _draft.Modules.FirstOrDefault(module => ReferenceEquals(module, unit));

    /// <summary>
    /// The id and position are computed from the draft's current units, so the new module must be
    /// built before it is added. Position is the next name NumberedNames gives for prefix A among
    /// all units' positions.
    /// </summary>
    private DbAsuNodeTemplateModule NewModule(DbOpsDevice module)
        => new()
	        {
	            UnitId = _draft.NextUnitId(), Position = NumberedNames.Next("A", _draft.Units.Select(other => other.Position)),
	            UtilityObject = module
	        };
}
