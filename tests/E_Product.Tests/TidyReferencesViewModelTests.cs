using System;
using Xunit;

namespace E_Product.Tests
{
    public class TidyReferencesViewModelTests
    {
        [Fact]
        public void Tidy_PutsEachNumberedEntryOnItsOwnLine()
        {
            var viewModel = new TidyReferencesViewModel { SelectAllTxtOutput = () => { } };
            viewModel.Input = "[1] Zhang S. PDF tools. [2] Li M. Page ranges.";

            Assert.True(viewModel.TidyCommand.CanExecute(null));
            viewModel.TidyCommand.Execute(null);

            Assert.Equal("[1] Zhang S. PDF tools." + Environment.NewLine + "[2] Li M. Page ranges.", viewModel.Output);
        }
    }
}
