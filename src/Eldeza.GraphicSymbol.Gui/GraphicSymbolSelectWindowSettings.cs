/*
 * Settings for the graphic symbol select window, holding a single width. Two instances are equal
 * when their widths are equal, and the hash code comes from that same width, so the two stay
 * consistent.
 */
using System;

namespace Eldeza.GraphicSymbol.Gui
{
    namespace UserData
    {
        public sealed class GraphicSymbolSelectWindowSettings : IEquatable<GraphicSymbolSelectWindowSettings>
        {
            /// <summary>
            /// Fallback width for the categories tree list box. The property does not apply it
            /// itself.
            /// </summary>
            internal const double DefaultCategoriesTreeListBoxWidth = 290.0;

            public double CategoriesTreeListBoxWidth { get; set; }

            public bool Equals(GraphicSymbolSelectWindowSettings other)
            {
                if (other is null)
                {
                    return false;
                }

                if (ReferenceEquals(this, other))
                {
                    return true;
                }

                // double.Equals treats NaN as equal to NaN, unlike ==, so two settings that both
                // hold NaN compare equal.
                return CategoriesTreeListBoxWidth.Equals(other.CategoriesTreeListBoxWidth);
            }

            public override bool Equals(object? obj)
            {
                if (ReferenceEquals(this, obj))
                {
                    return true;
                }
                // Any other type, or null, gives false.
                return obj is GraphicSymbolSelectWindowSettings settings && Equals(settings);
            }

            public override int GetHashCode()
            {
                return CategoriesTreeListBoxWidth.GetHashCode();
            }
        }
    }
}
