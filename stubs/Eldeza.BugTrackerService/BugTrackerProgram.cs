// Stand-in for the bug tracker's web service (BimBugsAndFeedbackService.asmx) that Eldeza.Infrastructure.Implementation's BugzService posts to: the program.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace Eldeza.BugTrackerService
{
    /// <summary>
    /// Answers the SOAP AddBug and AddFeedback posts at the service's path and keeps what it got in
    /// memory. Started with <c>--urls http://127.0.0.1:5090</c>, it serves
    /// <c>http://127.0.0.1:5090/bugz/BimBugsAndFeedbackService.asmx</c>.
    /// </summary>
    public static class BugTrackerProgram
    {
        /// <summary>
        /// The path of the service, as in the address the plug-in names.
        /// </summary>
        public const string ServicePath = "/bugz/BimBugsAndFeedbackService.asmx";

        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// Builds the service from the command line (<c>--urls</c> and the other host settings).
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Services.AddSingleton<ConcurrentReceivedReports>();
            var app = builder.Build();
            app.MapPost(ServicePath, SoapEndpoint.HandleAsync);
            return app;
        }
    }
}
