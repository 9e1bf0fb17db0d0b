/*
 * User control for inserting a construction. Its AdditionalFields dependency property, of type
 * object, lets a host set extra content for the control's markup to bind to.
 */
using System.Windows;
using System.Windows.Controls;
using JetBrains.Annotations;

namespace Eldeza.Constructions.ClientCommands.InsertConstruction
{
	public sealed partial class ConstructionInsertionControl : UserControl
	{
		public static readonly DependencyProperty AdditionalFieldsProperty =
			DependencyProperty.Register(
				nameof(AdditionalFields),
				typeof(object),
				typeof(ConstructionInsertionControl));

		public ConstructionInsertionControl()
		{
			InitializeComponent();
		}

		public object AdditionalFields
		{
			get => GetValue(AdditionalFieldsProperty);
			set => SetValue(AdditionalFieldsProperty, value);
		}
	}
}
