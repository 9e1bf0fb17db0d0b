using System;
using System.Reflection;
using System.Windows.Markup;
using System.Xaml;
using Prisarix.Common.Guard;

namespace Eldeza.Core.Wpf;

/// <summary>
/// A resource text named in XAML as <c>Class.Member</c> (<c>{Resource Strings.AddBuilding}</c>): the static member of the
/// <c>Resources.Class</c> type nearest the window that names it, searched from the window's namespace outwards.
/// </summary>
[MarkupExtensionReturnType(typeof(object))]
public sealed class ResourceExtension : MarkupExtension
{
    public ResourceExtension(string key)
    {
        Guard.ThrowIf.Argument.IsNull(key);

        Key = key;
    }

    /// <summary>
    /// The resource class and member, separated by a dot.
    /// </summary>
    [ConstructorArgument("key")]
    public string Key { get; }

    public override object? ProvideValue(IServiceProvider serviceProvider)
    {
        Guard.ThrowIf.Argument.IsNull(serviceProvider);

        var separator = Key.LastIndexOf('.');
        var root = (serviceProvider.GetService(typeof(IRootObjectProvider)) as IRootObjectProvider)?.RootObject
                   ?? throw new InvalidOperationException($"The resource '{Key}' is named outside a XAML root object.");
        var rootType = root.GetType();

        for (var ns = rootType.Namespace; !string.IsNullOrEmpty(ns); ns = ns.Contains('.') ? ns[..ns.LastIndexOf('.')] : null)
        {
            var member = rootType.Assembly.GetType($"{ns}.Resources.{Key[..Math.Max(separator, 0)]}")
                ?.GetProperty(Key[(separator + 1)..], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
            if (member is not null)
            {
                return member.GetValue(null);
            }
        }

        throw new InvalidOperationException($"The resource '{Key}' is in no Resources class beside {rootType.FullName}.");
    }
}
