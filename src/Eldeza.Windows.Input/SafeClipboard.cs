/*
 * Wraps WPF clipboard calls so that a COMException with the ClipboardECantOpen code becomes a
 * false result or a silent no-op instead of propagating. Any other exception still propagates.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows;

namespace Eldeza.Windows.Input;

public static class SafeClipboard
{
    private const uint ClipboardECantOpen = 0x8004_01D0;

    public static bool TryGetText([NotNullWhen(true)] out string? text)
    {
        text = null;
        // Returns true only when the call succeeded and text was present. A clipboard without text
        // gives null, and so false.
        return TryInvoke<object, string?>(
                         _ => System.Windows.Clipboard.ContainsText() ? System.Windows.Clipboard.GetText() : null,
                         null, out text) &&
                     text is not null;
    }

    public static void TrySetText(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        TryInvoke<string>(System.Windows.Clipboard.SetText, text);
    }

    public static bool ContainsImage()
    {
        return TryInvoke<object, bool>(_ => System.Windows.Clipboard.ContainsImage(), null, out var result) && result;
    }

    public static void TryClear()
    {
        TryInvoke<object>(_ => System.Windows.Clipboard.Clear(), null);
    }

    /// <summary>
    /// Packs the action and its argument into a tuple, so the static lambda captures nothing and
    /// can reuse the value-returning overload.
    /// </summary>
    private static void TryInvoke<TArg>(Action<TArg> action, TArg arg)
    {
        TryInvoke<(Action<TArg>, TArg), object?>(
            static ctx =>
            {
                ctx.Item1(ctx.Item2);
                return null;
            },
            (action, arg), out _);
    }

    private static bool TryInvoke<TArg, TRes>(
        Func<TArg, TRes> func, TArg arg, [NotNullWhen(true)] out TRes? result)
    {
        try
        {
            result = func(arg);
            return true;
        }
        catch (COMException ex) when (ex.ErrorCode == unchecked((int)ClipboardECantOpen))
        {
            result = default!;
            return false;
        }
    }
}
