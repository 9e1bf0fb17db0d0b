using System;
using System.Diagnostics;

namespace Prisarix.Wpf.PropertyGrid.Editors
{
    /// <summary>
    /// Редактор поля с веб-адресом в окне свойств: открывает адрес в браузере.
    /// </summary>
    public sealed class UrlEditor
    {
        /// <summary>
        /// Открывает адрес, если это абсолютный адрес http, https или file; возвращает, открыт ли он.
        /// </summary>
        public bool Open(string? url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri? uri)
                || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps && uri.Scheme != Uri.UriSchemeFile))
            {
                return false;
            }
            using Process? process = Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
            return true;
        }
    }
}
