// Stands in for BehaviorCollection of the Blend SDK's System.Windows.Interactivity (not served).
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace System.Windows.Interactivity
{
    /// <summary>
    /// The behaviours of one element; each is attached to the element when added and detached when removed.
    /// </summary>
    public sealed class BehaviorCollection : FreezableCollection<Behavior>
    {
        private readonly DependencyObject _owner;
        private readonly List<Behavior> _attached = new();

        internal BehaviorCollection(DependencyObject owner)
        {
            _owner = owner;
            ((INotifyCollectionChanged)this).CollectionChanged += (_, _) => Synchronize();
        }

        protected override Freezable CreateInstanceCore() => new BehaviorCollection(_owner);

        private void Synchronize()
        {
            foreach (var removed in _attached.Except(this).ToList())
            {
                removed.Detach();
                _attached.Remove(removed);
            }

            foreach (var added in this.Except(_attached).ToList())
            {
                added.Attach(_owner);
                _attached.Add(added);
            }
        }
    }
}
