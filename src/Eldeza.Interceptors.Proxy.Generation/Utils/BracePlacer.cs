using System;
using System.ComponentModel;
using System.Text;

namespace Eldeza.Interceptors.Proxy.Generation.Utils;

/// <summary>Automatically opens and closes a brace.</summary>
[Localizable(isLocalizable: false)]
internal sealed class BracePlacer : IDisposable
{
    /// <summary>Creates a layer of abstraction for
    /// indentation / code block creation.</summary>
    /// <param name="stringBuilder">Builder to write the code.</param>
    public BracePlacer(StringBuilder stringBuilder)
    {
        _stringBuilder = stringBuilder;
        // Opening brace is written on construction, so the closing one depends on Dispose; use
        // only inside a using block so nested braces stay balanced.
        _stringBuilder.AppendLine("{");
    }

    /// <inheritdoc cref="IDisposable.Dispose"/>
    public void Dispose()
    {
        _stringBuilder.AppendLine("}");
    }

    /// <summary>StringBuilder.</summary>
    private readonly StringBuilder _stringBuilder;
}
