/*
 * Runs one IFC command in its own process and reports the outcome over a named pipe. Options come
 * from the command line, with a file dialog as a fallback for the file name. The command name
 * selects a processor that writes its own result. Before the command runs, every loaded
 * IAdditionalInformationCreator type is instantiated, so that if the command throws, the collector
 * can attach extra details to a failure result sent to the same pipe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CommandLine;
using Eldeza.IfcImport.Primitives;
using Eldeza.Infrastructure.Implementation.Exceptions;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.IfcImportTool.Xbim5.Export;
using Eldeza.IfcImportTool.Xbim5.Resources;

namespace Eldeza.IfcImportTool.Xbim5
{
    public static class AppMain
    {
        [STAThread]
        public static async Task Main(string[] args)
        {
            Guard.ThrowIf.Argument.IsNull(args, nameof(args));
            // Null means parsing failed, and the process then exits without writing anything to
            // the pipe.
            IfcImportDataOptions? options = GetOptions(args);
            if (options is null)
            {
                return;
            }
            // This must run before the scan below, because GetAssemblies returns only the
            // assemblies already loaded into the domain.
            IfcImportExportProcessAssembliesLoader.LoadAll();
            // Each non-interface type assignable to the interface is created through its
            // parameterless constructor.
            List<IAdditionalInformationCreator> additionalInformationCreators = AppDomain.CurrentDomain
                .GetAssemblies().SelectMany(a => a.GetTypes())
                .Where(t => typeof(IAdditionalInformationCreator).IsAssignableFrom(t) && !t.IsInterface)
                .Select(Activator.CreateInstance).Cast<IAdditionalInformationCreator>().ToList();
            var additionalInformationCollector = new AdditionalInformationCollector(additionalInformationCreators);
            var pipeName = new PipeName(options.PipeName ?? string.Empty);
            var dataTransferThroughPipe = new ClientDataTransferThroughPipe();
            // The processor is built outside the try, so an exception from its constructor leaves
            // Main instead of being reported through the pipe.
            IIfcCommandProcessor cmd = GetDataExtractor(options.Cmd, options.IfcFileName, pipeName, dataTransferThroughPipe);
            try
            {
                await cmd.ExecuteAsync(CancellationToken.None).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Only failures raised by ExecuteAsync are caught here.
                AdditionalInformation additionalInformation = await additionalInformationCollector.CollectAsync(ex).ConfigureAwait(false);
                await dataTransferThroughPipe
                    .WriteDataAsync(pipeName, IfcImportResult.FromException(ex, additionalInformation)!, CancellationToken.None)
                    .ConfigureAwait(false);
            }
        }

        private static IfcImportDataOptions? GetOptions(string[] args)
        {
            IfcImportDataOptions? options = null;
            Parser
                .Default
                .ParseArguments<IfcImportDataOptions>(args)
                .WithParsed(
                    dataOptions =>
                    {
                        options = dataOptions;
                        // An empty file name opens a dialog, and cancelling that dialog leaves
                        // null here.
                        if (string.IsNullOrEmpty(options.IfcFileName))
                        {
                            options.IfcFileName = GetFileName()!;
                        }
                    })
                .WithNotParsed(_ =>
                {
                    options = null;
                });
            return options;
        }

        /// <summary>
        /// Unknown names fall back to geometry extraction. For example, running without -c leaves
        /// Cmd as its empty default and selects IfcGeometryDataProcessExtractor.
        /// </summary>
        private static IIfcCommandProcessor GetDataExtractor(string cmdName, string ifcFileName, PipeName targetPipeName, ClientDataTransferThroughPipe dataTransferThroughPipe)
          => cmdName switch
          {
              "ExtractModelGeometry" => new IfcGeometryDataProcessExtractor(ifcFileName, targetPipeName, dataTransferThroughPipe),
              "ExtractProducts" => new IfcProductsExtractor(ifcFileName, targetPipeName, dataTransferThroughPipe),
              "SaveProducts" => new IfcProductsSaver(ifcFileName, targetPipeName, dataTransferThroughPipe),
              _ => new IfcGeometryDataProcessExtractor(ifcFileName, targetPipeName, dataTransferThroughPipe)
          };

        private static string? GetFileName()
        {
            using var openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = Strings.OpenFileDialogFilter;
            // FilterIndex is one-based, so the first filter from the resource string is
            // preselected.
            openFileDialog.FilterIndex = 1;
            openFileDialog.RestoreDirectory = true;
            openFileDialog.Multiselect = false;
            return openFileDialog.ShowDialog() == DialogResult.OK ? openFileDialog.FileName : null;
        }
    }
}
