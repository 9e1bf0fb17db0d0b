// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a custom object snap mode a plug-in adds to an entity class.
namespace Prisarix.CadInterop.CustomOsnapMode
{
    /// <summary>
    /// A custom object snap mode: its name, tooltip, point source and glyph.
    /// </summary>
    public interface ICustomOsnapMode
    {
        string Name { get; }

        string Tooltip { get; }

        ICustomOsnapInfo CustomOsnapInfo { get; }

        IGlyph Glyph { get; }
    }
}
