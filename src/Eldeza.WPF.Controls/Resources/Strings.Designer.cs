#nullable enable
namespace Eldeza.WPF.Controls.Resources;

/// <summary>
///   A strongly-typed resource class, for looking up localized strings.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public class Strings {
	private static global::System.Resources.ResourceManager? resourceMan;

	private static global::System.Globalization.CultureInfo? resourceCulture;

	internal Strings() {
	}

	/// <summary>
	///   Returns the cached ResourceManager instance used by this class.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public static global::System.Resources.ResourceManager ResourceManager {
		get {
			if (object.ReferenceEquals(resourceMan, null)) {
				global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.WPF.Controls.Resources.Strings", typeof(Strings).Assembly);
				resourceMan = temp;
			}
			return resourceMan;
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Untitled.
	/// </summary>
	public static string Untitled {
		get {
			string? message = ResourceManager.GetString("Untitled", resourceCulture);
			if (message == null) {
				throw new global::System.NullReferenceException("Resource string Untitled is null");
			}
			return message;
		}
	}
}
