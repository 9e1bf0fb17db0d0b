/*
 * Shows each NotifyData as a Windows Forms balloon tip from a tray icon, with the product name
 * above the title. Every call creates its own NotifyIcon, which is disposed when its balloon is
 * closed or clicked.
 */
using System.Windows.Forms;
using Eldeza.Application;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.Notification;
using Guard;

namespace Eldeza.Notification.Gui;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class NotificationHelper : INotificationHelper
{
    /// <summary>
    /// Passed to ShowBalloonTip as the requested display time.
    /// </summary>
    private const int ShowTimeoutInMilliseconds = 5000;
    private readonly string _productName;

    public NotificationHelper(IApplicationInformation applicationInformation)
    {
        ThrowIf.Argument.IsNull(applicationInformation);
        // The product name is read once here and reused for every balloon.
        _productName = applicationInformation.ProductName;
    }

    public void DisplayNotification(NotifyData notifyData)
    {
        ThrowIf.Argument.IsNull(notifyData);

        // Maps the model icon to the Windows Forms one; any other value throws before a tray icon
        // is created.
        var icon = notifyData.Icon switch
        {
            Infrastructure.Model.Notification.Icon.None => ToolTipIcon.None,
            Infrastructure.Model.Notification.Icon.Information => ToolTipIcon.Info,
            Infrastructure.Model.Notification.Icon.Warning => ToolTipIcon.Warning,
            Infrastructure.Model.Notification.Icon.Error => ToolTipIcon.Error,
            _ => throw new ArgumentOutOfRangeException(nameof(notifyData.Icon))
        };

        // The tray icon is disposed once the balloon is closed or clicked.
        var notify = new NotifyIcon
        {
            BalloonTipText = notifyData.Message,
            BalloonTipIcon = icon,
            BalloonTipTitle = $"{_productName}\n{notifyData.Title}",
            Icon = System.Drawing.SystemIcons.Application,
            Visible = true
        };

        // Each handler captures its own notify variable, so it disposes only the icon created by
        // this call.
        notify.BalloonTipClosed += (_, _) => notify.Dispose();
        notify.BalloonTipClicked += (_, _) => notify.Dispose();
        // Returns without waiting; the icon stays in the tray until one of the events above fires.
        notify.ShowBalloonTip(ShowTimeoutInMilliseconds);
    }
}
