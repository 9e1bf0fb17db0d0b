using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Wiring.Layout;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates.SignalsEditor
{
    /// <summary>Строка контроллера в шаблоне: его свои сигналы.</summary>
    /// <remarks>
    /// Индикатор заполнения и ошибка перегрузки — те же, что у контроллера на схеме:
    /// сигнал, не подошедший ни к одному порту, делает строку красной, как и план.
    /// </remarks>
    internal sealed class TemplateControllerRow : Prisarix.Studio.Tree.ItemComposite, ITemplateTreeRow
    {
        /// <summary>
        /// Fill, overload, signals and the unit shown in this row all come from this layout.
        /// </summary>
        private readonly ControllerLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit> _layout;

        /// <summary>Команды редактора с признанием модуля.</summary>
        private readonly ITemplateTreeCommands _commands;

        /// <summary>
        /// Создает строку контроллера.
        /// </summary>
        /// <param name="layout">Размещение контроллера в шаблоне.</param>
        /// <param name="commands">Команды редактора с признанием модуля.</param>
        /// <exception cref="ArgumentNullException"/>
        public TemplateControllerRow(ControllerLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit> layout,
            ITemplateTreeCommands commands)
        {
            ThrowIf.Argument.IsNull(layout);
            ThrowIf.Argument.IsNull(commands);

            _layout = layout;
            _commands = commands;

            // Only a controller whose layout takes modules can host one; any other controller row
            // leaves ModuleHost null.
            ModuleHost = layout.TakesModules ? layout.Unit : null;
        }

        /// <inheritdoc/>
        public override string Text => $"{_layout.Unit.Title} ({FillText.Load(_layout.TotalUsed, _layout.TotalCapacity)})";

        /// <inheritdoc/>
        public override CwColor TextColor => _layout.Fill.IsOverloaded ? CwColors.DarkRed : base.TextColor;

        /// <inheritdoc/>
        public override IEnumerable<Enum> Images => (_layout.Device as IItem)?.Images ?? [];

        /// <inheritdoc/>
        public TemplateRowKey Key => new(
            typeof(TemplateControllerRow), _layout.Unit.UnitId, 0, null);

        /// <inheritdoc/>
        public TemplateRowKey? ParentKey => null;

        /// <inheritdoc/>
        public ImmutableArray<AsuTemplateConnection> Signals => _layout.Signals;

        /// <inheritdoc/>
        public TemplatePlace? DropPlace => new(_layout.Unit, 0);

        /// <inheritdoc/>
        public bool ExpandedByDefault => true;

        /// <inheritdoc/>
        /// <remarks>Модульный сам и признает своего вложенного, неподходящему он вернет отказ.</remarks>
        public DbAsuNodeTemplateUnit? ModuleHost { get; }

        /// <inheritdoc/>
        public DbAsuNodeTemplateUnit? Module => _layout.IsModule ? _layout.Unit : null;

        /// <inheritdoc/>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) =>
            TemplateTreeMenu.Of(this, _commands, isReadOnly);

        /// <inheritdoc/>
        public override IEnumerable<ContextMenuCommandItem> GetMenuItems(
            bool isReadOnly,
            List<IItem> selectedObjects)
        {
            ThrowIf.Argument.IsNull(selectedObjects);

            // With several rows selected, the menu is built for the whole selection, not only for
            // this row.
            return TemplateTreeMenu.Of(selectedObjects.ToImmutableArray(), _commands, isReadOnly);
        }
    }
}
