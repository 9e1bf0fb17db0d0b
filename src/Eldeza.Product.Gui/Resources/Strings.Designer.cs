#nullable enable
namespace Eldeza.Product.Gui.Resources;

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
				global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.Product.Gui.Resources.Strings", typeof(Strings).Assembly);
				resourceMan = temp;
			}
			return resourceMan;
		}
	}

	/// <summary>
	///   Overrides the current thread's CurrentUICulture property for all
	///   resource lookups using this strongly typed resource class.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public static global::System.Globalization.CultureInfo? Culture {
		get {
			return resourceCulture;
		}
		set {
			resourceCulture = value;
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Component instances.
	/// </summary>
	public static string ComponentInstances {
		get {
			return ResourceManager.GetString("ComponentInstances", resourceCulture)!;
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Loading....
	/// </summary>
	public static string Loading {
		get {
			return ResourceManager.GetString("Loading", resourceCulture)!;
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Views.
	/// </summary>
	public static string Views {
		get {
			return ResourceManager.GetString("Views", resourceCulture)!;
		}
	}
}
