/*
 * The top row for unconnected signals, with a localized caption and no parent key. Its key has
 * zero unit and id and a null kind, and it is expanded by default.
 */
#nullable enable

using System.Collections.Immutable;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

internal sealed class UnconnectedRow : ItemComposite, ITemplateTreeRow, IKeyedRow<TemplateRowKey>
{
    public UnconnectedRow(ImmutableArray<AsuTemplateConnection> signals)
    {
        Signals = signals;
    }

    public override string Text => AsuDbLocalizationDictionary.НеПодключеныВШкаф.GetLocalizedString();

    public TemplateRowKey Key => new(typeof(UnconnectedRow), 0, 0, null);

    public TemplateRowKey? ParentKey => null;

    public ImmutableArray<AsuTemplateConnection> Signals { get; }

    /// <summary>
    /// The drop place equals the one UnconnectedKindRow gives, so dropping on either row targets
    /// the same place.
    /// </summary>
    public TemplatePlace? DropPlace => new(null, 0);

    public bool ExpandedByDefault => true;

    /// <summary>
    /// Both menu overloads return empty lists, so this row offers no commands.
    /// </summary>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) => [];

    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects) =>
        new List<ContextMenuCommandItem>();
}
