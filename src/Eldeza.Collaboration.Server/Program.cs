/*
 * Starts the web host configured by Startup with no request body size limit. A data folder error
 * or a port that is already in use is reported as a console message instead of crashing the
 * process.
 */
using System;
using System.IO;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Connections;
using Microsoft.AspNetCore.Hosting;
using Eldeza.Collaboration.ServerDataProvider;

namespace Eldeza.Collaboration.Server
{
    /// <summary>
    /// Сервер
    /// </summary>
    public sealed class Program
    {
        #region Methods

        /// <summary>
        /// Точка входа
        /// </summary>
        public static void Main(string[] args)
        {
            Guard.ThrowIf.Argument.IsNull(args, nameof(args));

            try
            {
                // Run blocks until the host shuts down. Errors raised while building or running
                // the host reach the catch clauses below.
                CreateWebHostBuilder(args)
                    .Build()
                    .Run();
            }
            catch (DataFolderException ex)
            {
                WriteConfigErrorToConsole(ex.Message);
            }
            catch (IOException ex) when (ex.InnerException is AddressInUseException iex)
            {
                // The filter lets every other IOException propagate; only a bind failure, such as
                // another process holding the port, is reported here.
                WriteConfigErrorToConsole(iex.Message);
            }
        }

        #endregion

        #region auxiliary methods

        /// <summary>
        /// Создает веб-хост для настройки
        /// </summary>
        private static IWebHostBuilder CreateWebHostBuilder(string[] args) =>
            WebHost.CreateDefaultBuilder(args)
                .UseStartup<Startup>()
                .UseKestrel(options =>
                {
                    // Null removes Kestrel's request body limit, so large uploads are not
                    // rejected.
                    options.Limits.MaxRequestBodySize = null;
                });

        /// <summary>
        ///     Выводит на консоль текст ошибки
        /// </summary>
        private static void WriteConfigErrorToConsole(string message)
        {
            Console.ForegroundColor = ConsoleColor.Red;
            Console.WriteLine("ERROR: " + message);
            Console.WriteLine("Please check the appsettings.json file.");
            Console.WriteLine();
            Console.ResetColor();
            Console.WriteLine("Press any key to continue...");
            // Waits for a key so the message stays on screen before the process exits.
            Console.ReadKey();
        }

        #endregion
    }
}
