// Part of the stand-in for the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served): the base its unit up-down editors share.
using Eldeza.Xceed.Wpf.Toolkit.Primitives;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// An up-down editor of a unit value that its resolver may make read-only; disabled when read-only.
    /// </summary>
    public abstract class UnitUpDownEditor<TEditor, TType> : UpDownEditor<TEditor, TType> where TEditor : UpDownBase<TType>, new()
    {
        public bool IsReadOnly { get; set; }

        protected override void SetControlProperties(PropertyItem propertyItem)
        {
            base.SetControlProperties(propertyItem);
            Editor!.IsEnabled = !IsReadOnly;
        }
    }
}
