/*
 * Pairs the data behind an ongoing message with the handle that hides it, so a later action can
 * use the data and a rebuild can hide the message.
 */
using Eldeza.Notification;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.Ventilation.Notification;

internal sealed class MessageCookie<T>
{
    public MessageCookie(
        ConstantList<T> data,
        IHideable hideable)
    {
        ThrowIf.Argument.IsStructNotInitialized(data.IsValid, nameof(data));
        ThrowIf.Argument.IsNull(hideable, nameof(hideable));

        Data = data;
        Hideable = hideable;
    }

    public ConstantList<T> Data { get; }

    public IHideable Hideable { get; }
}
