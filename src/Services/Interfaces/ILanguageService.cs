using core.attributes.Resources;
using mellevan.web.shared.resources.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace mellevan.web.shared.resources.Services.Interfaces
    {
    /// <summary>
    /// Supplies localised text where the most specific available text wins. Web-user text overrides
    /// culture text, which overrides the standard English text.
    /// </summary>
    public interface ILanguageService
        {
        /// <summary>
        /// This method checks for the specific language resource first, where supplied else falls back to the default language resources.
        /// </summary>
        Task<string> GetResourceByNameAsync(string resourceName, CultureInfo cultureInfo);
        /// <summary>
        /// This method exists primarily for use with status->text conversions in actual repository methods.
        /// </summary>
        Task<Dictionary<TEnum, string>> GetResourceTextAsync<TEnum>(CultureInfo cultureInfo)
             where TEnum : struct, IConvertible, IComparable, IFormattable;

        /// <summary>
        /// Gets the language resources for a given web user and culture, falling back to the default resources.
        /// </summary>
        Task<IList<LanguageResourceModel>> LoadLanguageResourcesByWebUserIdCultureInfoAsync(Guid? webUserId, CultureInfo cultureInfo);
        }
    }
