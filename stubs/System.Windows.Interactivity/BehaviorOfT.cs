// Stands in for Behavior<T> of the Blend SDK's System.Windows.Interactivity (not served).
namespace System.Windows.Interactivity
{
    /// <summary>
    /// Behaviour of an element of type T.
    /// </summary>
    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior()
            : base(typeof(T))
        {
        }

        protected new T AssociatedObject => (T)base.AssociatedObject!;
    }
}
