using mellevan.web.shared.resources.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace mellevan.web.shared.resources.Repositories.Interfaces
    {
    /// <summary>
    /// Fetches language resource names and values from their language packs, based on the web user and culture information supplied.
    /// </summary>
    [Obsolete("Due to be moved to the mellevan.web.shared.repository.Repositories.Interfaces namespace")]
    public interface ILanguageRepository
        {
        /// <summary>
        /// Fetches a single LanguageResourceModel based on the supplied resourceName argument.
        /// </summary>
        Task<LanguageResourceModel> GetByResourceNameAsync(string resourceName, CultureInfo cultureInfo);

        /// <summary>
        /// Fetches the hard-coded resources supplied in theme, macro and custom packages.
        /// </summary>
        Task<IList<LanguageResourceModel>> GetLanguagePackResourcesByWebUserIdAsync(Guid webUserId);
        /// <summary>
        /// Fetches the name package LanguageResourceModels based on the webUserId and cultureInfo arguments supplied.
        /// </summary>
        Task<IList<LanguageResourceModel>> GetCultureLanguagePackByWebUserIdCultureInfoAsync(Guid? webUserId, CultureInfo cultureInfo = null);

        /// <summary>
        /// Fetches the name package LanguageResourceModels based on the cultureInfo and default web user's culture information
        /// when either, or neither argument is supplied.
        /// </summary>
        Task<IList<LanguageResourceModel>> GetCultureLanguagePackAsync(Guid? languagePackId = null, CultureInfo cultureInfo = null);

        /// <summary>
        /// Fetches default LanguageResourceModels - en-GB.
        /// </summary>
        Task<IList<LanguageResourceModel>> GetDefaultLanguagePackResourcesAsync();
        }
    }
