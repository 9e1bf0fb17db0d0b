/*
 * Disposable handle of an attached control, exposing its horizontal and vertical scale.
 */
using System;

namespace Eldeza.CadPalettes.Implementation;

internal interface IControlHandle : IDisposable
{
    double ScaleX { get; }
    double ScaleY { get; }
}
