/*
 * Edits how a template's signals are wired to its controllers and modules, working only on a draft
 * until Apply writes it back. The wiring is shown as a tree of controllers, their modules, port
 * kinds, ports and signals, with orphan modules and a group of unconnected signals after them.
 * Drag-and-drop, connect-all, add-module, disconnect and delete all go through TemplateModules and
 * TemplateWiring, which share the one TemplateDraft. After a change that took effect, Rebuild
 * rereads the draft's layout, refreshes the place shown on each signal row and the controller
 * choices, then publishes new Roots with a key to select. The tree reports its selection through
 * Select, and that selection drives the Can* properties that gate the row commands.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

using Prisarix.ObjectLib.ASU.Db.Catalog;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Wiring.Drop;
using Prisarix.ObjectLib.ASU.Db.Wiring.Layout;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

#endregion

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor
{
    /// <summary>
    /// Редактор связей сигналов шаблона. <b>Не меняет шаблон вне <see cref="Apply"/></b>:
    /// все правки копятся в черновике.
    /// </summary>
    public sealed class TemplateLinksEditor : INotifyPropertyChanged, ITemplateTreeCommands
    {
        private readonly DbAsuNodeTemplate _template;
        private readonly ITemplateLinksDialogs _dialogs;
        /// <summary>
        /// Wrapper that menu-launched row commands run through; RunFromMenu hands every command to
        /// it.
        /// </summary>
        private readonly Action<Action> _runFromMenu;

        /// <summary>
        /// The draft is the single shared state: _modules and _wiring are both built over it, so a
        /// change made by either shows up in the next _draft.Layout read by Rebuild.
        /// </summary>
        private readonly TemplateDraft _draft;
        private readonly TemplateModules _modules;
        private readonly TemplateWiring _wiring;

        /// <summary>
        /// A choice whose Unit is null (the cabinet) makes ConnectAll disconnect every signal
        /// instead of connecting it.
        /// </summary>
        private ControllerChoice _connectAllTarget;
        private ImmutableArray<IItem> _roots = ImmutableArray<IItem>.Empty;
        /// <summary>
        /// Holds only the selected items that are ITemplateTreeRow; Select drops any other items.
        /// </summary>
        private ImmutableArray<ITemplateTreeRow> _selected = ImmutableArray<ITemplateTreeRow>.Empty;

        public TemplateLinksEditor(DbAsuNodeTemplate template, ITemplateLinksDialogs dialogs,
                                   Action<Action> runFromMenu = null)
        {
            Guard.ThrowIf.Argument.IsNull(template, nameof(template));
            Guard.ThrowIf.Argument.IsNull(dialogs, nameof(dialogs));

            _template = template;
            _dialogs = dialogs;
            // With no wrapper supplied, a command is simply invoked in place.
            _runFromMenu = runFromMenu ?? (static command => command());
            _draft = new TemplateDraft(template);
            _modules = new TemplateModules(_draft);
            _wiring = new TemplateWiring(_draft);

            // Built from StandingUnits only as a start; ShowChoices replaces both lists when the
            // layout's controllers differ.
            TemplateControllers = template.StandingUnits.Select(unit => new ControllerChoice(unit)).ToImmutableArray();
            // The cabinet always comes first in Choices, ahead of the controllers.
            Choices = ImmutableArray.ToImmutableArray(
                TemplateControllers.Prepend(ControllerChoice.Cabinet));
            // Built once from the draft's signals with their current template text; the array
            // never changes, ShowPlaces updates these same row objects, and Apply reads their text
            // back.
            Rows = _draft.Signals
                         .Select(signal => new TemplateLinkRow(signal, template.TextOf(signal.Unit, signal.Connection)))
                         .ToImmutableArray();
            // Defaults to the first controller, or to the cabinet when the template has none.
            _connectAllTarget = TemplateControllers.FirstOrDefault() ?? ControllerChoice.Cabinet;

            // Connect-all is only enabled when there is at least one signal and a target is
            // chosen.
            ConnectAllCommand = new RelayCommand(_ => ConnectAll(),
                                                 _ => !Rows.IsEmpty && ConnectAllTarget is not null);
            AddModuleCommand = new RelayCommand(_ => AddModule(), _ => CanAddModule);
            DisconnectCommand = new RelayCommand(_ => Disconnect(), _ => CanDisconnect);
            DeleteCommand = new RelayCommand(_ => DeleteModule(), _ => CanDelete);

            // The first Rebuild builds the tree with nothing selected, and through ShowChoices it
            // may already replace the controller lists built above.
            Rebuild(null);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Title => AsuDbLocalizationDictionary.СигналыШаблона.GetLocalizedString() + ": " + _template.DbName;

        /// <summary>
        /// Контроллеры шаблона: только стоячие единицы.
        /// </summary>
        public ImmutableArray<ControllerChoice> TemplateControllers { get; private set; }

        /// <summary>
        /// То же самое плюс шкаф.
        /// </summary>
        public ImmutableArray<ControllerChoice> Choices { get; private set; }
        public ImmutableArray<TemplateLinkRow> Rows { get; }
        public bool HasNoSignals => Rows.IsEmpty;

        /// <summary>
        /// Дерево монтажа: сигналы по контроллерам, модулям и клеммам.
        /// </summary>
        public ImmutableArray<IItem> Roots
        {
            get => _roots;
            private set
            {
                _roots = value;
                // Raised on every assignment, even when the same array is set again, so each
                // Rebuild refreshes the view.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Roots)));
            }
        }

        /// <summary>
        /// Что выделить в дереве после перестроения.
        /// </summary>
        public TemplateRowKey? KeyToSelect { get; private set; }

        public ControllerChoice ConnectAllTarget
        {
            get => _connectAllTarget;
            set
            {
                // The change notification is skipped when the same choice is set again, and
                // ShowChoices relies on this when it keeps the previous target.
                if (_connectAllTarget == value) return;
                _connectAllTarget = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ConnectAllTarget)));
            }
        }

        public ICommand ConnectAllCommand { get; }
        public ICommand AddModuleCommand { get; }
        public ICommand DisconnectCommand { get; }
        public ICommand DeleteCommand { get; }

        /// <inheritdoc />
        public bool CanAddModule => _selected.Length == 1 && _selected[0].ModuleHost is not null;

        /// <inheritdoc />
        public bool CanDisconnect => !_selected.IsEmpty && _selected.All(static row => row.CanDisconnect);

        /// <inheritdoc />
        public bool CanDelete => _selected.Length == 1 && _selected[0].Module is not null;

        /// <summary>
        /// Select raises a change for this together with the three properties it combines.
        /// </summary>
        public bool HasRowCommands => CanAddModule || CanDisconnect || CanDelete;

        /// <inheritdoc />
        public void Select(ImmutableArray<IItem> rows)
        {
            // Replaces the whole selection on each call and notifies every command-availability
            // property, since any of them may flip.
            _selected = ImmutableArray.ToImmutableArray(rows.OfType<ITemplateTreeRow>());
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CanAddModule)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CanDisconnect)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CanDelete)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HasRowCommands)));
        }

        /// <summary>
        /// Rehanging a module is checked before a signal drop, so one module row dropped on a hang
        /// place of its own host is moved and never treated as a bundle of signals.
        /// </summary>
        public void Drop(IEnumerable<IItem> dragged, IItem target)
        {
            Guard.ThrowIf.Argument.IsNull(dragged, nameof(dragged));

            var items = ImmutableArray.ToImmutableArray(dragged);
            if (target is not ITemplateTreeRow row) return;

            var rehung = ModuleRehungOn(items, row);
            if (rehung is (var module, var host, var port))
            {
                if (_modules.Rehang(module, host, port))
                    Rebuild(((ITemplateTreeRow)items[0]).Key);
                return;
            }

            // Rows without a drop place take no signals.
            if (row.DropPlace is not { } place) return;

            var signals = SignalsDroppedOn(target, items);
            // A place with no device stands for "not connected", so dropping on it disconnects the
            // dragged signals and rebuilds only if at least one changed.
            if (place.Device is null)
            {
                if (_wiring.Disconnect(signals) > 0) Rebuild(row.Key);
                return;
            }

            // The tree is rebuilt only when the plan moved something, but the warning about unfit
            // or overflowing signals is raised either way.
            var plan = _wiring.Connect(signals, place.Device, place.PortId);
            if (!plan.Moves.IsEmpty) Rebuild(row.Key);
            WarnOfLeft(place.Device, plan);
        }

        /// <inheritdoc />
        public bool CanDrop(IEnumerable<IItem> dragged, IItem target)
        {
            Guard.ThrowIf.Argument.IsNull(dragged, nameof(dragged));

            var items = ImmutableArray.ToImmutableArray(dragged);
            if (target is not ITemplateTreeRow row) return false;

            if (ModuleRehungOn(items, row) is (var module, var host, var port))
                return _modules.CanRehang(module, host, port);

            if (row.DropPlace is not { } place) return false;
            var signals = SignalsDroppedOn(target, items);
            return place.Device is null
                       ? _wiring.PreviewDisconnect(signals) > 0
                       : !_wiring.PreviewConnect(signals, place.Device, place.PortId).IsEmpty;
        }

        #region Команды строк дерева

        void ITemplateTreeCommands.AddModule() => AddModule();

        void ITemplateTreeCommands.Disconnect() => Disconnect();

        void ITemplateTreeCommands.DeleteModule() => DeleteModule();

        /// <summary>
        /// Menu commands from tree rows go through the wrapper so the host decides how they run.
        /// </summary>
        void ITemplateTreeCommands.RunFromMenu(Action command)
        {
            Guard.ThrowIf.Argument.IsNull(command, nameof(command));
            _runFromMenu(command);
        }

        #endregion

        /// <summary>
        /// The draft is applied first, then the texts of every signal row are written to the
        /// template in one ReplaceTexts call.
        /// </summary>
        public void Apply()
        {
            _draft.Apply();
            _template.ReplaceTexts(Rows.Select(row => new TemplateSignalText(row.Signal, row.Text))
                                        .ToImmutableArray());
        }

        #region Дерево

        /// <summary>
        /// The availability check is repeated because the command can be reached through the
        /// interface without the RelayCommand's guard.
        /// </summary>
        private void AddModule()
        {
            if (!CanAddModule) return;
            var host = _selected[0].ModuleHost;
            var layout = host is null ? null : _modules.HostOf(host);
            if (layout is null) return;

            // The dialog gets the host's module tables together with its Fits and Prepare members,
            // and returns null when nothing is picked.
            var module = _dialogs.PickModule(layout.ModuleTables, layout.Fits, layout.Prepare);
            if (module is null) return;

            var added = _modules.AddModule(host, module);
            if (added is not null)
                Rebuild(new TemplateRowKey(typeof(TemplateModuleRow), added.UnitId, 0));
        }

        /// <summary>
        /// Signals of all selected rows are disconnected together, and the parent of the first
        /// selected row is what gets selected afterwards.
        /// </summary>
        private void Disconnect()
        {
            if (!CanDisconnect) return;
            var parent = _selected[0].ParentKey;
            if (_wiring.Disconnect(_selected.SelectMany(static row => row.Signals).ToImmutableArray()) > 0)
                Rebuild(parent);
        }

        private void DeleteModule()
        {
            if (!CanDelete) return;
            var module = _selected[0].Module;
            if (module is null) return;
            var parent = _selected[0].ParentKey;
            // Nothing is rebuilt when RemoveModule reports no change.
            if (_modules.RemoveModule(module)) Rebuild(parent);
        }

        /// <summary>
        /// Unlike Drop, this always rebuilds, even when nothing was moved.
        /// </summary>
        private void ConnectAll()
        {
            var choice = ConnectAllTarget;
            if (choice is null) return;
            var signals = _draft.Signals;
            if (choice.Unit is null)
            {
                // The cabinet choice disconnects every draft signal and then selects the
                // unconnected group.
                _wiring.Disconnect(signals);
                Rebuild(new TemplateRowKey(typeof(UnconnectedRow), 0, 0));
                return;
            }

            // Every signal is offered to the chosen controller from port id 0; the controller row
            // is selected and leftovers are reported.
            var plan = _wiring.Connect(signals, choice.Unit, 0);
            Rebuild(new TemplateRowKey(typeof(TemplateControllerRow), choice.Unit.UnitId, 0));
            WarnOfLeft(choice.Unit, plan);
        }

        /// <summary>
        /// Предупреждает о сигналах, которые не удалось разложить по устройству.
        /// </summary>
        private void WarnOfLeft(DbAsuNodeTemplateUnit device, DropPlan<AsuTemplateConnection, DbAsuNodeTemplateUnit> plan)
        {
            var text = FillText.DropWarning(device.Title, NeededBy(plan.Unfit), NeededBy(plan.Overflow));
            if (text.Length > 0) _dialogs.ShowWarning(text);
        }

        /// <summary>
        /// Each signal is reduced to the port kind its connection type needs, and FillText.Summary
        /// turns that list into one text.
        /// </summary>
        private static string NeededBy(ImmutableArray<AsuTemplateConnection> signals)
            => FillText.Summary(signals.Select(static signal => PortKind.NeededBy(signal.Connection.ConnectionType()))
                                       .ToImmutableArray());

        /// <summary>
        /// Единственный модуль, который тянут на место у контроллера, который
        /// его держит, – перевешивание; иначе ничего.
        /// </summary>
        private (DbAsuNodeTemplateUnit Module, DbAsuNodeTemplateUnit Host, int PortId)?
            ModuleRehungOn(ImmutableArray<IItem> dragged, ITemplateTreeRow target)
        {
            // Only a drag of exactly one row that carries a module, dropped on a row with a hang
            // place that has a device, can be a rehang.
            if (dragged.Length != 1) return null;
            if (dragged[0] is not ITemplateTreeRow row || row.Module is not { } module) return null;
            if (target.HangPlace is not { } place || place.Device is not { } host) return null;
            // The module must already be held by that device's layout; if HostOf returns null or
            // Holds is false, null is returned and the drop is handled as signals.
            return _modules.HostOf(host)?.Holds(module) == true ? (module, host, place.PortId) : null;
        }

        /// <summary>
        /// Roots are built in a fixed order: controllers, then orphan modules, then the unconnected
        /// group last.
        /// </summary>
        private void Rebuild(TemplateRowKey? select)
        {
            var layout = _draft.Layout;
            var roots = ImmutableArray.CreateBuilder<IItem>();
            foreach (var controller in layout.Controllers) roots.Add(ControllerRow(controller));
            foreach (var orphan in layout.Orphans)
                roots.Add(new TemplateModuleRow(orphan, null, null, this));
            roots.Add(UnconnectedRowOf(layout.Unlinked));
            // Places and choices are refreshed and KeyToSelect is set before Roots is assigned, so
            // listeners of the Roots change already see the key to select.
            ShowPlaces(layout);
            ShowChoices(layout);
            KeyToSelect = select;
            Roots = roots.ToImmutable();
        }

        /// <summary>
        /// Если состав контроллеров сменился, списки выбора заполняются заново,
        /// а выбранный контроллер сохраняется, пока он в них есть.
        /// </summary>
        private void ShowChoices(TemplateLayout<AsuTemplateConnection> layout)
        {
            // The lists are left alone when the layout has the same controller units in the same
            // order, compared by reference.
            var standing = layout.Controllers.Select(static controller => controller.Unit).ToImmutableArray();
            if (TemplateControllers.Select(static choice => choice.Unit)
                                   .SequenceEqual(standing, ReferenceEqualityComparer.Instance)) return;

            var previous = _connectAllTarget;
            // Choice objects of units that are still present are reused, so the previous target
            // keeps its identity and the Contains check below can find it.
            TemplateControllers = standing.Select(unit => TemplateControllers
                                                              .FirstOrDefault(choice => ReferenceEquals(choice.Unit, unit))
                                                  ?? new ControllerChoice(unit))
                                          .ToImmutableArray();
            Choices = ImmutableArray.ToImmutableArray(
                TemplateControllers.Prepend(ControllerChoice.Cabinet));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TemplateControllers)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Choices)));
            // The previous target stays if it is still offered, the cabinet included; otherwise it
            // falls back to the first controller, or to the cabinet when none is left.
            ConnectAllTarget = previous is not null && Choices.Contains(previous)
                                   ? previous
                                   : TemplateControllers.FirstOrDefault() ?? ControllerChoice.Cabinet;
        }

        /// <summary>
        /// Connectors directly on the controller get ConnectorHost.None, while module connectors
        /// carry the controller's title and the module's host port label.
        /// </summary>
        private TemplateControllerRow ControllerRow(ControllerLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit> controller)
        {
            var row = new TemplateControllerRow(controller, this);
            AddConnectors(row, controller.Unit, controller.Connectors, ConnectorHost.None);
            // Only the controller's own kinds get PortModules.Of(controller); the port kinds of
            // its modules get PortModules.None.
            AddKinds(row, controller.Unit, controller.Fill, PortModules.Of(controller));

            foreach (var module in controller.Modules)
            {
                var moduleRow = new TemplateModuleRow(module.Unit, module, row.Key, this);
                AddConnectors(moduleRow, module.Unit, module.Connectors,
                              new ConnectorHost(controller.Unit.Title, module.HostPortLabel));
                AddKinds(moduleRow, module.Unit, module.Fill, PortModules.None);
                row.Children.Add(moduleRow);
            }
            return row;
        }

        private static void AddConnectors<TRow>(TRow row, DbAsuNodeTemplateUnit device,
                                                ImmutableArray<Connector> connectors, ConnectorHost host)
            where TRow : IItemComposite, ITemplateTreeRow
        {
            foreach (var connector in connectors)
                row.Children.Add(new TemplateConnectorRow(connector, device, host, row.Key));
        }

        private void AddKinds<TRow>(TRow row, DbAsuNodeTemplateUnit device, PortFill<AsuTemplateConnection> fill,
                                    PortModules modules)
            where TRow : IItemComposite, ITemplateTreeRow
        {
            // Drop places nest by key: the place of the kind rows hangs under the device row, and
            // the place of the port rows under their kind row.
            var kindPlace = new TemplateRowPlace(row.Key, this);
            foreach (var kind in FillText.InDisplayOrder(fill.Kinds, kind => kind.Kind))
            {
                var kindRow = new TemplateKindRow(kind, device, kindPlace);
                var portPlace = kindPlace.Under(kindRow.Key);
                foreach (var port in kind.Ports)
                {
                    var portRow = new TemplatePortRow(port, device, modules, portPlace);
                    // Signal child rows are only added under ports that take many signals.
                    if (port.TakesMany)
                    {
                        var manyPlace = portPlace.Under(portRow.Key);
                        foreach (var signal in port.Signals)
                            portRow.Children.Add(new TemplateSignalRow(signal, portRow.DropPlace, manyPlace));
                    }
                    kindRow.Children.Add(portRow);
                }
                // Signals of a kind that have no port are listed under the kind row itself, with
                // the flag set to true.
                foreach (var signal in kind.Unplaced)
                    kindRow.Children.Add(new TemplateSignalRow(signal, kindRow.DropPlace, true, portPlace));
                row.Children.Add(kindRow);
            }
        }

        private UnconnectedRow UnconnectedRowOf(ImmutableArray<AsuTemplateConnection> signals)
        {
            var row = new UnconnectedRow(signals);
            // Unconnected signals are grouped by the port kind they need, and the groups are put
            // in the order FillText.InDisplayOrder gives for kinds.
            var byNeed = FillText.InDisplayOrder(
                signals.GroupBy(static signal => PortKind.NeededBy(signal.Connection.ConnectionType()))
                       .Select(static group => (Need: group.Key,
                                                Signals: ImmutableArray.ToImmutableArray(group)))
                       .ToImmutableArray(),
                static need => need.Need);
            foreach (var (need, kindSignals) in byNeed)
            {
                var kind = new UnconnectedKindRow(need, kindSignals, row.Key);
                var signalPlace = new TemplateRowPlace(kind.Key, this);
                // The signal rows in the unconnected group are created with the flag set to false,
                // unlike the unplaced signals under device kinds.
                foreach (var signal in kindSignals) kind.Children.Add(new TemplateSignalRow(signal, kind.DropPlace, false, signalPlace));
                row.Children.Add(kind);
            }
            return row;
        }

        /// <summary>
        /// Показывает у каждой строки сигнала устройство и клемму, к которым
        /// он подключён.
        /// </summary>
        private void ShowPlaces(TemplateLayout<AsuTemplateConnection> layout)
        {
            // Keyed by signal unit id and train id; if a key is written twice, the later device or
            // module wins.
            var places = new Dictionary<(int UnitId, int TrainId), (string Device, string Port)>();
            foreach (var controller in layout.Controllers)
            {
                AddPlaces(places, controller.Unit, controller.Fill);
                foreach (var module in controller.Modules) AddPlaces(places, module.Unit, module.Fill);
            }

            var unconnected = LocalizationManagerExtension.GetLocalizedString<AsuDbLocalizationDictionary>(
                AsuDbLocalizationDictionary.НеПодключен);
            foreach (var row in Rows)
            {
                // A signal with no entry is shown as localized "not connected" with an empty port.
                var (device, port) = places.TryGetValue((row.Signal.Unit.UnitId, row.Signal.Connection.TrainId), out var place)
                                         ? place
                                         : (unconnected, string.Empty);
                row.ShowPlace(device, port);
            }
        }

        private static void AddPlaces(IDictionary<(int UnitId, int TrainId), (string Device, string Port)> places,
                                      DbAsuNodeTemplateUnit device, PortFill<AsuTemplateConnection> fill)
        {
            // Placed signals record the port label, while unplaced signals of the same device
            // record an empty port.
            foreach (var port in fill.Ports)
                foreach (var signal in port.Signals)
                    places[(signal.Signal.Unit.UnitId, signal.Signal.Connection.TrainId)] = (device.Title, port.Label);

            foreach (var signal in fill.Unplaced)
                places[(signal.Unit.UnitId, signal.Connection.TrainId)] = (device.Title, string.Empty);
        }

        /// <summary>
        /// Сигналы тянутых строк, кроме строк, которые содержат саму цель.
        /// </summary>
        private static ImmutableArray<AsuTemplateConnection> SignalsDroppedOn(IItem target, ImmutableArray<IItem> dragged)
            => ImmutableArray.ToImmutableArray(dragged.Where(item => !Holds(item, target))
                                                      .OfType<ITemplateTreeRow>()
                                                      .SelectMany(static item => item.Signals));

        /// <summary>
        /// Depth-first walk with an explicit stack; it returns true when other is row itself or any
        /// row below it, compared by reference since both are interface-typed.
        /// </summary>
        private static bool Holds(IItem row, IItem other)
        {
            var stack = new Stack<IItem>();
            stack.Push(row);
            while (stack.Count > 0)
            {
                var item = stack.Pop();
                if (item == other) return true;
                if (item is IItemComposite composite)
                    foreach (var child in composite.Children) stack.Push(child);
            }
            return false;
        }

        #endregion
    }
}
