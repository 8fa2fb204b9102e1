/*
 * Checks LanguageStandardService against an InMemoryLanguageRepository filled by Store(). The
 * default pack has Greeting, Farewell and DefaultMissingText, fr-FR has Greeting and
 * DefaultMissingText, de-DE has only Greeting, and one static user id has its own pack and the
 * fr-FR culture. The tests cover fallback for text by name, enum text mapping, the order of the
 * merged list and the rule that a service keeps the first pack it loads. Each test builds its own
 * store and services.
 */
using core.attributes.Resources;
using mellevan.web.shared.resources.Models;
using mellevan.web.shared.resources.Services;
using mellevan.web.shared.resources.Stubs;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace mellevan.web.shared.resources.Tests
    {
    public class LanguageStandardServiceTests
        {
        #region Setup

        public enum Status
            {
            [LanguageResource("Greeting")] Open,
            [LanguageResource("Nope")] Closed,
            Unmarked
            }

        private static readonly Guid _webUserId = Guid.NewGuid();
        private static readonly CultureInfo _french = new CultureInfo("fr-FR");
        private static readonly CultureInfo _german = new CultureInfo("de-DE");

        /// <summary>
        /// Reads its arguments as name/value pairs. For example, Pack("A", "x", "B", "y") gives
        /// Range(0, 2), so the entries are A=x and B=y. An odd trailing argument is dropped because
        /// 5 / 2 is 2.
        /// </summary>
        private static IList<LanguageResourceModel> Pack(params string[] nameValues)
            {
            return Enumerable.Range(0, nameValues.Length / 2)
                .Select(i => new LanguageResourceModel { ResourceName = nameValues[2 * i], ResourceValue = nameValues[2 * i + 1] })
                .ToList();
            }

        private static InMemoryLanguageRepository Store()
            {
            InMemoryLanguageRepository store = new InMemoryLanguageRepository { DefaultPack = Pack("Greeting", "Hello", "Farewell", "Goodbye", "DefaultMissingText", "Missing") };
            store.CulturePacks["fr-FR"] = Pack("Greeting", "Bonjour", "DefaultMissingText", "Manquant");
            store.CulturePacks["de-DE"] = Pack("Greeting", "Hallo");
            store.WebUserPacks[_webUserId] = Pack("Greeting", "Salut Marie");
            store.WebUserCultures[_webUserId] = "fr-FR";
            return store;
            }

        private static string[] Values(IList<LanguageResourceModel> languageResources)
            {
            return languageResources.Select(languageResource => languageResource.ResourceValue).ToArray();
            }

        #endregion Setup
        #region Tests

        [Fact]
        public async Task TextByNameFallsBackFromCultureToDefaultToMissingText()
            {
            LanguageStandardService french = new LanguageStandardService(Store());
            Assert.Equal("Bonjour", await french.GetResourceByNameAsync("Greeting", _french));
            Assert.Equal("Goodbye", await french.GetResourceByNameAsync("Farewell", _french));
            // "Nope" is in neither the French pack nor the default pack, so the French pack's
            // DefaultMissingText value is expected.
            Assert.Equal("Manquant", await french.GetResourceByNameAsync("Nope", _french));

            // The German pack has no DefaultMissingText entry. The expected result is the fixed
            // "**MISSING**" and not the default pack's "Missing".
            Assert.Equal("**MISSING**", await new LanguageStandardService(Store()).GetResourceByNameAsync("Nope", _german));
            Assert.Equal("**MISSING**", await new LanguageStandardService(new InMemoryLanguageRepository()).GetResourceByNameAsync("Greeting", _french));
            }

        [Fact]
        public async Task EnumTextsCoverOnlyMarkedMembers()
            {
            Dictionary<Status, string> texts = await new LanguageStandardService(Store()).GetResourceTextAsync<Status>(_french);

            // Unmarked has no attribute, so it is left out of the result. Closed's resource name
            // "Nope" falls through to the French missing text.
            Assert.Equal(new Dictionary<Status, string> { [Status.Open] = "Bonjour", [Status.Closed] = "Manquant" }, texts);
            }

        [Fact]
        public async Task MergedListStacksWebUserOverCultureOverDefault()
            {
            InMemoryLanguageRepository store = Store();
            LanguageStandardService service = new LanguageStandardService(store);
            // The expected order is the user pack, then the French pack, then the default pack.
            // Entries are joined with no de-duplication, so Greeting appears three times.
            string[] merged = new[] { "Salut Marie", "Bonjour", "Manquant", "Hello", "Goodbye", "Missing" };

            Assert.Equal(merged, Values(await service.LoadLanguageResourcesByWebUserIdCultureInfoAsync(_webUserId, _french)));
            // With neither a user nor a culture, the test expects the default pack instance
            // itself, not a copy.
            Assert.Same(store.DefaultPack, await service.LoadLanguageResourcesByWebUserIdCultureInfoAsync(null, null));
            Assert.Same(store.DefaultPack, await service.LoadLanguageResourcesByWebUserIdCultureInfoAsync(null, CultureInfo.InvariantCulture));
            Assert.Equal(merged, Values(await service.LoadLanguageResourcesByWebUserIdCultureInfoAsync(_webUserId, null)));
            }

        [Fact]
        public async Task WebUserEntryWinsAndFirstLoadedPackIsKept()
            {
            LanguageStandardService service = new LanguageStandardService(Store());

            Assert.Equal("Salut Marie", (await service.GetLanguageResourceByNameAsync("Greeting", _webUserId, _french)).ResourceValue);
            // This call asks for no user and for German, yet it still gets the user's value. The
            // service keeps the pack it loaded on the first call.
            Assert.Equal("Salut Marie", (await service.GetLanguageResourceByNameAsync("Greeting", null, _german)).ResourceValue);
            }

        #endregion Tests
        }
    }
