/*
 * Lets the user drag a list box item by a marked Thumb and drop it at a new position. Thumb drag
 * events bubbling up to the ListBox drive three phases. Drag start records the item, its index and
 * its slot height, and gives the item a fresh TranslateTransform. Each delta moves that transform
 * and animates the other realized items out of the way. Completion computes the final index,
 * clears every transform and hands the index to the command, so the fields below are only
 * meaningful between a start and its completion.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Prisarix.Common.Guard;
using Duration = System.Windows.Duration;
using ListBox = System.Windows.Controls.ListBox;
using Thumb = System.Windows.Controls.Primitives.Thumb;
using System.Windows.Media.Animation;
using System.Windows.Interactivity;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Behaviour
{
    /// <summary>
    /// Represents a behavior that enables drag-and-drop reordering of items in a ListBox using a thumb-based drag handle.
    /// </summary>
    /// <remarks>Attach this behavior to a ListBox to allow users to reorder items by dragging a thumb control
    /// (such as element with attached property <see cref="IsDragHandleProperty"/> set to <see langword="true"/> ). The target index is
    /// calculated from the drag position relative to other items and passed to <see cref="MoveRuleCommand"/>.</remarks>
    public sealed class ListBoxReorderByThumbBehaviour: Behavior<ListBox>
    {
        private const int DraggedItemZIndex = 1000;
        /// <summary>
        /// Shift values closer than this are treated as equal, so an item already at its target
        /// shift is not animated again.
        /// </summary>
        private const double ShiftEpsilon = 0.01;

        /// <summary>
        /// Gets only the target index as its parameter; it runs only when that index differs from
        /// the start index and CanExecute allows it.
        /// </summary>
        public static readonly DependencyProperty MoveRuleCommandProperty
            = DependencyProperty.Register(
                nameof(MoveRuleCommand), typeof(ICommand), typeof(ListBoxReorderByThumbBehaviour),
                new PropertyMetadata(null));

        /// <summary>
        /// Only Thumbs with this set to true start a reorder; any other Thumb inside an item is
        /// ignored.
        /// </summary>
        public static readonly DependencyProperty IsDragHandleProperty
            = DependencyProperty.RegisterAttached(
                "IsDragHandle", typeof(bool), typeof(ListBoxReorderByThumbBehaviour),
                new UIPropertyMetadata(false));

        private ListBoxItem? _draggedItem;
        private TranslateTransform? _draggedTransform;
        private int _draggedIndex;
        /// <summary>
        /// Height plus vertical margins of the dragged item, which is the distance each passed-over
        /// item moves.
        /// </summary>
        private double _draggedSlotHeight;
        /// <summary>
        /// Last target index for which shifts were applied; it starts equal to the dragged index,
        /// so nothing shifts until the target changes.
        /// </summary>
        private int _currentIndexInListBox;

        private ListBox ListBox => AssociatedObject;

        public ICommand MoveRuleCommand
        {
            get => (ICommand) GetValue(MoveRuleCommandProperty);
            set => SetValue(MoveRuleCommandProperty, value);
        }

        public static bool GetIsDragHandle(DependencyObject dependencyObject)
        {
            ThrowIf.Argument.IsNull(dependencyObject, nameof(dependencyObject));
            return (bool) dependencyObject.GetValue(IsDragHandleProperty);
        }
        public static void SetIsDragHandle(DependencyObject dependencyObject, bool isDragHandle)
        {
            ThrowIf.Argument.IsNull(dependencyObject, nameof(dependencyObject));
            dependencyObject.SetValue(IsDragHandleProperty, isDragHandle);
        }


        protected override void OnAttached()
        {
            base.OnAttached();
            // Thumb drag events bubble, so handlers on the ListBox receive drags from any Thumb
            // inside its items.
            AssociatedObject.AddHandler(Thumb.DragStartedEvent, new DragStartedEventHandler(OnDragStarted));
            AssociatedObject.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(OnDragDelta));
            AssociatedObject.AddHandler(Thumb.DragCompletedEvent, new DragCompletedEventHandler(OnDragCompleted));
        }
        protected override void OnDetaching()
        {
            AssociatedObject.RemoveHandler(Thumb.DragStartedEvent, new DragStartedEventHandler(OnDragStarted));
            AssociatedObject.RemoveHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(OnDragDelta));
            AssociatedObject.RemoveHandler(Thumb.DragCompletedEvent, new DragCompletedEventHandler(OnDragCompleted));
            base.OnDetaching();
        }


        // Private helpers
        private void OnDragStarted(object sender, DragStartedEventArgs e)
        {
            if(!TryGetValidListBoxItemInfo(e, out var listBoxItem, out var currentIndex))
            {
                return;
            }

            _draggedItem = listBoxItem;
            _draggedIndex = currentIndex;
            _currentIndexInListBox = currentIndex;
            // Example: an item 30 high with top margin 2 and bottom margin 3 gives a slot of 35.
            _draggedSlotHeight = listBoxItem.ActualHeight + listBoxItem.Margin.Top + listBoxItem.Margin.Bottom;

            _draggedTransform = new TranslateTransform();
            // Replaces any transform the item had; ResetTransform clears it again when the drag
            // ends.
            _draggedItem.RenderTransform = _draggedTransform;
            // Raised so the moving item is drawn above the neighbours it slides over.
            Panel.SetZIndex(_draggedItem, DraggedItemZIndex);
        }
        private bool TryGetValidListBoxItemInfo(
            DragStartedEventArgs e, 
            [MaybeNullWhen(false)] out ListBoxItem listBoxItem,
            out int currentIndex)
        {
            currentIndex = 0;
            listBoxItem = null;

            if(e.OriginalSource is not Thumb thumb ||
                !GetIsDragHandle(thumb))
            {
                return false;
            }

            listBoxItem = FindParent<ListBoxItem>(thumb);
            if(listBoxItem is null)
            {
                return false;
            }

            // Negative when this ListBox's generator did not create the container, for example one
            // from a nested list.
            currentIndex = ListBox.ItemContainerGenerator.IndexFromContainer(listBoxItem);
            if(currentIndex < 0)
            {
                return false;
            }

            return true;
        }
        private void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            if(_draggedItem is null ||
                _draggedTransform is null)
            {
                return;
            }

            // X only moves the item on screen; the index is computed from Y alone.
            _draggedTransform.X += e.HorizontalChange;
            _draggedTransform.Y += e.VerticalChange;
            UpdateShifts();
        }
        private void OnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            if(_draggedItem is null)
            {
                return;
            }

            var sourceIndex = _draggedIndex;
            // Must run before ReleaseDraggedItem, which nulls the transform that CalculateNewIndex
            // reads; after that it would just return the start index.
            var targetIndex = CalculateNewIndex();

            ReleaseDraggedItem(_draggedItem);

            if(targetIndex != sourceIndex &&
                MoveRuleCommand is { } command && 
                command.CanExecute(targetIndex))
            {
                command.Execute(targetIndex);
            }
        }
        /// <summary>
        /// Shift last animated per container; containers not in the map count as 0, and the map is
        /// cleared on release.
        /// </summary>
        private readonly Dictionary<ListBoxItem, double> _appliedShifts = new();
        private void ReleaseDraggedItem(ListBoxItem item)
        {
            // Resets every container shifted during the drag, including ones whose shift has since
            // gone back to 0.
            foreach(var container in _appliedShifts.Keys)
            {
                ResetTransform(container);
            }

            _appliedShifts.Clear();

            ResetTransform(item);
            Panel.SetZIndex(item, 0);
            _draggedItem = null;
            _draggedTransform = null;
            // _draggedIndex remains valid until next drag starts.
        }
        private void UpdateShifts()
        {
            var targetIndex = CalculateNewIndex();

            // Shifts are recomputed only when the target slot changes, not on every pixel of
            // movement.
            if(targetIndex == _currentIndexInListBox)
            {
                return;
            }

            _currentIndexInListBox = targetIndex;

            // Only realized containers are shifted; virtualized items have no container and are
            // skipped.
            for(var i = 0; i < ListBox.Items.Count; ++i)
            {
                if(i == _draggedIndex)
                {
                    continue;
                }

                if(ListBox.ItemContainerGenerator.ContainerFromIndex(i) is not ListBoxItem container)
                {
                    continue;
                }

                var shift = GetShift(i, targetIndex);
                // GetValueOrDefault yields 0 for containers never shifted, so containers that need
                // no shift are skipped as well.
                if(_appliedShifts.GetValueOrDefault(container) is var old && 
                    Math.Abs(shift - old) < ShiftEpsilon)
                {
                    continue;
                }

                _appliedShifts[container] = shift;
                AnimateShift(GetOrCreateShiftTransform(container), shift);
            }
        }
        private static readonly Duration ShiftAnimationDuration = new Duration(TimeSpan.FromMilliseconds(120));

        /// <summary>
        /// Items between the start and the target move one slot against the drag direction to open
        /// a gap. Example: dragging index 2 to 4 shifts items 3 and 4 up by the slot height,
        /// dragging it to 0 shifts items 0 and 1 down, and every other item gets 0.
        /// </summary>
        private double GetShift(int containerIndex, int targetIndexInListBox)
        {
            if(targetIndexInListBox > _draggedIndex &&
                containerIndex > _draggedIndex &&
                containerIndex <= targetIndexInListBox)
            {
                return -_draggedSlotHeight;
            }

            if(targetIndexInListBox < _draggedIndex &&
                containerIndex < _draggedIndex &&
                containerIndex >= targetIndexInListBox)
            {
                return _draggedSlotHeight;
            }

            return 0.0;
        }
        /// <summary>
        /// Reuses an existing TranslateTransform so that a new animation continues from its current
        /// animated Y.
        /// </summary>
        private static TranslateTransform GetOrCreateShiftTransform(ListBoxItem container)
        {
            if(container.RenderTransform is TranslateTransform existing)
            {
                return existing;
            }

            var transform = new TranslateTransform();
            container.RenderTransform = transform;
            return transform;
        }
        private static void AnimateShift(TranslateTransform transform, double to)
        {
            // No From value is set, so the animation starts at the current value and turns
            // smoothly if the target changes mid-animation.
            var animation = new DoubleAnimation(to, ShiftAnimationDuration)
            {
                EasingFunction = new CubicEase
                {
                    EasingMode = EasingMode.EaseOut
                }
            };

            transform.BeginAnimation(TranslateTransform.YProperty, animation);
        }
        private static void ResetTransform(UIElement element)
        {
            if(element.RenderTransform is TranslateTransform transform)
            {
                // stop possible active animation
                transform.BeginAnimation(TranslateTransform.YProperty, null);
            }

            // Removing the local value returns the item to its styled or default RenderTransform.
            element.ClearValue(UIElement.RenderTransformProperty);
        }
        /// <summary>
        /// Returns the start index when no drag is active or when the dragged item has no realized
        /// container.
        /// </summary>
        private int CalculateNewIndex()
        {
            if(_draggedTransform is null)
            {
                return _draggedIndex;
            }

            var (centers, firstVisibleContainerIndex) = GetCentersOfListBoxItems();
            if(_draggedIndex >= centers.Count ||
                centers[_draggedIndex] is not { } draggedItemCenter)
            {
                return _draggedIndex;
            }

            // Centers come from layout offsets, which render transforms do not change, so the drag
            // offset is added here and the animated shifts of the other items do not affect the
            // result.
            var draggedCenter = draggedItemCenter + _draggedTransform.Y;

            return GetDraggedItemIndexByLocationRelativeToOtherItems(centers, draggedCenter, firstVisibleContainerIndex);
        }
        /// <summary>
        /// Layout center of each realized container relative to its visual parent, or null for
        /// items without a container; also returns the first index that has one.
        /// </summary>
        private (IReadOnlyList<double?> Centers, int FirstVisibleContainerIndex) GetCentersOfListBoxItems()
        {
            int firstVisibleContainerIndex = -1;
            var count = ListBox.Items.Count;
            var centers = new double?[count];

            for(var i = 0; i < count; ++i)
            {
                if(ListBox.ItemContainerGenerator.ContainerFromIndex(i) is not ListBoxItem container)
                {
                    continue;
                }

                if(firstVisibleContainerIndex < 0)
                {
                    firstVisibleContainerIndex = i;
                }

                var offset = VisualTreeHelper.GetOffset(container);
                var center = offset.Y + container.ActualHeight / 2;
                centers[i] = center;
            }

            return (centers, firstVisibleContainerIndex);
        }
        /// <summary>
        /// The new index is the number of other items whose center is higher (smaller Y) than the
        /// dragged center. Example: with centers 10, 30, 50, 70 and item 0 dragged 45 down to 55,
        /// centers 30 and 50 are higher, so the index is 2.
        /// </summary>
        private int GetDraggedItemIndexByLocationRelativeToOtherItems(
               IReadOnlyList<double?> centers,
               double draggedCenter, 
               int firstVisibleContainerIndex)
        {
            var index = 0;
            var count = centers.Count;
            for (var i = 0; i < count; ++i)
            {
                if(i == _draggedIndex)
                {
                    continue;
                }

                if (centers[i] is not { } center)
                {
                    // Items without a container before the first realized one are taken to lie
                    // above the view and are counted; those after it are not counted.
                    if(i < firstVisibleContainerIndex)
                    {
                        index++;
                    }
                    continue;
                }

                if(center >= draggedCenter)
                {
                    continue;
                }

                index++;
            }

            return index;
        }

        /// <summary>
        /// Walks up the visual tree starting at source itself and returns null when no element on
        /// the way is a T.
        /// </summary>
        private static T FindParent<T>(DependencyObject source) where T: class
        {
            for(var current = source; current is not null; current = VisualTreeHelper.GetParent(current))
            {
                if(current is T result)
                {
                    return result;
                }
            }

            return default!;
        }
    }
}
