using core.attributes.Resources;
using mellevan.web.shared.resources.Models;
using mellevan.web.shared.resources.Repositories.Interfaces;
using mellevan.web.shared.resources.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace mellevan.web.shared.resources.Services
    {
    /// <summary>
    /// Resolves display text by layering web-user text over culture text over the standard English
    /// pack. The first pack loaded is kept for the life of this instance.
    /// </summary>
    public class LanguageStandardService : ILanguageService
        {
        #region PrivateAttributes

        /// <summary>
        /// Filled by the first lookup and then reused for every later lookup, whatever web user or
        /// culture those later calls pass. Stays null only while loading returns null, so an empty
        /// result is not reloaded.
        /// </summary>
        private IList<LanguageResourceModel> _userLanguageResourceModels;

        /// <summary>
        /// This is the resource name of the text used when the specified <arg name="resourceName"/> cannot be found in the Language Pack being returned.
        /// </summary>
        private const string _defaultMissingLanguageStringResourceName = "DefaultMissingText";

        /// <summary>
        /// This is the default text used when the specified <arg name="resourceName"/> cannot be found in the Language Pack being returned.
        /// </summary>
        private const string _defaultMissingLanguageStringText = "**MISSING**";

        #endregion PrivateAttributes
        #region ProtectedAttributes

        protected readonly ILanguageRepository _languageRepository;

        #endregion ProtectedAttributes
        #region Constructors

        public LanguageStandardService(ILanguageRepository languageRepository)
            {
            _languageRepository = languageRepository;
            }

        #endregion Constructors
        #region Methods -> Public

        /// <summary>
        /// Never returns null: if the name is not found, it falls back to the culture's
        /// missing-text resource and then to the built-in marker. No web user is passed, so only
        /// culture and default text are used.
        /// </summary>
        public virtual async Task<string> GetResourceByNameAsync(string resourceName, CultureInfo cultureInfo)
            {
            // The first call with a given culture decides which pack is cached, because later
            // calls reuse the loaded list.
            LanguageResourceModel languageResource = await GetLanguageResourceByNameAsync(resourceName, cultureInfo: cultureInfo);

            if (languageResource != null)
                {
                return languageResource.ResourceValue;
                }

            // If the supplied resourceName cannot be found, attempt to return the default missing language resource.
            languageResource = await _languageRepository.GetByResourceNameAsync(_defaultMissingLanguageStringResourceName, cultureInfo);

            if (languageResource != null)
                {
                return languageResource.ResourceValue;
                }

            return _defaultMissingLanguageStringText;
            }

        /// <summary>
        /// Only enum members marked with LanguageResourceAttribute get an entry. Unmarked members
        /// are absent rather than mapped to the missing marker.
        /// </summary>
        public virtual async Task<Dictionary<TEnum, string>> GetResourceTextAsync<TEnum>(CultureInfo cultureInfo)
            where TEnum : struct, IConvertible, IComparable, IFormattable
            {
            Dictionary<TEnum, string> languageResourceTexts = new Dictionary<TEnum, string>();

            // Get all members of the enum type; each member carrying a LanguageResourceAttribute
            // supplies the resource name of the string used for display purposes.
            MemberInfo[] enumMembers = typeof(TEnum).GetMembers();

            // GetMembers also returns methods and the value__ field of the enum. The attribute
            // check below filters these out.
            foreach (MemberInfo memberInfo in enumMembers)
                {
                object[] languageResourceAttributes = memberInfo.GetCustomAttributes(typeof(LanguageResourceAttribute), false);

                if (languageResourceAttributes.Length > 0)
                    {
                    // Only the first LanguageResourceAttribute on a member is used.
                    string resourceName = (languageResourceAttributes[0] as LanguageResourceAttribute).ResourceName;

                    // Fetch the current value based on the culture information requested.
                    string resourceValue = await GetResourceByNameAsync(resourceName, cultureInfo);

                    // Parsing by member name turns the reflected field back into its enum value.
                    TEnum enumVal = (TEnum)Enum.Parse(typeof(TEnum), memberInfo.Name, true);

                    // Two attributed members with the same underlying value parse to the same key,
                    // and Add then throws.
                    languageResourceTexts.Add(enumVal, resourceValue);
                    }
                }

            return languageResourceTexts;
            }

        /// <summary>
        /// Fetches a single language resource by its name from the loaded language resources.
        /// </summary>
        /// <param name="webUserId">When supplied, the resources specific to this web user are also taken into account, in addition to the culture and default resources.</param>
        public virtual async Task<LanguageResourceModel> GetLanguageResourceByNameAsync(string resourceName, Guid? webUserId = null, CultureInfo cultureInfo = null)
            {
            // Caching happens here, so webUserId and cultureInfo only take effect on the first
            // call for this instance.
            if (_userLanguageResourceModels == null)
                {
                _userLanguageResourceModels = await LoadLanguageResourcesByWebUserIdCultureInfoAsync(webUserId, cultureInfo);
                }

            if (_userLanguageResourceModels == null)
                {
                return null;
                }

            // The merged list can hold several entries with the same name. The first match wins,
            // so list order decides which layer is used.
            return _userLanguageResourceModels.FirstOrDefault(languageResource => languageResource.ResourceName == resourceName);
            }

        /// <summary>
        /// When there is no web user and the culture is null or invariant, only the default pack is
        /// fetched and returned unmerged.
        /// </summary>
        public async Task<IList<LanguageResourceModel>> LoadLanguageResourcesByWebUserIdCultureInfoAsync(Guid? webUserId = null, CultureInfo cultureInfo = null)
            {
            IList<LanguageResourceModel> defaultLanguageResourceModels = await _languageRepository.GetDefaultLanguagePackResourcesAsync();

            // Return the default English resource names and values if the required culture information is default.
            if (!webUserId.HasValue && (cultureInfo == null || cultureInfo.Equals(CultureInfo.InvariantCulture)))
                {
                return defaultLanguageResourceModels;
                }

            // The culture pack is requested even when only a web user is given, so the repository
            // can resolve that user's culture.
            IList<LanguageResourceModel> cultureInfoLanguageResourceModels = await _languageRepository.GetCultureLanguagePackByWebUserIdCultureInfoAsync(webUserId, cultureInfo);
            IList<LanguageResourceModel> webUserLanguageResourceModels = null;

            if (webUserId != null)
                {
                webUserLanguageResourceModels = await _languageRepository.GetLanguagePackResourcesByWebUserIdAsync(webUserId.Value);
                }

            // Argument order sets the priority order in which the merge stacks the layers.
            return await MergeLanguageResourcesAsync(defaultLanguageResourceModels, cultureInfoLanguageResourceModels, webUserLanguageResourceModels);
            }


        #endregion Methods -> Public
        #region Methods -> Private

        /// <summary>
        /// A finite list of resources is always required to be returned.
        /// 
        /// This method will process the default resources, culture specific resources and web user specific resources by overriding default resources, where appropriate.
        /// </summary>
        private async Task<IList<LanguageResourceModel>> MergeLanguageResourcesAsync(IList<LanguageResourceModel> defaultLanguageResourceModels, IList<LanguageResourceModel> cultureInfoLanguageResourceModels, IList<LanguageResourceModel> webUserLanguageResourceModels)
            {
            // Null only when all three sources are null. If any one exists, missing sources are
            // treated as empty lists.
            if (defaultLanguageResourceModels == null && webUserLanguageResourceModels == null && cultureInfoLanguageResourceModels == null)
                {
                return null;
                }

            if (defaultLanguageResourceModels == null)
                {
                defaultLanguageResourceModels = new List<LanguageResourceModel>();
                }

            if (cultureInfoLanguageResourceModels == null)
                {
                cultureInfoLanguageResourceModels = new List<LanguageResourceModel>();
                }

            if (webUserLanguageResourceModels == null)
                {
                webUserLanguageResourceModels = new List<LanguageResourceModel>();
                }

            // Web User language resources take priority as far as display value options are concerned
            IList<LanguageResourceModel> mergedLanguageResources = AppendLanguageResources(webUserLanguageResourceModels, cultureInfoLanguageResourceModels);

            // Culture language resources take priority next, as far as display value options are concerned, which leaves the globally-known/standard English language values
            mergedLanguageResources = AppendLanguageResources(mergedLanguageResources, defaultLanguageResourceModels);

            return mergedLanguageResources;
            }

        /// <summary>
        /// Duplicates are not removed. Precedence comes only from keeping the primary entries ahead
        /// of the secondary ones.
        /// </summary>
        private IList<LanguageResourceModel> AppendLanguageResources(IList<LanguageResourceModel> primaryLanguageResourceModels, IList<LanguageResourceModel> secondaryLanguageResourceModels)
            {
            return primaryLanguageResourceModels.Concat(secondaryLanguageResourceModels).ToList();
            }

        #endregion Methods -> Private
        }
    }
