/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Eldeza.ExpressionEditor.Visualization.View
{
    public sealed partial class PropertyFilterConditionControl : UserControl
    {
        public PropertyFilterConditionControl()
        {
            InitializeComponent();
        }
    }
}
