/*
 * Checks MergePDFViewModel's list commands against files built by WithFiles, each with a
 * one-letter name and a 1-based OrderNo. Each test hands a selection list to CanExecute or Execute
 * and then reads the list back through Order as number plus first letter, so a moved block shows
 * up as a string such as 1a 2c 3d 4b 5e.
 */
using System.Collections;
using System.Linq;
using Xunit;

namespace E_Product.Tests
{
    public class MergePDFViewModelTests
    {
        private static MergePDFViewModel WithFiles(params string[] names)
        {
            var viewModel = new MergePDFViewModel();
            foreach (string name in names)
            {
                // OrderNo comes from the count taken before each add, so a, b, c get 1, 2, 3,
                // matching their list positions.
                viewModel.SourceFilePaths.Add(new SourceFileModel { OrderNo = (ushort)(viewModel.SourceFilePaths.Count + 1), FilePath = name + ".pdf" });
            }
            return viewModel;
        }

        /// <summary>
        /// Looks items up by position orderNo - 1 and keeps the order given, so {3, 2} yields c
        /// then b.
        /// </summary>
        private static IList Select(MergePDFViewModel viewModel, params int[] orderNos) =>
            orderNos.Select(orderNo => viewModel.SourceFilePaths[orderNo - 1]).ToList();

        private static string Order(MergePDFViewModel viewModel) =>
            string.Join(" ", viewModel.SourceFilePaths.Select(file => file.OrderNo + file.FilePath.Substring(0, 1)));

        /// <summary>
        /// Up is refused when the block starts at 1 and down when it ends at the last file. {2, 4}
        /// has a gap, so both are refused, while {3, 2} is one block despite its order and can move
        /// either way.
        /// </summary>
        [Theory]
        [InlineData(new int[0], false, false)]
        [InlineData(new[] { 1, 2, 3, 4, 5 }, false, false)]
        [InlineData(new[] { 1, 2 }, false, true)]
        [InlineData(new[] { 4, 5 }, true, false)]
        [InlineData(new[] { 2, 4 }, false, false)]
        [InlineData(new[] { 3, 2 }, true, true)]
        public void MoveUpAndDown_NeedOneContiguousBlockWithRoomToMove(int[] selected, bool up, bool down)
        {
            var viewModel = WithFiles("a", "b", "c", "d", "e");
            IList selection = Select(viewModel, selected);

            Assert.Equal(up, viewModel.MoveUpCommand.CanExecute(selection));
            Assert.Equal(down, viewModel.MoveDownCommand.CanExecute(selection));
        }

        [Fact]
        public void MoveUpAndDown_MoveTheBlockByOneAndRenumber()
        {
            var viewModel = WithFiles("a", "b", "c", "d", "e");

            // c and d go above b, and every number is reassigned in the new order.
            viewModel.MoveUpCommand.Execute(Select(viewModel, 3, 4));
            Assert.Equal("1a 2c 3d 4b 5e", Order(viewModel));

            // Positions 1 and 2 now hold a and c, so d, third after the first move, rises to the
            // top.
            viewModel.MoveDownCommand.Execute(Select(viewModel, 1, 2));
            Assert.Equal("1d 2a 3c 4b 5e", Order(viewModel));
        }

        [Fact]
        public void RemoveSourceFiles_RenumbersTheRestFromOne()
        {
            var viewModel = WithFiles("a", "b", "c", "d");

            // a and c are removed, and b and d are renumbered 1 and 2 instead of keeping 2 and 4.
            viewModel.RemoveSourceFilesCommand.Execute(Select(viewModel, 1, 3));

            Assert.Equal("1b 2d", Order(viewModel));
        }

        [Fact]
        public void ClearList_IsRefusedOnAnEmptyList()
        {
            var viewModel = WithFiles("a");
            Assert.True(viewModel.ClearListCommand.CanExecute(null));

            viewModel.ClearListCommand.Execute(null);

            Assert.Empty(viewModel.SourceFilePaths);
            // CanExecute is asked directly after Execute, so the result does not wait on any
            // CanExecuteChanged event.
            Assert.False(viewModel.ClearListCommand.CanExecute(null));
        }
    }
}
