using System.Globalization;
using System.IO;

namespace Eldeza.Utils
{
    /// <summary>
    /// Names for new folders and files on disk.
    /// </summary>
    public static class FileUtils
    {
        /// <summary>
        /// The name of a folder that does not exist yet in <paramref name="path"/>: <paramref name="name"/> itself when it is
        /// free, else the name followed by the first free number in brackets, as "Project (2)".
        /// </summary>
        public static string GetNewFolderName(string path, string name)
        {
            Guard.ThrowIf.Argument.IsNull(path, nameof(path));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));

            string newName = name;
            for (int number = 1; Directory.Exists(Path.Combine(path, newName)); number++)
            {
                newName = string.Format(CultureInfo.InvariantCulture, "{0} ({1})", name, number);
            }

            return newName;
        }
    }
}
