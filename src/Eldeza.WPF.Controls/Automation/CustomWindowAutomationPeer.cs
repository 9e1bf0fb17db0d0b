/*
 * Supplies a UI Automation peer whose name and control type are fixed when it is constructed,
 * instead of being read from the owning element, and which reports no child peers to automation
 * clients.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using Prisarix.Common.Guard;

namespace Eldeza.WPF.Controls.Automation;

public sealed class CustomWindowAutomationPeer : FrameworkElementAutomationPeer
{
    private readonly string _nameCore;
    private readonly AutomationControlType _automationControlType;

    public CustomWindowAutomationPeer(
        FrameworkElement owner,
        string nameCore,
        AutomationControlType automationControlType
    )
        : base(owner)
    {
        ThrowIf.Argument.IsNull(owner, nameof(owner));
        ThrowIf.Argument.IsNull(nameCore, nameof(nameCore));

        _nameCore = nameCore;
        _automationControlType = automationControlType;
    }

    protected override string GetNameCore()
    {
        return _nameCore;
    }

    protected override AutomationControlType GetAutomationControlTypeCore()
    {
        return _automationControlType;
    }

    /// <summary>
    /// A fresh empty list is returned on every call, so automation clients treat this peer as a
    /// leaf even when the owner has visual children.
    /// </summary>
    protected override List<AutomationPeer> GetChildrenCore()
    {
        return new List<AutomationPeer>();
    }
}
