/*
 * A single shared IDisposable whose Dispose does nothing.
 */
using System;

namespace Eldeza.CadViewEntities;

public sealed class NoOpDisposable : IDisposable
{
    public static readonly NoOpDisposable Instance = new();

    private NoOpDisposable() { }

    public void Dispose() { }
}
