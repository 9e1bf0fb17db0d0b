namespace Eldeza.PropertyPage.FormulaEditing.Resources;

// Auto-generated code below. Please do not change
[System.Diagnostics.DebuggerNonUserCode]
[global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
public class Strings
{
	private static global::System.Resources.ResourceManager resourceMan;
	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Strings()
	{
	}

	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public static global::System.Resources.ResourceManager ResourceManager
		=> resourceMan ??= new global::System.Resources.ResourceManager("Eldeza.PropertyPage.FormulaEditing.Resources.Strings", typeof(Strings).Assembly);

	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public static global::System.Globalization.CultureInfo Culture
	{
		get => resourceCulture;
		set => resourceCulture = value;
	}

	/// <exception cref="NullReferenceException">
	/// Resource string Category is null
	/// </exception>
	public static string Category => ResourceManager.GetString("Category", resourceCulture) ?? throw new NullReferenceException("Resource string Category is null");
	/// <exception cref="NullReferenceException">
	/// Resource string CheckFormula is null
	/// </exception>
	public static string CheckFormula => ResourceManager.GetString("CheckFormula", resourceCulture) ?? throw new NullReferenceException("Resource string CheckFormula is null");
	/// <exception cref="NullReferenceException">
	/// Resource string ComputationFormula is null
	/// </exception>
	public static string ComputationFormula => ResourceManager.GetString("ComputationFormula", resourceCulture) ?? throw new NullReferenceException("Resource string ComputationFormula is null");
	/// <exception cref="NullReferenceException">
	/// Resource string Dependencies is null
	/// </exception>
	public static string Dependencies => ResourceManager.GetString("Dependencies", resourceCulture) ?? throw new NullReferenceException("Resource string Dependencies is null");
	/// <exception cref="NullReferenceException">
	/// Resource string DependentFieldSetting is null
	/// </exception>
	public static string DependentFieldSetting => ResourceManager.GetString("DependentFieldSetting", resourceCulture) ?? throw new NullReferenceException("Resource string DependentFieldSetting is null");
	/// <exception cref="NullReferenceException">
	/// Resource string EnterFormula is null
	/// </exception>
	public static string EnterFormula => ResourceManager.GetString("EnterFormula", resourceCulture) ?? throw new NullReferenceException("Resource string EnterFormula is null");
	/// <exception cref="NullReferenceException">
	/// Resource string FormulaFieldSetting is null
	/// </exception>
	public static string FormulaFieldSetting => ResourceManager.GetString("FormulaFieldSetting", resourceCulture) ?? throw new NullReferenceException("Resource string FormulaFieldSetting is null");
	/// <exception cref="NullReferenceException">
	/// Resource string InvalidFormula is null
	/// </exception>
	public static string InvalidFormula => ResourceManager.GetString("InvalidFormula", resourceCulture) ?? throw new NullReferenceException("Resource string InvalidFormula is null");
	/// <exception cref="NullReferenceException">
	/// Resource string Properties is null
	/// </exception>
	public static string Properties => ResourceManager.GetString("Properties", resourceCulture) ?? throw new NullReferenceException("Resource string Properties is null");
	/// <exception cref="NullReferenceException">
	/// Resource string Save is null
	/// </exception>
	public static string Save => ResourceManager.GetString("Save", resourceCulture) ?? throw new NullReferenceException("Resource string Save is null");
	/// <exception cref="NullReferenceException">
	/// Resource string UndefinedName is null
	/// </exception>
	public static string UndefinedName => ResourceManager.GetString("UndefinedName", resourceCulture) ?? throw new NullReferenceException("Resource string UndefinedName is null");
	/// <exception cref="NullReferenceException">
	/// Resource string UndefinedType is null
	/// </exception>
	public static string UndefinedType => ResourceManager.GetString("UndefinedType", resourceCulture) ?? throw new NullReferenceException("Resource string UndefinedType is null");
	/// <exception cref="NullReferenceException">
	/// Resource string Type is null
	/// </exception>
	public static string Type => ResourceManager.GetString("Type", resourceCulture) ?? throw new NullReferenceException("Resource string Type is null");
	/// <exception cref="NullReferenceException">
	/// Resource string OptionsAndProperties is null
	/// </exception>
	public static string OptionsAndProperties => ResourceManager.GetString("OptionsAndProperties", resourceCulture) ?? throw new NullReferenceException("Resource string OptionsAndProperties is null");
	/// <exception cref="NullReferenceException">
	/// Resource string GuaranteedOptions is null
	/// </exception>
	public static string GuaranteedOptions => ResourceManager.GetString("GuaranteedOptions", resourceCulture) ?? throw new NullReferenceException("Resource string GuaranteedOptions is null");
	/// <exception cref="NullReferenceException">
	/// Resource string AllOptions is null
	/// </exception>
	public static string AllOptions => ResourceManager.GetString("AllOptions", resourceCulture) ?? throw new NullReferenceException("Resource string AllOptions is null");
	/// <exception cref="NullReferenceException">
	/// Resource string ParameterNotFound is null
	/// </exception>
	public static string ParameterNotFound => ResourceManager.GetString("ParameterNotFound", resourceCulture) ?? throw new NullReferenceException("Resource string ParameterNotFound is null");
	/// <exception cref="NullReferenceException">
	/// Resource string FormulaContainsUnavailableElements is null
	/// </exception>
	public static string FormulaContainsUnavailableElements => ResourceManager.GetString("FormulaContainsUnavailableElements", resourceCulture) ?? throw new NullReferenceException("Resource string FormulaContainsUnavailableElements is null");
	/// <exception cref="NullReferenceException">
	/// Resource string FormulaIsNotCompiled is null
	/// </exception>
	/// <exception cref="ArgumentException"/>
	public static string FormulaIsNotCompiled(object type)
	{
		Guard.ThrowIf.Argument.IsNull(type);

		return string.Format(
			global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(
				ResourceManager.GetString("FormulaIsNotCompiled", resourceCulture) ?? throw new NullReferenceException("Resource string FormulaIsNotCompiled is null"),
				new Dictionary<string, int>
				{
					{ "type", 0 },
				}),
			type);
	}
	/// <exception cref="NullReferenceException">
	/// Resource string FormulaIsEmpty is null
	/// </exception>
	public static string FormulaIsEmpty => ResourceManager.GetString("FormulaIsEmpty", resourceCulture) ?? throw new NullReferenceException("Resource string FormulaIsEmpty is null");
	/// <exception cref="NullReferenceException">
	/// Resource string Name is null
	/// </exception>
	public static string Name => ResourceManager.GetString("Name", resourceCulture) ?? throw new NullReferenceException("Resource string Name is null");
}
