namespace Eldeza.Collaboration.Merge.Data.Providers.Resources;

/// <summary>
/// The merge data providers' texts: the name of a property that cannot be described and the
/// descriptions of the predefined configurations.
/// </summary>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal class Strings
{
	static System.Resources.ResourceManager? resourceMan;
	static System.Globalization.CultureInfo? resourceCulture;

	internal Strings() { }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static System.Resources.ResourceManager ResourceManager
        => resourceMan ??= new System.Resources.ResourceManager(typeof(Strings).FullName!, typeof(Strings).Assembly);

    internal static string UnknownPropertyName
		=> ResourceManager.GetString("UnknownPropertyName", resourceCulture)
			?? throw new System.NullReferenceException("Resource string UnknownPropertyName is null");

    internal static string TransientFamiliesConfigurationDescription
		=> ResourceManager.GetString("TransientFamiliesConfigurationDescription", resourceCulture)
			?? throw new System.NullReferenceException("Resource string TransientFamiliesConfigurationDescription is null");

    internal static string LeaderTemplateConfigurationDescription
		=> ResourceManager.GetString("LeaderTemplateConfigurationDescription", resourceCulture)
			?? throw new System.NullReferenceException("Resource string LeaderTemplateConfigurationDescription is null");

    internal static string ViewTemplateConfigurationDescription
		=> ResourceManager.GetString("ViewTemplateConfigurationDescription", resourceCulture)
			?? throw new System.NullReferenceException("Resource string ViewTemplateConfigurationDescription is null");

    internal static string TableStampPartConfigurationDescription
		=> ResourceManager.GetString("TableStampPartConfigurationDescription", resourceCulture)
			?? throw new System.NullReferenceException("Resource string TableStampPartConfigurationDescription is null");
}
