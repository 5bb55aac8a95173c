/*
 * Feeds reference lists through TidyReferencesViewModel and compares Output with the expected
 * text, whose lines are joined by Environment.NewLine. Tidy sets Input, runs TidyCommand and reads
 * Output. The other tests check when the command is enabled and what ClearCommand resets.
 */
using System;
using Xunit;

namespace E_Product.Tests
{
    public class TidyReferencesViewModelTests
    {
        private static readonly string NL = Environment.NewLine;

        private static string Tidy(string input)
        {
            // No view exists here, so SelectAllTxtOutput is given an empty action.
            var viewModel = new TidyReferencesViewModel { SelectAllTxtOutput = () => { } };
            viewModel.Input = input;
            viewModel.TidyCommand.Execute(null);
            return viewModel.Output;
        }

        [Fact]
        public void Tidy_PutsEachNumberedEntryOnItsOwnLine()
        {
            Assert.Equal("[1] Zhang S. PDF tools." + NL + "[2] Li M. Page ranges.",
                Tidy("[1] Zhang S. PDF tools. [2] Li M. Page ranges."));
        }

        [Fact]
        public void Tidy_WithoutBracketNumbers_SplitsOnDotNumbers()
        {
            // Without bracket numbers, the split falls before each number of the form 2. instead.
            Assert.Equal("1. Zhang S. PDF tools." + NL + "2. Li M. Page ranges.",
                Tidy("1. Zhang S. PDF tools. 2. Li M. Page ranges."));
        }

        [Fact]
        public void Tidy_RejoinsPageRangesBrokenAcrossLines()
        {
            // A hyphen before the break and an en dash after it both come out as a plain hyphen
            // with the break removed: 12- then 15 gives 12-15, and 20 then –25 gives 20-25.
            Assert.Equal("[1] Zhang S. Tools, 2019: 12-15." + NL + "[2] Li M. Ranges, 2020: 20-25.",
                Tidy("[1] Zhang S. Tools, 2019: 12-" + NL + "15. [2] Li M. Ranges, 2020: 20" + NL + "–25."));
        }

        /// <summary>
        /// Null and two characters keep the command off, and three is the first length that enables
        /// it.
        /// </summary>
        [Theory]
        [InlineData(null, false)]
        [InlineData("ab", false)]
        [InlineData("abc", true)]
        public void TidyCommand_NeedsAtLeastThreeCharacters(string input, bool enabled)
        {
            var viewModel = new TidyReferencesViewModel { Input = input };

            Assert.Equal(enabled, viewModel.TidyCommand.CanExecute(null));
        }

        [Fact]
        public void Clear_EmptiesBothTextsAndFocusesInput()
        {
            bool focused = false;
            var viewModel = new TidyReferencesViewModel { Input = "[1] A.", Output = "[1] A.", FocusTxtInput = () => focused = true };

            viewModel.ClearCommand.Execute(null);

            // Both texts become empty strings, not null, and the FocusTxtInput callback runs.
            Assert.Equal(string.Empty, viewModel.Input);
            Assert.Equal(string.Empty, viewModel.Output);
            Assert.True(focused);
        }
    }
}
