/*
 * Exposes one project's history over HTTP and hands every call to the shared projects provider,
 * which does the locking and the storage. The project name comes from the route. Lists in request
 * bodies are read by the configured input formatter, and results are written back as values in a
 * row.
 */
using System.Collections.Generic;
using Eldeza.Collaboration.ServerDataProvider;
using Eldeza.Collaboration.VCS;
using Microsoft.AspNetCore.Mvc;

namespace Eldeza.Collaboration.Server.Controllers
{
    /// <summary>
    ///     Маршруты истории совместного проекта: ветки, коммиты и транзакции проекта {project}.
    ///     Тела — значения подряд в двоичном потоке данных (application/octet-stream); проекта, которого
    ///     нет на сервере, ответ 404 с текстом ошибки
    /// </summary>
    [ApiController]
    [ProjectNotFoundExceptionFilter]
    [Route("api/projects/{project}")]
    public sealed class ProjectsController : ControllerBase
    {
        public ProjectsController(IConcurrentProjectsProvider projectsProvider)
        {
            Guard.ThrowIf.Argument.IsNull(projectsProvider, nameof(projectsProvider));

            _projectsProvider = projectsProvider;
        }

        [HttpGet("branches")]
        public IEnumerable<Branch> GetBranches(string project) => _projectsProvider.GetBranches(project);

        [HttpPost("branches")]
        public void PostBranches(string project, IEnumerable<Branch> branches) => _projectsProvider.AddBranches(project, branches);

        [HttpGet("commits")]
        public IEnumerable<Commit> GetCommits(string project) => _projectsProvider.GetCommits(project);

        [HttpPost("commits")]
        public void PostCommits(string project, IEnumerable<Commit> commits) => _projectsProvider.AddCommits(project, commits);

        [HttpPost("transactions")]
        public void PostTransactions(string project, IEnumerable<Transaction> transactions) =>
            _projectsProvider.AddTransactions(project, transactions);

        [HttpPost("transactions/read")]
        public IEnumerable<Transaction> GetTransactions(string project, IEnumerable<TransactionId> transactionIds) =>
            _projectsProvider.GetTransactions(project, transactionIds);

        [HttpPost("transactions/sizes")]
        public IEnumerable<long> GetTransactionSizes(string project, IEnumerable<TransactionId> transactionIds) =>
            _projectsProvider.GetTransactionSizes(project, transactionIds);

        private readonly IConcurrentProjectsProvider _projectsProvider;
    }
}
