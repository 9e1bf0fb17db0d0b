namespace Eldeza.Infrastructure.Model.Notification;

/// <summary>
/// One notification for the user: its text, title and icon.
/// </summary>
public sealed class NotifyData
{
    public NotifyData(string message, string title, Icon icon)
    {
        Guard.ThrowIf.Argument.IsNull(message);
        Guard.ThrowIf.Argument.IsNull(title);

        Message = message;
        Title = title;
        Icon = icon;
    }

    public string Message { get; }

    public string Title { get; }

    public Icon Icon { get; }

    public override string ToString() => $"{Icon}: {Title}: {Message}";
}
