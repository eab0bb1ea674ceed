/*
 * Uses reflection on the generated Resources class to check that each text key of the shell
 * resources resolves to non-blank text, and spot-checks one of them.
 */
using System.Reflection;
using ValleVex.ManagerShell.Properties;

namespace Garvobex.Um.Shell.Tests
{
    public class ShellResourceTests
    {
        [Fact]
        public void Every_text_of_the_shell_resources_is_found()
        {
            // The text keys are the upper-case ones; reading an image entry would need System.Drawing.
            var textKeys = typeof(Resources).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Select(p => p.Name).Where(name => name.All(c => char.IsUpper(c) || c == '_')).ToList();

            // Adding or removing a text resource changes this count. A key containing a digit or a
            // lower-case letter is not counted.
            Assert.Equal(37, textKeys.Count);
            Assert.All(textKeys, key => Assert.False(string.IsNullOrWhiteSpace(Resources.ResourceManager.GetString(key)), key));
            Assert.Equal("Cut", Resources.CUT);
        }
    }
}
