/*
 * Event data carrying the ObjectDescription that a change notification refers to.
 */
namespace Eldeza.PropertyPage.Interfaces;

public sealed class ObjectDescriptionChangedEventArgs : EventArgs
{
    public ObjectDescriptionChangedEventArgs(ObjectDescription objectDescription)
    {
        ObjectDescription = objectDescription;
    }

    public ObjectDescription ObjectDescription { get; }
}
