using System;

namespace Eldeza.Notification
{
    /// <summary>
    /// The cookie of a shown ongoing message: disposing it hides the message again.
    /// </summary>
    public interface IHideable : IDisposable
    {
    }
}
