namespace Eldeza.ProjectErrorsNotification.UI.Resources
{
	/// <summary>
	/// The images of the deprecated instances notification; the fix button's bitmap is not in the code.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class Images
	{
		private static global::System.Resources.ResourceManager resourceMan;

		internal Images() { }

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new global::System.Resources.ResourceManager("Eldeza.ProjectErrorsNotification.UI.Resources.Images", typeof(Images).Assembly);
				}
				return resourceMan;
			}
		}

		internal static global::System.Drawing.Bitmap Fix
		{
			get
			{
				return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Fix");
			}
		}
	}
}
