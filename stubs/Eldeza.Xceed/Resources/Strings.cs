// Stands in for the Strings resources of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served): the texts callers read.
namespace Eldeza.Xceed.Wpf.Toolkit.Resources
{
    /// <summary>
    /// The toolkit's own texts: the copy and paste buttons' tooltips.
    /// </summary>
    public static class Strings
    {
        /// <summary>The copy button's tooltip.</summary>
        public static string Copy => "Копировать";

        /// <summary>The paste button's tooltip.</summary>
        public static string Paste => "Вставить";
    }
}
