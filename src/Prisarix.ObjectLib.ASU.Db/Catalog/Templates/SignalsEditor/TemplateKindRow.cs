using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates.SignalsEditor
{
    /// <summary>Строка одного вида сигнала в порту и затрат порта на этот вид.</summary>
    /// <remarks>
    /// Далее ветви портов идут сигналы одного вида из устройств шаблона: их связи
    /// можно разорвать как набор. Перегрузка вида окрашивает строку алым.
    /// </remarks>
    internal sealed class TemplateKindRow : ItemComposite, ITemplateTreeRow
    {
        /// <summary>Раскладка вида в порту.</summary>
        private readonly KindFill<AsuTemplateConnection> _kind;

        /// <summary>Устройство шаблона, к которому подключен вид.</summary>
        private readonly DbAsuNodeTemplateUnit _device;

        /// <summary>Ключ строки порта — куда ставят сигнал.</summary>
        private readonly TemplateRowKey _parentKey;

        /// <summary>Команды редактора.</summary>
        private readonly ITemplateTreeCommands _commands;

        /// <summary>
        /// Создает строку вида сигнала.
        /// </summary>
        /// <param name="kind">Раскладка вида в порту.</param>
        /// <param name="device">Устройство шаблона, к которому подключен вид.</param>
        /// <param name="place">Место строки: порт с командами.</param>
        /// <exception cref="ArgumentNullException"/>
        public TemplateKindRow(KindFill<AsuTemplateConnection> kind, DbAsuNodeTemplateUnit device,
            TemplateRowPlace place)
        {
            ThrowIf.Argument.IsNull(kind);
            ThrowIf.Argument.IsNull(device);
            ThrowIf.Argument.IsNull(place);

            _kind = kind;
            _device = device;
            // The port row this row hangs under; the row keeps only the key and the commands from
            // place.
            _parentKey = place.ParentKey;
            _commands = place.Commands;
        }

        /// <inheritdoc/>
        public override string Text => $"{_kind.Kind.Title}: {_kind.Used}/{_kind.Capacity}";

        /// <summary>Перегрузка окрашивает строку алым.</summary>
        public override CwColor TextColor => _kind.IsOverloaded ? CwColors.DarkRed : base.TextColor;

        /// <inheritdoc/>
        public override IEnumerable<Enum> Images => _kind.Kind.Type?.Images ?? [];

        /// <inheritdoc/>
        public TemplateRowKey Key => new(
            typeof(TemplateKindRow), _device.UnitId, 0, _kind.Kind);

        /// <inheritdoc/>
        public TemplateRowKey? ParentKey => _parentKey;

        /// <inheritdoc/>
        /// <remarks>Затраты считаются по всем сигналам вида из устройств шаблона.</remarks>
        public ImmutableArray<AsuTemplateConnection> Signals => _kind.Signals;

        /// <inheritdoc/>
        /// <remarks>Устройства шаблона бросают в свои порты — даже на вид, который порт не занимает.</remarks>
        public TemplatePlace? DropPlace => new(_device, 0);

        /// <summary>Можно ли разорвать связи: есть ли у вида подключенные сигналы.</summary>
        public bool CanDisconnect => !Signals.IsEmpty;

        /// <inheritdoc/>
        public bool ExpandedByDefault => true;

        /// <inheritdoc/>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) =>
            TemplateTreeMenu.Of(this, _commands, isReadOnly);

        /// <inheritdoc/>
        public override IEnumerable<ContextMenuCommandItem> GetMenuItems(
            bool isReadOnly,
            List<IItem> selectedObjects)
        {
            ThrowIf.Argument.IsNull(selectedObjects);

            // With several rows selected, the menu is built for the whole selection.
            return TemplateTreeMenu.Of(selectedObjects.ToImmutableArray(), _commands, isReadOnly);
        }
    }
}
