/*
 * Checks a validating view model whose Set stores every value but runs its follow-up action only
 * for values that pass the rules. The range, URI and path validation rules are also tested on
 * their own.
 */
using ValleVex.Wpf.Validation.BusinessRules;
using ValleVex.Wpf.ViewModels;

namespace ValleVex.Wpf.Tests
{
    public class ValidatingViewModelBaseTests
    {
        private class PortViewModel : ValidatingViewModelBase<PortViewModel>
        {
            private int _port;

            public PortViewModel()
            {
                // The rule is tied to Port through the property expression, so its errors are
                // reported under that name.
                AddValidationRule(new IntegerRangeValidationRule { MinInclusive = 0, Max = ushort.MaxValue }, x => x.Port);
            }

            public int SavedPort { get; private set; } = -1;

            public int Port
            {
                get { return _port; }
                // The last argument runs only when the value passes validation, which is how
                // SavedPort tracks the last valid port.
                set { Set(value, () => Port, x => _port = x, null, x => SavedPort = x); }
            }
        }

        [Fact]
        public void FiveArgumentSet_AssignsEveryValue_ButPassesOnOnlyValidOnes()
        {
            // 70000 exceeds ushort.MaxValue, 65535. The value is stored, but SavedPort stays -1
            // and an error appears both under the property name and in Error.
            var viewModel = new PortViewModel { Port = 70000 };
            Assert.Equal(70000, viewModel.Port);
            Assert.Equal(-1, viewModel.SavedPort);
            Assert.NotNull(viewModel[nameof(PortViewModel.Port)]);
            Assert.NotNull(viewModel.Error);

            viewModel.Port = 8080;
            Assert.Equal(8080, viewModel.SavedPort);
            // A valid value clears the earlier error.
            Assert.Null(viewModel.Error);
        }

        [Theory]
        [InlineData(0, true)]
        [InlineData(65535, true)]
        [InlineData(-1, false)]
        [InlineData(65536, false)]
        [InlineData("12", true)]
        [InlineData("x", false)]
        public void IntegerRange_IncludesBothEnds(object value, bool valid)
        {
            var rule = new IntegerRangeValidationRule { MinInclusive = 0, Max = ushort.MaxValue };
            // A null result means valid. Both 0 and 65535 are accepted, and the string "12" is
            // parsed while "x" is not.
            Assert.Equal(valid, rule.Validate(value) == null);
        }

        [Theory]
        [InlineData("licserver", true)]
        [InlineData("http://host:8080/", true)]
        [InlineData("", false)]
        [InlineData("bad host", false)]
        public void Uri_AcceptsHostsAddressesAndUris(string value, bool valid)
        {
            // A bare host name passes, but an empty string or one containing a space does not.
            Assert.Equal(valid, new UriValidationRule().Validate(value) == null);
        }

        [Fact]
        public void Path_NeedsAFullPath_UnlessDisabled()
        {
            var rule = new PathValidationRule();
            Assert.Null(rule.Validate(Path.GetTempPath()));
            Assert.NotNull(rule.Validate("relative/folder"));
            // Once disabled, the rule accepts anything, even an empty string.
            rule.IsEnabled = false;
            Assert.Null(rule.Validate(""));
        }
    }
}
