/*
 * Changes the module composition of a TemplateDraft. It adds modules on a controller port or as
 * standing modules, moves a module to another port of its host, and removes modules. Every change
 * is written to the draft, and the draft's layout is read to find controllers and ports a module
 * can use. A new module gets the next unit id and a numbered position. Rehang calls CanRehang
 * first, so the check and the change use the same rules.
 */
using System.Linq;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor
{
  /// <summary>Edits the template modules through the draft.</summary>
  public sealed class TemplateModules
  {
    private readonly TemplateDraft _draft;

    /// <summary>Initializes modules operating on the draft.</summary>
    public TemplateModules(TemplateDraft draft)
    {
      Guard.ThrowIf.Argument.IsNull(draft, nameof(draft));
      _draft = draft;
    }

    /// <summary>Layout of the controller in the draft.</summary>
    public Wiring.Layout.ControllerLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit>? HostOf(DbAsuNodeTemplateUnit controller)
    {
      Guard.ThrowIf.Argument.IsNull(controller, nameof(controller));
      // Null when no controller layout in the draft belongs to this unit.
      return _draft.Layout.Controllers.FirstOrDefault(layout => layout.Unit == controller);
    }

    /// <summary>Attaches module to the free device port of the controller.</summary>
    public DbAsuNodeTemplateModule? AddModule(
      DbAsuNodeTemplateUnit controller, DbOpsDevice module)
    {
      Guard.ThrowIf.Argument.IsNull(controller, nameof(controller));
      Guard.ThrowIf.Argument.IsNull(module, nameof(module));

      var host = HostOf(controller);
      // Uses the first port PortsFor offers. With no layout or no suitable port it returns null
      // and leaves the draft unchanged.
      if (host?.PortsFor(module).FirstOrDefault() is not { } port)
        return null;
      var created = NewModule(module);

      // The module hangs on the controller through the controller's unit id and the chosen port's
      // TrainId.
      created.HostUnitId = controller.UnitId;
      created.HostPortId = port.TrainId;
      _draft.Add(created);
      return created;
    }

    /// <summary>Adds the standing into the composition.</summary>
    public DbAsuNodeTemplateModule? AddStanding(DbOpsDevice module)
    {
      Guard.ThrowIf.Argument.IsNull(module, nameof(module));

      // Only devices that CabinetKind accepts become standing modules, and they get no host.
      if (!CabinetKind.Instance.TakesModule(module))
        return null;
      var created = NewModule(module);

      _draft.Add(created);
      return created;
    }

    /// <summary>Whether the module can be hanged onto the free port of the host.</summary>
    public bool CanRehang(DbAsuNodeTemplateUnit module, DbAsuNodeTemplateUnit host, int portId)
    {
      Guard.ThrowIf.Argument.IsNull(module, nameof(module));
      Guard.ThrowIf.Argument.IsNull(host, nameof(host));

      // Null when the unit matches no module in the draft.
      var placed = ModuleOf(module);

      // Refused when the module has no device, hangs on another host, would stay on its current
      // port, or the host has no controller layout. For example, a module on host 5 port 2 asked
      // to go to host 5 port 2 gives false.
      if (placed?.Device is not { } device
        || placed.HostUnitId != host.UnitId || portId == _draft.HostPortOf(placed)
        || HostOf(host) is not { } layout)
        return false;
      // The port is accepted only if it is among those the layout offers for this device and
      // placed module.
      return layout.PortsFor(device, placed).Any(port => port.TrainId == portId);
    }

    /// <summary>Hangs the module onto the free port of the host.</summary>
    public bool Rehang(DbAsuNodeTemplateUnit module, DbAsuNodeTemplateUnit host, int portId)
    {
      Guard.ThrowIf.Argument.IsNull(module, nameof(module));
      Guard.ThrowIf.Argument.IsNull(host, nameof(host));
      // ModuleOf is called again because CanRehang does not return the module it found.
      if (!CanRehang(module, host, portId) || ModuleOf(module) is not { } placed)
        return false;

      _draft.Rehang(placed, portId);
      return true;
    }

    /// <summary>Removes the module from the composition.</summary>
    public bool RemoveModule(DbAsuNodeTemplateUnit module)
    {
      Guard.ThrowIf.Argument.IsNull(module, nameof(module));
      // An unknown unit returns false and leaves the draft unchanged.
      if (ModuleOf(module) is not { } placed)
        return false;

      _draft.Remove(placed);
      return true;
    }

    private DbAsuNodeTemplateModule? ModuleOf(DbAsuNodeTemplateUnit unit)
      => _draft.Modules.FirstOrDefault(module => module == unit);

    /// <summary>
    /// Each call takes a new unit id from the draft. The position is the next numbered name for the
    /// cabinet device letter code, given the positions of all units already in the draft.
    /// </summary>
    private DbAsuNodeTemplateModule NewModule(Data.IDbObject module)
      => new()
      {
        UnitId = _draft.NextUnitId(),
        Position = NumberedNames.Next(new AsuLetterCodes().CabinetDevice, _draft.Units.Select(other => other.Position)),
        UtilityObject = module,
      };
  }
}
