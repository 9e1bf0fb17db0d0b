namespace Eldeza.Ventilation.Notification.Resources
{
    /// <summary>
    /// The images of the ventilation warnings' actions, read from the embedded Images resource.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal static class Images
    {
        private static global::System.Resources.ResourceManager? resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new global::System.Resources.ResourceManager(
                "Eldeza.Ventilation.Notification.Resources.Images", typeof(Images).Assembly);

        /// <summary>
        /// The image of the "Update all" action; none where the resource holds no image.
        /// </summary>
        internal static global::System.Drawing.Bitmap? UpdateAll =>
            (global::System.Drawing.Bitmap?)ResourceManager.GetObject("UpdateAll");
    }
}
