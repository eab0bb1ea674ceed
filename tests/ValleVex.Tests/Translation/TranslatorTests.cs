/*
 * Checks that the translator reports only the cultures that have their own resources in the test
 * assembly. It also checks that the resource finder matches manifest names either in full or by
 * their ending.
 */
using System.Resources;
using ValleVex.Translation;
using ValleVex.Utils;

namespace ValleVex.Tests.Translation
{
    public class TranslatorTests
    {
        private const string BaseName = "ValleVex.Tests.Translation.Strings";

        [Fact]
        public void Lists_only_the_cultures_with_their_own_resources()
        {
            var languages = new Translator(new ResourceManager(BaseName, typeof(TranslatorTests).Assembly)).GetLanguages();

            // Only sv is expected, so the neutral resources are not listed as a language.
            Assert.Equal(new[] { "sv" }, languages.Select(x => x.Name));
        }

        [Fact]
        public void Resource_finder_finds_resources_by_full_or_short_name()
        {
            var finder = new ResourceFinderService { Assembly = typeof(TranslatorTests).Assembly };

            Assert.True(finder.FindResource(BaseName + ".resources").HasValue());
            // A trailing part of the full name is enough to find the resource.
            Assert.True(finder.FindResource("Translation.Strings.resources").HasValue());
            Assert.False(finder.FindResource("Strings.sql").HasValue());
        }
    }
}
