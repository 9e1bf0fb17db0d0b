using System;

namespace Eldeza.Collaboration.Events;

/// <summary>
/// Published (on the <see cref="object"/> topic) after a merge or a checkout of a commit was run,
/// whether it succeeded or not, so that listeners refresh what they show of the project.
/// </summary>
public sealed class CheckoutEventArgs : EventArgs;
