/*
 * Builds an in-memory language store and reads text from it through LanguageStandardService. The
 * store holds a default pack, an fr-FR pack and a pack and culture name for one newly generated
 * web user id. The program then prints four results: texts looked up by name in French, the enum
 * member texts, the merged list for the web user and that user's Welcome entry. The last two
 * lookups each use a fresh service over the same store.
 */
using core.attributes.Resources;
using mellevan.web.shared.resources.Models;
using mellevan.web.shared.resources.Services;
using mellevan.web.shared.resources.Stubs;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace mellevan.web.shared.resources.Example
    {
    /// <summary>
    /// Does what a calling web application does: fills the language pack store, hands it to
    /// LanguageStandardService and asks for text.
    /// </summary>
    public static class Program
        {
        /// <summary>
        /// Each attribute names a resource in the default pack. GetResourceTextAsync uses those
        /// names to pair each member with its text.
        /// </summary>
        public enum OrderStatus
            {
            [LanguageResource("OrderOpen")] Open,
            [LanguageResource("OrderShipped")] Shipped
            }

        private static LanguageResourceModel Entry(string resourceName, string resourceValue)
            {
            return new LanguageResourceModel { ResourceName = resourceName, ResourceValue = resourceValue };
            }

        public static async Task Main()
            {
            Guid webUserId = Guid.NewGuid();
            CultureInfo french = new CultureInfo("fr-FR");
            InMemoryLanguageRepository store = new InMemoryLanguageRepository
                {
                DefaultPack = new List<LanguageResourceModel> { Entry("Welcome", "Welcome"), Entry("Help", "Help"), Entry("OrderOpen", "Open"), Entry("OrderShipped", "Shipped") }
                };
            // The French pack has no "Help", so that name has to come from the default pack.
            // "Unknown" is in no pack, so it relies on this pack's DefaultMissingText entry.
            store.CulturePacks["fr-FR"] = new List<LanguageResourceModel> { Entry("Welcome", "Bienvenue"), Entry("OrderOpen", "Ouverte"), Entry("DefaultMissingText", "(texte manquant)") };
            store.WebUserPacks[webUserId] = new List<LanguageResourceModel> { Entry("Welcome", "Bienvenue, Marie") };
            store.WebUserCultures[webUserId] = "fr-FR";

            // The service keeps the first pack it loads, so each job below gets a service of its own.
            LanguageStandardService cultureService = new LanguageStandardService(store);
            Console.WriteLine("Text by name, fr-FR:");
            foreach (string resourceName in new[] { "Welcome", "Help", "Unknown" })
                {
                Console.WriteLine($"  {resourceName} = {await cultureService.GetResourceByNameAsync(resourceName, french)}");
                }

            Console.WriteLine("Enum texts, fr-FR:");
            foreach (KeyValuePair<OrderStatus, string> text in await cultureService.GetResourceTextAsync<OrderStatus>(french))
                {
                Console.WriteLine($"  {text.Key} = {text.Value}");
                }

            Console.WriteLine("Merged list for the web user:");
            // No culture is passed here. The store turns the user's recorded culture name, fr-FR,
            // into a CultureInfo and uses it to choose the culture pack that is merged.
            foreach (LanguageResourceModel languageResource in await new LanguageStandardService(store).LoadLanguageResourcesByWebUserIdCultureInfoAsync(webUserId, null))
                {
                Console.WriteLine($"  {languageResource.ResourceName} = {languageResource.ResourceValue}");
                }

            LanguageResourceModel welcome = await new LanguageStandardService(store).GetLanguageResourceByNameAsync("Welcome", webUserId);
            Console.WriteLine($"Web user's Welcome = {welcome.ResourceValue}");
            }
        }
    }
