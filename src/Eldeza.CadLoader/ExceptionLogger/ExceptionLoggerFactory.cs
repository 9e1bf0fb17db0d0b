/*
 * Wires the exception logger by hand from its parts. Exception and extra information are built
 * first, and reports go out through a feedback and bug sender whose notifications pass through a
 * dispatcher-bound subscriber. Create returns the logger together with six of the instances it
 * built, so that later registration reuses those objects rather than creating new ones.
 */
using System.Windows.Threading;
using Eldeza.Application;
using Eldeza.Diagnostics;
using Eldeza.Infrastructure.Implementation;
using Eldeza.Infrastructure.Implementation.Exceptions;
using Eldeza.Infrastructure.Implementation.FeedbackBugSending;
using Eldeza.Infrastructure.Implementation.Notification;
using Eldeza.Infrastructure.Implementation.UserData;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.Infrastructure.Model.Json;
using Prisarix.CadInterop;
using Prisarix.Common.Logging;

namespace Eldeza.CadLoader.ExceptionLogger
{
    /// <summary>
    /// Builds the exception logger before the container exists, so errors of the start itself can be
    /// reported. The services it is built from are returned for registration in the application
    /// lifetime, where the rest of the plug-in uses the same instances.
    /// </summary>
    internal sealed class ExceptionLoggerFactory
    {
        internal ExceptionLoggerFactoryResult Create(
            ILogger logger,
            InitParameters initParameters,
            IApplicationInformation applicationInformation,
            Dispatcher dispatcher,
            IJsonSerializer serializer)
        {
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            Guard.ThrowIf.Argument.IsNull(initParameters, nameof(initParameters));
            Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
            Guard.ThrowIf.Argument.IsNull(dispatcher, nameof(dispatcher));
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));

            var environmentInfoProvider = new EnvironmentInfoProvider(applicationInformation);
            var exceptionInformationBuilder = new ExceptionInformationBuilder(environmentInfoProvider, applicationInformation);
            // The collector gets exactly one creator, so out-of-memory information is the only
            // additional information gathered.
            var additionalInformationCollector = new AdditionalInformationCollector(new IAdditionalInformationCreator[] { new OutOfMemoryInformationCreator() });

            var notificationSubscriber = new NotificationSubscriber();
            // One NotificationSubscriber serves as both the subscriber and the observable, so
            // notifications posted through the dispatcher reach the same object that observers
            // subscribe to.
            var notificationService = new ConcurrentNotificationService(
                new DispatcherNotificationSubscriber(notificationSubscriber, notificationSubscriber, dispatcher));
            // The sender shares notificationService, so its notifications pass through the
            // dispatcher wrapper.
            var feedbackAndBugSenderService = new ConcurrentFeedbackAndBugSenderService(notificationService, logger, new BugzServiceWrapper());
            var userDataCache = new UserDataCache(applicationInformation, logger, serializer);

            var exceptionLogger = new ConcurrentExceptionLogger(exceptionInformationBuilder, additionalInformationCollector, feedbackAndBugSenderService, logger);

            // The information builder, the collector and the notification subscriber are left out
            // of this list, so registration sees only these six. The logger is also exposed
            // separately as Logger.
            return new ExceptionLoggerFactoryResult(
                exceptionLogger,
                new object[]
                {
                    exceptionLogger,
                    applicationInformation,
                    environmentInfoProvider,
                    notificationService,
                    feedbackAndBugSenderService,
                    userDataCache
                });
        }
    }
}
