using System;

namespace Eldeza.ProductSelectionSet;

/// <summary>
/// Carries no data; the event itself is the whole message.
/// </summary>
public sealed class ComponentUnselectedEventArgs : EventArgs
{
    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="ComponentUnselectedEventArgs"/>.
    /// </summary>
    public ComponentUnselectedEventArgs()
    {
    }
}
