/*
 * Notification window that fades in at the bottom-right of the work area, stays, then fades out
 * and closes, all driven by one DispatcherTimer whose Tick handler is swapped per phase.
 * IncreaseOpacity runs every 25 ms until opacity reaches 1, then SetupTimerOnClose waits 5
 * seconds, and StartHideWindow switches to DecreaseOpacity every 25 ms until opacity is 0 and the
 * window closes. Hovering stops the timer at full opacity; leaving restarts the 5 second wait.
 * Added messages, or a removal that leaves some, flash the count text and switch the timer back to
 * fading in; removing the last message closes the window.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Eldeza.Notification.Gui.ViewModel;
using Guard;
namespace Eldeza.Notification.Gui.View;

public sealed partial class NotificationForm
{
    private static readonly TimeSpan OpacityChangingInterval = TimeSpan.FromMilliseconds(25);
    private static readonly TimeSpan AnimationDuration = TimeSpan.FromSeconds(3);
    /// <summary>
    /// At 0.05 per 25 ms tick, a full fade takes about 20 ticks, roughly half a second.
    /// </summary>
    private const double OpacityIncrement = 0.05;
    private static readonly TimeSpan WindowShowDuration = TimeSpan.FromSeconds(5);
    private readonly System.Windows.Threading.DispatcherTimer _timer;
    private readonly NotificationFormViewModel _viewModel;

    public NotificationForm(NotificationFormViewModel viewModel)
    {
        ThrowIf.Argument.IsNull(viewModel);

        InitializeComponent();
        DataContext = viewModel;
        _viewModel = viewModel;
        // Starts fully transparent; the fade-in begins only when the window has loaded.
        Opacity = 0;
        viewModel.MessagesAdded += OnMessagesAdded;
        viewModel.MessageRemoved += OnMessageRemoved;
        _timer = new System.Windows.Threading.DispatcherTimer
        {
            Interval = OpacityChangingInterval
        };
        // IncreaseOpacity is the first phase; the phase methods below swap the Tick handler.
        _timer.Tick += IncreaseOpacity;
    }

    private void OnMouseEnter(object sender, MouseEventArgs e)
    {
        _timer.Stop();
        // Removing a handler that is not subscribed has no effect, so this is correct in any
        // phase.
        _timer.Tick -= StartHideWindow;
        _timer.Tick -= DecreaseOpacity;
        Opacity = 1;
    }

    private void OnMouseLeave(object sender, MouseEventArgs e) => SetupTimerOnClose();

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        var workArea = SystemParameters.WorkArea;
        // ActualWidth and ActualHeight are only known after layout, so placement happens here
        // rather than in the constructor.
        Left = workArea.Right - ActualWidth;
        Top = workArea.Bottom - ActualHeight;
        _timer.Start();
    }

    private void OnClosed(object sender, EventArgs e) => _timer.Stop();

    private void IncreaseOpacity(object sender, EventArgs e)
    {
        if (Opacity < 1)
        {
            Opacity += OpacityIncrement;
            _timer.Start();
        }
        else
        {
            // Once fully opaque, the timer switches to the visible-wait phase.
            SetupTimerOnClose();
        }
    }

    private void SetupTimerOnClose()
    {
        _timer.Tick -= IncreaseOpacity;
        _timer.Tick += StartHideWindow;
        // The same timer now fires once after 5 seconds instead of every 25 ms.
        _timer.Interval = WindowShowDuration;
        _timer.Start();
    }

    private void DecreaseOpacity(object sender, EventArgs e)
    {
        if (Opacity > 0)
        {
            Opacity -= OpacityIncrement;
            _timer.Start();
        }
        else
        {
            Close();
        }
    }

    private void StartHideWindow(object sender, EventArgs e)
    {
        // The hide phase runs once, then hands each further tick to DecreaseOpacity at the short
        // interval.
        _timer.Tick -= StartHideWindow;
        _timer.Tick += DecreaseOpacity;
        _timer.Interval = OpacityChangingInterval;
        _timer.Start();
    }

    private void OnMessagesAdded(object sender, EventArgs e) => ChangeCountText();

    private void OnMessageRemoved(object sender, EventArgs e)
    {
        if (_viewModel.MessagesCount == 0)
        {
            // No messages are left, so the window closes immediately with no fade-out.
            Close();
        }
        else
        {
            ChangeCountText();
        }
    }

    private void ChangeCountText()
    {
        // A pending fade-out becomes a fade-in from the next tick, so new activity keeps the
        // window visible.
        _timer.Tick -= DecreaseOpacity;
        _timer.Tick += IncreaseOpacity;

        // The count text flashes red and returns to black over 3 seconds; a new brush is made on
        // every call.
        var animation = new ColorAnimation(System.Windows.Media.Colors.Red, System.Windows.Media.Colors.Black,
            new Duration(AnimationDuration));
        var brush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
        brush.BeginAnimation(System.Windows.Media.SolidColorBrush.ColorProperty, animation);
        var textEffect = new System.Windows.Media.TextEffect
        {
            Foreground = brush,
            PositionStart = 0,
            PositionCount = int.MaxValue
        };
        CountText.TextEffects = new System.Windows.Media.TextEffectCollection { textEffect };
    }
}
