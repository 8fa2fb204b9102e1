// Stand-in for the calling application's language pack store: an in-memory
// ILanguageRepository and IWebRepository that answer only from what their caller fills in.
using mellevan.web.shared.resources.Models;
using mellevan.web.shared.resources.Repositories.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace mellevan.web.shared.resources.Stubs
    {
    /// <summary>
    /// Holds the default (en-GB) pack, a pack per culture name, a pack per web user and each web
    /// user's culture name.
    /// </summary>
    public class InMemoryLanguageRepository : ILanguageRepository, IWebRepository
        {
        #region PublicAttributes

        public IList<LanguageResourceModel> DefaultPack { get; set; }
        public Dictionary<String, IList<LanguageResourceModel>> CulturePacks { get; } = new Dictionary<String, IList<LanguageResourceModel>>();
        public Dictionary<Guid, IList<LanguageResourceModel>> WebUserPacks { get; } = new Dictionary<Guid, IList<LanguageResourceModel>>();
        public Dictionary<Guid, String> WebUserCultures { get; } = new Dictionary<Guid, String>();

        #endregion PublicAttributes
        #region Methods -> Public

        public Task<IList<LanguageResourceModel>> GetDefaultLanguagePackResourcesAsync()
            {
            return Task.FromResult(DefaultPack);
            }

        /// <summary>
        /// Without a culture, the web user's own culture name is turned into a CultureInfo.
        /// </summary>
        public async Task<IList<LanguageResourceModel>> GetCultureLanguagePackByWebUserIdCultureInfoAsync(Guid? webUserId, CultureInfo cultureInfo = null)
            {
            if (cultureInfo == null && webUserId.HasValue)
                {
                String cultureName = await GetUserCultureByWebUserId(webUserId.Value);

                if (cultureName != null)
                    {
                    cultureInfo = new CultureInfo(cultureName);
                    }
                }

            return cultureInfo == null ? null : CulturePacks.GetValueOrDefault(cultureInfo.Name);
            }

        public Task<IList<LanguageResourceModel>> GetLanguagePackResourcesByWebUserIdAsync(Guid webUserId)
            {
            return Task.FromResult(WebUserPacks.GetValueOrDefault(webUserId));
            }

        /// <summary>
        /// Looks in the default pack when the culture is null or invariant.
        /// </summary>
        public Task<LanguageResourceModel> GetByResourceNameAsync(string resourceName, CultureInfo cultureInfo)
            {
            IList<LanguageResourceModel> pack = cultureInfo == null || cultureInfo.Equals(CultureInfo.InvariantCulture)
                ? DefaultPack
                : CulturePacks.GetValueOrDefault(cultureInfo.Name);

            return Task.FromResult(pack?.FirstOrDefault(languageResource => languageResource.ResourceName == resourceName));
            }

        public Task<String> GetUserCultureByWebUserId(Guid webUserId)
            {
            return Task.FromResult(WebUserCultures.GetValueOrDefault(webUserId));
            }

        /// <summary>
        /// Nothing in the library calls this.
        /// </summary>
        public Task<IList<LanguageResourceModel>> GetCultureLanguagePackAsync(Guid? languagePackId = null, CultureInfo cultureInfo = null)
            {
            throw new NotSupportedException();
            }

        #endregion Methods -> Public
        }
    }
