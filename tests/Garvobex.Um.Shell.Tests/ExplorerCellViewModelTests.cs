/*
 * Checks how ExplorerCellViewModel wraps an explorer cell: how view models order, how edited text
 * is written back to the cell, and when PropertyChanged fires.
 */
using ValleVex.ManagerShell.Interfaces.Explorer;
using ValleVex.ManagerShell.Views.ExplorerView.ViewModels;

namespace Garvobex.Um.Shell.Tests
{
    public class ExplorerCellViewModelTests
    {
        [Fact]
        public void Sorting_view_models_sorts_by_their_cells()
        {
            var values = new[] { 10.0, 2.0, 9.5 };
            // OrderBy with no comparer uses the view models' own comparison. The expected 2.0,
            // 9.5, 10.0 is numeric order; ordering the texts would have put "10.0" first.
            var sorted = values.Select(v => new ExplorerCellViewModel(new DoubleExplorerCell(v, "0.0"))).OrderBy(x => x).Select(x => x.Text);

            Assert.Equal(new[] { "2.0", "9.5", "10.0" }, sorted);
        }

        [Fact]
        public void Setting_Text_writes_the_cell_and_notifies_only_on_change()
        {
            var cell = new DoubleExplorerCell(1, "0.0");
            var viewModel = new ExplorerCellViewModel(cell);
            var changed = new List<string>();
            viewModel.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

            viewModel.Text = "4.5";
            // This second, identical assignment must not raise another Text notification.
            viewModel.Text = "4.5";

            Assert.Equal(4.5, cell.Value);
            Assert.Equal(new[] { "Text" }, changed);
        }

        [Fact]
        public void PushTextToView_notifies_even_when_the_text_is_unchanged()
        {
            var viewModel = new ExplorerCellViewModel(new TextExplorerCell("same"));
            var changed = new List<string>();
            viewModel.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

            viewModel.PushTextToView("same");

            // Contains is used rather than Equal, so other property names raised alongside Text do
            // not matter.
            Assert.Contains("Text", changed);
        }
    }
}
