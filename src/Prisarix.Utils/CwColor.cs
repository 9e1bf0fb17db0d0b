namespace Prisarix.Utils
{
    /// <summary>
    /// Цвет в модели RGB.
    /// </summary>
    public readonly record struct CwColor(byte R, byte G, byte B);
}
