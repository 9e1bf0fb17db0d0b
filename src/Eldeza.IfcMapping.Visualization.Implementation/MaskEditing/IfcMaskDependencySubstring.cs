/*
 * Editor substring that stands for one mask dependency. An instance built without a dependency
 * marks a placeholder that could not be resolved: it shows a fixed not-found caption and reports
 * an error.
 */
using System.ComponentModel;
using System.Windows.Documents;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing
{
	[Localizable(false)]
	internal sealed class IfcMaskDependencySubstring : IIfcMaskSubstring
	{
		public IfcMaskDependencySubstring(IfcMaskDependency dependency)
		{
			Guard.ThrowIf.Argument.IsNull(dependency, nameof(dependency));

			Dependency = dependency;
		}

		/// <summary>
		/// Used by CreateInvalidReference; it leaves Dependency null, which drives HasError and the
		/// fallback text.
		/// </summary>
		private IfcMaskDependencySubstring()
		{
		}

		public IfcMaskDependency Dependency { get; }

		public string Text => Dependency?.Caption ?? DependencyNotFoundString;

		public bool HasError => Dependency == null;

		public static IfcMaskDependencySubstring CreateInvalidReference()
		{
			return new IfcMaskDependencySubstring();
		}

		public Inline GetInline()
		{
			return new IfcMaskInline(this);
		}

		public void AddReferenceAndPlaceholder(IfcMaskReferenceBuilder referenceBuilder)
		{
			Guard.ThrowIf.Argument.IsNull(referenceBuilder, nameof(referenceBuilder));

			// An unresolved reference is written back as its display text, not as a placeholder,
			// so the rebuilt expression no longer carries the bad index.
			if (Dependency == null)
				referenceBuilder.Append(DependencyNotFoundString);
			else
				referenceBuilder.AppendDependency(Dependency);
		}

		private static readonly string DependencyNotFoundString = $"<{Eldeza.ExpressionEditor.Visualization.Resources.Strings.ParameterNotFound}>";
	}
}
