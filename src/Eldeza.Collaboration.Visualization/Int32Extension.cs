/*
 * XAML markup extension that returns a fixed integer, so markup can supply a value typed as int
 * rather than as a string.
 */
using System;

namespace Eldeza.Collaboration.Visualization;

public sealed class Int32Extension : System.Windows.Markup.MarkupExtension
{
    private readonly int _value;

    public Int32Extension(int value)
    {
        _value = value;
    }

    public override object? ProvideValue(IServiceProvider serviceProvider)
    {
        return _value;
    }
}
