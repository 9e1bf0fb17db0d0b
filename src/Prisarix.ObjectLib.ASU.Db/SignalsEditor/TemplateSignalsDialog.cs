/*
 * Registers itself as the template's signals dialog on initialization. On Show it builds a links
 * editor and a modal window for the template. Changes reach the template only when the window
 * returns true, through editor.Apply.
 */
#nullable enable

using System.Windows.Threading;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

[Component]
public sealed class TemplateSignalsDialog : CwComponent, ITemplateSignalsDialog
{
    public override void Initialize() =>
        DbAsuNodeTemplate.SignalsDialog = this;

    /// <summary>Открывает окно редактирования шаблона. Применение возможно только после подтверждения формы.</summary>
    public void Show(DbAsuNodeTemplate template)
    {
        Guard.ThrowIf.Argument.IsNull(template);

        // The dispatcher is captured on the calling thread, so editor commands are queued back
        // onto that thread with BeginInvoke.
        var dispatcher = Dispatcher.CurrentDispatcher;
        var editor = new TemplateLinksEditor(
            template,
            new TemplateLinksDialogs(template.DataSource, CwPlatform.ResolveNotNull<IMessageBox>()),
            command => dispatcher.BeginInvoke(command));
        var window = new TemplateLinksWindow(editor);

        if (window.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>()) == true)
            editor.Apply();
    }
}
