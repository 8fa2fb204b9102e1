/*
 * Declares one asynchronous lookup that returns a web user's culture as a string, keyed by web
 * user id.
 */
using System;
using System.Threading.Tasks;

namespace mellevan.web.shared.resources.Repositories.Interfaces
    {
    [Obsolete("Due to be moved to the mellevan.web.shared.repository.Repositories.Interfaces namespace")]
    public interface IWebRepository
        {
        Task<String> GetUserCultureByWebUserId(Guid webUserId);
        }
    }
