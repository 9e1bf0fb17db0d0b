// Stands in for Behavior of the Blend SDK's System.Windows.Interactivity (not served).
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
    /// <summary>
    /// Behaviour added to one element through <see cref="Interaction.GetBehaviors"/>: attached when
    /// added, detached when removed.
    /// </summary>
    public abstract class Behavior : Animatable
    {
        private readonly Type _associatedType;

        protected Behavior(Type associatedType)
        {
            _associatedType = associatedType;
        }

        public DependencyObject? AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            ArgumentNullException.ThrowIfNull(dependencyObject);
            if (AssociatedObject is not null)
            {
                throw new InvalidOperationException("The behaviour is attached already.");
            }

            if (!_associatedType.IsInstanceOfType(dependencyObject))
            {
                throw new InvalidOperationException($"The behaviour attaches to {_associatedType} only.");
            }

            AssociatedObject = dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            if (AssociatedObject is null)
            {
                return;
            }

            OnDetaching();
            AssociatedObject = null;
        }

        /// <summary>
        /// A copy (Freezable.Clone) is a new behaviour of the same type.
        /// </summary>
        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType())!;

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }
}
