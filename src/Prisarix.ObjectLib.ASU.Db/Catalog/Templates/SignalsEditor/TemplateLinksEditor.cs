using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring;
using Prisarix.ObjectLib.ASU.Db.Wiring.Drop;
using Prisarix.ObjectLib.ASU.Db.Wiring.Layout;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates.SignalsEditor
{
    /// <summary>
    /// The logic behind the form that edits the links of the selected cabinet template.
    /// </summary>
    public sealed class TemplateLinksEditor : INotifyPropertyChanged, ITemplateTreeCommands
    {

        #region Data

        private readonly DbAsuNodeTemplate _template;

        private readonly ITemplateLinksDialogs _dialogs;

        private readonly Action<Action> _runFromMenu;

        private readonly TemplateDraft _draft;

        private readonly TemplateModules _modules;

        private readonly TemplateWiring _wiring;

        private ControllerChoice? _connectAllTarget;

        private ImmutableArray<IItem> _roots = [];

        private ImmutableArray<ITemplateTreeRow> _selected = [];

        #endregion

        #region Init

        /// <summary>
        /// Initializes the editor for the given template.
        /// </summary>
        /// <param name="template">The template: the links of its standing units.</param>
        /// <param name="dialogs">The dialogs that ask a device and report mistakes.</param>
        /// <param name="runFromMenu">
        /// Runs an operation chosen in the context menu. Each of them leaves the form, so the
        /// host runs it once the menu is gone.
        /// </param>
        public TemplateLinksEditor(DbAsuNodeTemplate template, ITemplateLinksDialogs dialogs,
                                   Action<Action>? runFromMenu = null)
        {
            ThrowIf.Argument.IsNull(template, nameof(template));
            ThrowIf.Argument.IsNull(dialogs, nameof(dialogs));

            _template = template;
            _dialogs = dialogs;
            // Without a host, a command picked in the menu runs at once.
            _runFromMenu = runFromMenu ?? (command => command());

            _draft = new TemplateDraft(template);
            _modules = new TemplateModules(_draft);
            _wiring = new TemplateWiring(_draft);

            TemplateControllers = [
                .. template.StandingUnits.Select(unit => new ControllerChoice(unit))
            ];

            Choices = [.. TemplateControllers.Prepend(ControllerChoice.Cabinet)];

            // There is one row per signal of the draft, and the list is fixed for the life of the
            // editor. Rebuilds only update the place each row shows.
            Rows = [
                .. _draft.Signals.Select(signal => new TemplateLinkRow(signal, template.TextOf(signal.Unit, signal.Connection)))
            ];

            // When the template has no standing units, the target is Cabinet.
            _connectAllTarget = TemplateControllers.FirstOrDefault() ?? ControllerChoice.Cabinet;

            ConnectAllCommand = new RelayCommand(_ => ConnectAll(), _ => !Rows.IsEmpty && ConnectAllTarget != null);
            AddModuleCommand = new RelayCommand(_ => AddModule(), _ => CanAddModule);
            DisconnectCommand = new RelayCommand(_ => Disconnect(), _ => CanDisconnect);
            DeleteCommand = new RelayCommand(_ => DeleteModule(), _ => CanDelete);

            // The first build can replace TemplateControllers and Choices through ShowChoices when
            // the layout differs from the standing units.
            Rebuild(select: null);
        }

        /// <summary>
        /// Occurs when the value of a property of the editor is changed.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the title of the form.
        /// </summary>
        public string Title
        {
            get
            {
                return AsuDbLocalizationDictionary.СигналыШаблона.GetLocalizedString() + ": " + _template.DbName;
            }
        }

        /// <summary>
        /// Gets the standing units of the template, cabinets.
        /// </summary>
        public ImmutableArray<ControllerChoice> TemplateControllers { get; private set; }

        /// <summary>
        /// Gets the controllers shown in the “connect all to” drop-down box.
        /// </summary>
        public ImmutableArray<ControllerChoice> Choices { get; private set; }

        /// <summary>
        /// Gets the signals of the template: its own and those of its modules.
        /// </summary>
        public ImmutableArray<TemplateLinkRow> Rows { get; }

        /// <summary>
        /// Gets a value indicating whether there are no signals at all, so the connectors of an
        /// empty template are not shown either.
        /// </summary>
        public bool HasNoSignals
        {
            get
            {
                return Rows.IsEmpty;
            }
        }

        /// <summary>
        /// Gets the top-level rows of the tree.
        /// </summary>
        public ImmutableArray<IItem> Roots
        {
            get
            {
                return _roots;
            }
            private set
            {
                _roots = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Roots)));
            }
        }

        /// <summary>
        /// Gets the row to select once the tree is shown again.
        /// </summary>
        public TemplateRowKey? KeyToSelect { get; private set; }

        /// <summary>
        /// Gets or sets the controller to which the “connect all” command takes the signals.
        /// </summary>
        public ControllerChoice? ConnectAllTarget
        {
            get
            {
                return _connectAllTarget;
            }
            set
            {
                // Choices are compared by reference, so a new choice for the same unit still
                // raises the change.
                if (ReferenceEquals(_connectAllTarget, value))
                {
                    return;
                }

                _connectAllTarget = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ConnectAllTarget)));
            }
        }

        /// <summary>
        /// Gets the command that takes the signals of the template to one controller.
        /// </summary>
        public System.Windows.Input.ICommand ConnectAllCommand { get; }

        /// <summary>
        /// Gets the command adding a module to the row of a tree.
        /// </summary>
        public System.Windows.Input.ICommand AddModuleCommand { get; }

        /// <summary>
        /// Gets the command disconnecting the signals of the row of a tree.
        /// </summary>
        public System.Windows.Input.ICommand DisconnectCommand { get; }

        /// <summary>
        /// Gets the command deleting a module and the row of a tree.
        /// </summary>
        public System.Windows.Input.ICommand DeleteCommand { get; }

        /// <summary>
        /// Gets a value indicating whether a module may be added to the selected row.
        /// </summary>
        public bool CanAddModule
        {
            get
            {
                // A module can only be added when exactly one row is selected.
                return _selected.Length == 1 && _selected[0].ModuleHost != null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the signals of the selected rows may be disconnected.
        /// </summary>
        public bool CanDisconnect
        {
            get
            {
                // Every selected row must allow a disconnect.
                return !_selected.IsEmpty && _selected.All(row => row.CanDisconnect);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the selected module may be deleted.
        /// </summary>
        public bool CanDelete
        {
            get
            {
                return _selected.Length == 1 && _selected[0].Module != null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the selected row has any command at all, so an
        /// additional line may be shown for them.
        /// </summary>
        public bool HasRowCommands
        {
            get
            {
                return CanAddModule || CanDisconnect || CanDelete;
            }
        }
        #endregion

        #region Behaviors

        /// <summary>
        /// Remembers the rows that are now selected.
        /// </summary>
        /// <param name="rows">The rows that are now selected.</param>
        public void Select(ImmutableArray<IItem> rows)
        {
            // Items that are not tree rows are dropped. The Can properties see only tree rows.
            _selected = [.. rows.OfType<ITemplateTreeRow>()];

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CanAddModule)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CanDisconnect)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CanDelete)));
            // HasRowCommands depends on the other three values, so it has to be raised as well.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HasRowCommands)));
        }

        /// <summary>
        /// Takes a module or signal rows to the place the user dropped them on.
        /// </summary>
        /// <param name="dragged">The rows that are dragged.</param>
        /// <param name="target">The row the rows are dropped on.</param>
        public void Drop(IEnumerable<IItem> dragged, IItem target)
        {
            ThrowIf.Argument.IsNull(dragged, nameof(dragged));

            ImmutableArray<IItem> rows = [.. dragged];

            if (target is not ITemplateTreeRow targetRow)
            {
                return;
            }

            (DbAsuNodeTemplateUnit Module, DbAsuNodeTemplateUnit HostUnit, int PortId)? rehung = ModuleRehungOn(rows, targetRow);

            if (rehung != null)
            {
                if (_modules.Rehang(rehung.Value.Module, rehung.Value.HostUnit, rehung.Value.PortId))
                {
                    Rebuild(((ITemplateTreeRow)rows[0]).Key);
                }

                return;
            }

            if (targetRow.DropPlace is not TemplatePlace place)
            {
                return;
            }

            // Dragged rows that are the target itself, or that contain it, are left out. Dropping
            // a row onto itself or onto one of its own children therefore moves no signals from
            // that row.
            ImmutableArray<AsuTemplateConnection> signals = SignalsDroppedOn(target, rows);
            DbAsuNodeTemplateUnit? device = place.Device;

            // A place without a device is the unconnected area. Dropping signals there disconnects
            // them instead of connecting them.
            if (device == null)
            {
                if (_wiring.Disconnect(signals) > 0)
                {
                    Rebuild(targetRow.Key);
                }

                return;
            }

            DropPlan<AsuTemplateConnection, DbAsuNodeTemplateUnit> plan = _wiring.Connect(signals, device, place.PortId);

            if (!plan.Moves.IsEmpty)
            {
                Rebuild(targetRow.Key);
            }

            // The warning is shown even when nothing moved. Overflow holds the signals that found
            // no free port on the device.
            WarnOfOverflow(device, plan.Overflow);
        }

        /// <summary>
        /// Determines whether the rows may be dropped on the given row.
        /// </summary>
        /// <param name="dragged">The rows that are dragged.</param>
        /// <param name="target">The row the rows are dropped on.</param>
        public bool CanDrop(IEnumerable<IItem> dragged, IItem target)
        {
            ThrowIf.Argument.IsNull(dragged, nameof(dragged));

            ImmutableArray<IItem> rows = [.. dragged];

            if (target is not ITemplateTreeRow targetRow)
            {
                return false;
            }

            (DbAsuNodeTemplateUnit Module, DbAsuNodeTemplateUnit HostUnit, int PortId)? rehung = ModuleRehungOn(rows, targetRow);

            if (rehung != null)
            {
                return _modules.CanRehang(rehung.Value.Module, rehung.Value.HostUnit, rehung.Value.PortId);
            }

            if (targetRow.DropPlace is not TemplatePlace place)
            {
                return false;
            }

            ImmutableArray<AsuTemplateConnection> signals = SignalsDroppedOn(target, rows);
            DbAsuNodeTemplateUnit? device = place.Device;

            // This mirrors Drop but only uses the preview calls, so asking whether a drop is
            // allowed never changes the draft.
            return device == null
                ? _wiring.PreviewDisconnect(signals) > 0
                : !_wiring.PreviewConnect(signals, device, place.PortId).IsEmpty;
        }

        void ITemplateTreeCommands.AddModule()
        {
            AddModule();
        }

        void ITemplateTreeCommands.Disconnect()
        {
            Disconnect();
        }

        void ITemplateTreeCommands.DeleteModule()
        {
            DeleteModule();
        }

        void ITemplateTreeCommands.RunFromMenu(Action command)
        {
            ThrowIf.Argument.IsNull(command, nameof(command));

            _runFromMenu(command);
        }
        #endregion

        #region Public

        /// <summary>
        /// Saves the links and texts of the signals to the template once the editor is OK-ed.
        /// </summary>
        public void Apply()
        {
            _draft.Apply();

            // The texts are saved after the links, and all texts are replaced by those of every
            // row, including rows the user never edited.
            _template.ReplaceTexts([
                .. Rows.Select(row => new TemplateSignalText(row.Signal, new AsuSignalText(row.Name, row.Range)))
            ]);
        }
        #endregion

        #region Commands

        private void AddModule()
        {
            // The check is repeated because the ITemplateTreeCommands members call this method
            // directly, without going through the command's CanExecute.
            if (!CanAddModule)
            {
                return;
            }

            DbAsuNodeTemplateUnit? host = _selected[0].ModuleHost;

            if (host == null)
            {
                return;
            }

            ControllerLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit>? hosting = _modules.HostOf(host);

            if (hosting == null)
            {
                return;
            }

            DbOpsDevice? chosen = _dialogs.PickModule(hosting.ModuleTables, hosting.Fits, hosting.Prepare);

            if (chosen == null)
            {
                return;
            }

            DbAsuNodeTemplateModule? module = _modules.AddModule(host, chosen);

            if (module != null)
            {
                // The new module's row is selected by its unit id.
                Rebuild(select: new TemplateRowKey(typeof(TemplateModuleRow), module.UnitId));
            }
        }

        private void Disconnect()
        {
            if (!CanDisconnect)
            {
                return;
            }

            // Only the parent of the first selected row is used to pick the row to select after a
            // disconnect of several rows.
            TemplateRowKey? parent = _selected[0].ParentKey;
            ImmutableArray<AsuTemplateConnection> signals = [.. _selected.SelectMany(row => row.Signals)];
            int removed = _wiring.Disconnect(signals);

            if (removed > 0)
            {
                Rebuild(parent);
            }
        }

        private void DeleteModule()
        {
            if (!CanDelete)
            {
                return;
            }

            DbAsuNodeTemplateUnit? module = _selected[0].Module;

            if (module == null)
            {
                return;
            }

            TemplateRowKey? parent = _selected[0].ParentKey;

            if (_modules.RemoveModule(module))
            {
                Rebuild(parent);
            }
        }

        private void ConnectAll()
        {
            ControllerChoice? target = ConnectAllTarget;

            if (target == null)
            {
                return;
            }

            ImmutableArray<AsuTemplateConnection> signals = _draft.Signals;
            DbAsuNodeTemplateUnit? controller = target.Unit;

            // The Cabinet choice has no unit. Choosing it disconnects every signal, and the tree
            // is rebuilt whatever the number removed.
            if (controller == null)
            {
                _wiring.Disconnect(signals);
                // After disconnecting all signals, the unconnected row is selected.
                Rebuild(select: new TemplateRowKey(typeof(UnconnectedRow), 0));
                return;
            }

            // Every signal of the draft is connected starting at port 0 of the controller.
            DropPlan<AsuTemplateConnection, DbAsuNodeTemplateUnit> plan = _wiring.Connect(signals, controller, portId: 0);

            // The tree is rebuilt before the warning, so the result is already shown behind the
            // dialog.
            Rebuild(select: new TemplateRowKey(typeof(TemplateControllerRow), controller.UnitId));
            WarnOfOverflow(controller, plan.Overflow);
        }

        private void WarnOfOverflow(DbAsuNodeTemplateUnit device, ImmutableArray<AsuTemplateConnection> overflow)
        {
            if (overflow.IsEmpty)
            {
                return;
            }

            ImmutableArray<PortKind> kinds = [.. overflow.Select(signal => PortKind.NeededBy(signal.Connection.ConnectionType()))];
            string message = AsuDbLocalizationDictionary.НеХватилоПортов.GetLocalizedString();

            // The localized message takes the device title as its first argument and the summary
            // of the missing port kinds as its second.
            _dialogs.ShowWarning(string.Format(message, device.Title, FillText.Summary(kinds)));
        }

        /// <summary>
        /// Determines whether the rows dropped hang a module on another place of the
        /// controller that holds it.
        /// </summary>
        private (DbAsuNodeTemplateUnit Module, DbAsuNodeTemplateUnit HostUnit, int PortId)? ModuleRehungOn(ImmutableArray<IItem> dragged, ITemplateTreeRow target)
        {
            if (dragged.Length != 1)
            {
                return null;
            }

            if (dragged[0] is not ITemplateTreeRow { Module: DbAsuNodeTemplateUnit module })
            {
                return null;
            }

            if (target.HangPlace is not TemplatePlace place)
            {
                return null;
            }

            DbAsuNodeTemplateUnit? hostUnit = place.Device;

            if (hostUnit == null)
            {
                return null;
            }

            // Only a module that the place's controller already holds counts as being moved.
            // Modules of other controllers return null.
            return _modules.HostOf(hostUnit)?.Holds(module) == true ? (module, hostUnit, place.PortId) : null;
        }
        #endregion

        #region Tree

        /// <summary>
        /// Builds the rows of the tree once again, so the shown signals follow the links.
        /// </summary>
        /// <param name="select">The row to select once the tree is shown again.</param>
        private void Rebuild(TemplateRowKey? select)
        {
            // Controllers come first, then modules without a host, and the unconnected row always
            // comes last. A module without a host gets neither hosting nor a parent key.
            TemplateLayout<AsuTemplateConnection> layout = _draft.Layout;
            ImmutableArray<IItem>.Builder roots = ImmutableArray.CreateBuilder<IItem>();

            foreach (ControllerLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit> controller in layout.Controllers)
            {
                roots.Add(ControllerRow(controller));
            }

            foreach (DbAsuNodeTemplateModule module in layout.Orphans)
            {
                roots.Add(new TemplateModuleRow(module, hosting: null, parent: null, this));
            }

            roots.Add(UnconnectedRowOf(layout.Unlinked));
            // This updates the shown places of all Rows, not only the rows in the tree.
            ShowPlaces(layout);
            ShowChoices(layout);

            // KeyToSelect is set before Roots because setting Roots raises PropertyChanged. A
            // handler that reacts to the new tree must already see the key of the row to select.
            KeyToSelect = select;
            Roots = roots.ToImmutable();
        }

        /// <summary>
        /// Updates the drop-down lists of the controllers once the collection of the template
        /// changes.
        /// </summary>
        private void ShowChoices(TemplateLayout<AsuTemplateConnection> layout)
        {
            ImmutableArray<DbAsuNodeTemplateUnit> controllers = [
                .. layout.Controllers.Select(controller => controller.Unit)
            ];

            // When the controllers in the new layout are the same units in the same order,
            // compared by reference, the existing choices are kept. Their instances stay the same,
            // so a bound selection in the drop-down box is not lost.
            if (TemplateControllers.Select(choice => choice.Unit)
                .SequenceEqual(controllers, ReferenceEqualityComparer.Instance))
            {
                return;
            }

            // The current target is read before the lists are replaced. Choices for units that are
            // still present are reused, so the target can still be found in Choices afterwards. If
            // it is gone, the target falls back to the first controller, or to Cabinet when there
            // are none.
            ControllerChoice? chosen = _connectAllTarget;
            TemplateControllers = [
                .. controllers.Select(unit => TemplateControllers.FirstOrDefault(choice => ReferenceEquals(choice.Unit, unit)) ?? new ControllerChoice(unit))
            ];

            Choices = [.. TemplateControllers.Prepend(ControllerChoice.Cabinet)];

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TemplateControllers)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Choices)));

            ConnectAllTarget = chosen != null && Choices.Contains(chosen) ? chosen : TemplateControllers.FirstOrDefault() ?? ControllerChoice.Cabinet;
        }

        /// <summary>
        /// Builds the row of a controller with its modules.
        /// </summary>
        private TemplateControllerRow ControllerRow(ControllerLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit> controller)
        {
            TemplateControllerRow row = new(controller, this);

            // Connectors of a controller have no host. Connectors of a module carry the controller
            // title and the label of the host port.
            AddConnectors(row, controller.Unit, controller.Connectors, ConnectorHost.None);
            // Only controller ports are given their modules. Module rows get PortModules.None.
            AddKinds(row, controller.Unit, controller.Fill, PortModules.Of(controller));

            foreach (ModuleLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit> module in controller.Modules)
            {
                TemplateModuleRow moduleRow = new(module.Unit, module, row.Key, this);

                AddConnectors(moduleRow, module.Unit, module.Connectors, new ConnectorHost(controller.Unit.Title, module.HostPortLabel));
                AddKinds(moduleRow, module.Unit, module.Fill, PortModules.None);

                row.Children.Add(moduleRow);
            }

            return row;
        }

        /// <summary>
        /// Adds the connectors of a device.
        /// </summary>
        private static void AddConnectors<TRow>(TRow row, DbAsuNodeTemplateUnit device, ImmutableArray<Connector> connectors, ConnectorHost host) where TRow : IItemComposite, ITemplateTreeRow
        {
            foreach (Connector connector in connectors)
            {
                row.Children.Add(new TemplateConnectorRow(connector, device, host, row.Key));
            }
        }

        /// <summary>
        /// Adds the kinds of ports of a device with their ports and signals.
        /// </summary>
        private void AddKinds<TRow>(TRow row, DbAsuNodeTemplateUnit device, PortFill<AsuTemplateConnection> fill, PortModules modules) where TRow : IItemComposite, ITemplateTreeRow
        {
            TemplateRowPlace fromHere = new(row.Key, this);

            foreach (KindFill<AsuTemplateConnection> kind in fill.Kinds.InDisplayOrder(kind => kind.Kind))
            {
                TemplateKindRow kindRow = new(kind, device, fromHere);
                TemplateRowPlace forPorts = fromHere.Under(kindRow.Key);

                foreach (DevicePort<AsuTemplateConnection> port in kind.Ports)
                {
                    TemplatePortRow portRow = new(port, device, modules, forPorts);

                    // Signal rows are listed under a port only when the port takes many signals.
                    if (port.TakesMany)
                    {
                        TemplateRowPlace forSignals = forPorts.Under(portRow.Key);

                        foreach (PortSignal<AsuTemplateConnection> signal in port.Signals)
                        {
                            portRow.Children.Add(new TemplateSignalRow(signal, portRow.DropPlace, forSignals));
                        }
                    }

                    kindRow.Children.Add(portRow);
                }

                foreach (AsuTemplateConnection signal in kind.Unplaced)
                {
                    // Signals of the device that have no port are listed under their kind with
                    // port numbers, while the signals of the unconnected row below are listed
                    // without them.
                    kindRow.Children.Add(new TemplateSignalRow(signal, kindRow.DropPlace, portNumbered: true, forPorts));
                }

                row.Children.Add(kindRow);
            }
        }

        /// <summary>
        /// Builds the row that gathers the signals not connected at all, kind by kind in the
        /// order of the ports of a cabinet.
        /// </summary>
        private UnconnectedRow UnconnectedRowOf(ImmutableArray<AsuTemplateConnection> signals)
        {
            UnconnectedRow row = new(signals);

            var kinds = signals
                       .GroupBy(signal => PortKind.NeededBy(signal.Connection.ConnectionType()))
                       .Select(group => (Need: group.Key, Signals: group.ToImmutableArray()))
                       .ToImmutableArray()
                       .InDisplayOrder(need => need.Need);

            foreach ((PortKind need, ImmutableArray<AsuTemplateConnection> needed) in kinds)
            {
                UnconnectedKindRow kindRow = new(need, needed, row.Key);
                TemplateRowPlace forSignals = new(kindRow.Key, this);

                foreach (AsuTemplateConnection signal in needed)
                {
                    kindRow.Children.Add(new TemplateSignalRow(signal, kindRow.DropPlace, portNumbered: false, forSignals));
                }

                row.Children.Add(kindRow);
            }

            return row;
        }

        /// <summary>
        /// Updates the place a signal is shown as being in: its cabinet and port number.
        /// </summary>
        private void ShowPlaces(TemplateLayout<AsuTemplateConnection> layout)
        {
            // The key is the unit id and the train id. A later entry for the same key overwrites
            // an earlier one.
            Dictionary<(int UnitId, int TrainId), (string ControllerTitle, string PortLabel)> places = [];

            foreach (ControllerLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit> controller in layout.Controllers)
            {
                AddPlaces(places, controller.Unit, controller.Fill);

                foreach (ModuleLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit> module in controller.Modules)
                {
                    AddPlaces(places, module.Unit, module.Fill);
                }
            }

            string didNotConnected = AsuDbLocalizationDictionary.НеПодключен.GetLocalizedString();

            foreach (TemplateLinkRow row in Rows)
            {
                (string ControllerTitle, string PortLabel) place = places.TryGetValue((row.Signal.Unit.UnitId, row.Signal.Connection.TrainId), out (string, string) found) ? found : (didNotConnected, string.Empty);

                row.ShowPlace(place.ControllerTitle, place.PortLabel);
            }
        }

        private static void AddPlaces(Dictionary<(int UnitId, int TrainId), (string ControllerTitle, string PortLabel)> places, DbAsuNodeTemplateUnit device, PortFill<AsuTemplateConnection> fill)
        {
            foreach (DevicePort<AsuTemplateConnection> port in fill.Ports)
            {
                foreach (PortSignal<AsuTemplateConnection> signal in port.Signals)
                {
                    places[(signal.Signal.Unit.UnitId, signal.Signal.Connection.TrainId)] = (device.Title, port.Label);
                }
            }

            foreach (AsuTemplateConnection signal in fill.Unplaced)
            {
                // Signals of the device that have no port get the device title and an empty port
                // label.
                places[(signal.Unit.UnitId, signal.Connection.TrainId)] = (device.Title, string.Empty);
            }
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Gets the signals carried by the rows that are dropped and not already inside the
        /// target.
        /// </summary>
        /// <param name="target">The row the rows are dropped on.</param>
        /// <param name="dragged">The rows that are dragged.</param>
        private static ImmutableArray<AsuTemplateConnection> SignalsDroppedOn(IItem target, ImmutableArray<IItem> dragged)
        {
            return [.. dragged
                      .Where(item => !Holds(item, target))
                      .OfType<ITemplateTreeRow>()
                      .SelectMany(item => item.Signals)];
        }

        /// <summary>
        /// Determines whether one row is the other or lies inside it.
        /// </summary>
        /// <param name="row">The row being checked.</param>
        /// <param name="other">The row that may be holding it.</param>
        private static bool Holds(IItem row, IItem other)
        {
            // The search uses an explicit stack, so deep trees do not need recursion. It walks
            // from row down through its children looking for other, so it is true when other is
            // row or lies beneath it.
            Stack<IItem> stack = new();

            stack.Push(row);

            while (stack.Count > 0)
            {
                IItem item = stack.Pop();

                if (ReferenceEquals(item, other))
                {
                    return true;
                }

                if (item is IItemComposite composite)
                {
                    foreach (IItem child in composite.Children)
                    {
                        stack.Push(child);
                    }
                }
            }

            return false;
        }
        #endregion

    }
}
