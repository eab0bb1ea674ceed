/*
 * Exercises Maybe and Either: mapping, binding, fallbacks, null handling, sequence helpers and
 * folding.
 */
using ValleVex.Utils;

namespace ValleVex.Tests.Utils
{
    public class MaybeEitherTests
    {
        [Fact]
        public void Maybe_maps_binds_and_falls_back()
        {
            // "4" parses to 4, which is even, so ToMaybeWhen yields Just 2; an odd number would
            // give Nothing.
            var half = "4".ToMaybe().Map(int.Parse).Bind(x => (x / 2).ToMaybeWhen(x % 2 == 0));

            Assert.Equal(Maybe<int>.Just(2), half);
            // Map on Nothing stays Nothing, so the fallback 7 is returned.
            Assert.Equal(7, Maybe<int>.Nothing.Map(x => x * 2).ValueOrDefault(7));
        }

        [Fact]
        public void Just_rejects_null_and_ToMaybe_turns_it_into_Nothing()
        {
            Assert.Throws<ArgumentNullException>(() => Maybe<string>.Just(null));
            Assert.False(((string)null).ToMaybe().HasValue());
            // Zero counts as a value, not as a missing one.
            Assert.True(Maybe<int>.Just(0).HasValue());
        }

        [Fact]
        public void Aggregate_and_Choose_skip_or_stop_on_Nothing()
        {
            var values = new[] { 1.ToJust(), Maybe<int>.Nothing, 3.ToJust() };

            Assert.Equal(new[] { 1, 3 }, values.Choose(x => x));
            // One Nothing makes the whole aggregate Nothing, while Choose just skips it.
            Assert.False(values.Aggregate(0, (a, b) => a + b).HasValue());
            // FilterJust keeps 1 and 3, so summing the rewrapped values gives Just 4.
            Assert.Equal(4.ToJust(), values.FilterJust().Select(x => x.ToJust()).Aggregate(0, (a, b) => a + b));
        }

        [Fact]
        public void Either_folds_the_side_it_holds()
        {
            Func<Either<int, string>, string> show = e => e.Fold(l => "L" + l, r => "R" + r);

            Assert.Equal("L1", show(Either<int, string>.Left(1)));
            Assert.Equal("Rno", show(Either<int, string>.Right("no")));
            // ToEither puts a held value on the left and the fallback on the right.
            Assert.Equal("Rmissing", show(Maybe<int>.Nothing.ToEither("missing")));
            Assert.Equal("L5", show(5.ToJust().ToEither("missing")));
        }
    }
}
