/*
 * Shows a tree node's icon and name, and lets the user rename the node in place. BeginEdit hides
 * the text block and shows a fully selected, focused edit box. Enter, or losing both kinds of
 * focus, confirms the edit, and Escape aborts it. A non-empty name that the tree object's
 * ValidateName accepts is written back through SetName; any other name restores the object's
 * current text. Init must run before any member that reads the bound TreeItem.
 */
namespace ValleVex.ManagerShell.Gui.BrowserTree
{
	using ValleVex.Wpf.Extensions;

	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Media.Imaging;

	/// <summary>
	/// Interaction logic for TreeItemControl.xaml
	/// </summary>
	public partial class TreeItemControl : UserControl
	{
		private TreeItem _treeViewItem;
		/// <summary>
		/// Focus loss confirms the edit only when both flags are false, so losing one kind of focus
		/// while still holding the other does not end editing.
		/// </summary>
		private bool _hasLogicalFocus;
		private bool _hasKeyboardFocus;

		public TreeItemControl()
		{
			this.InitializeComponent();
		}

		public void Init(TreeItem item)
		{
			this._treeViewItem = item;
			this.ResetText();
		}

		public void BeginEdit()
		{
			// Repeated calls while already editing do nothing, so they never overwrite text the
			// user has typed.
			if (this._treeViewItem.IsEditing)
			{
				return;
			}

			this._treeViewItem.IsEditing = true;
			this.TextBlock.Visibility = System.Windows.Visibility.Hidden;
			this.EditBox.Visibility = System.Windows.Visibility.Visible;
			this.EditBox.Text = this.TextBlock.Text;
			this.EditBox.SelectAll();
			this.EditBox.FocusLikeChuckNorris();
		}

		public void ConfirmEdit()
		{
			if (this.EditBox.Text != "" && this._treeViewItem.TreeObject.ValidateName(this.EditBox.Text))
			{
				this.TextBlock.Text = this.EditBox.Text;
				this._treeViewItem.TreeObject.SetName(this.EditBox.Text);
			}
			else
			{
				this.ResetText();
			}

			this.AdjustTextControlWidthsToContent();
			this.ExitEditMode();
		}

		private void AdjustTextControlWidthsToContent()
		{
			var textBlockContentSize = this.TextBlock.GetTextContentSize();
			// The shared outer width is the text block's content width plus 20, and each control
			// subtracts its own horizontal margins; for example, content 80 with margins 2 and 2
			// gives a width of 96.
			var newOutterWidth = textBlockContentSize.Width + 20;

			this.TextBlock.Width = newOutterWidth - this.TextBlock.Margin.Left - this.TextBlock.Margin.Right;
			this.EditBox.Width = newOutterWidth - this.EditBox.Margin.Left - this.EditBox.Margin.Right;
		}

		private void AbortEdit()
		{
			this.ResetText();
			this.ExitEditMode();
		}

		private void ResetText()
		{
			this.TextBlock.Text = this._treeViewItem.TreeObject.Text;
			this.EditBox.Text = this._treeViewItem.TreeObject.Text;
			this.AdjustTextControlWidthsToContent();
		}

		private void ExitEditMode()
		{
			this.EditBox.Visibility = System.Windows.Visibility.Hidden;
			this.TextBlock.Visibility = System.Windows.Visibility.Visible;
			this._treeViewItem.IsEditing = false;
		}

		private void OnEditBoxGotFocus(object sender, System.Windows.RoutedEventArgs e)
		{
			this._hasLogicalFocus = true;
		}

		private void OnEditBoxGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			this._hasKeyboardFocus = true;
		}

		private void OnEditBoxLostFocus(object sender, System.Windows.RoutedEventArgs e)
		{
			this._hasLogicalFocus = false;
			this.OnEditBoxLostFocus();
		}

		private void OnEditBoxLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			this._hasKeyboardFocus = false;
			this.OnEditBoxLostFocus();
		}

		private void OnEditBoxLostFocus()
		{
			// This also skips when Escape or Enter has already left edit mode, so a later focus
			// loss does not confirm a second time.
			if (this._hasKeyboardFocus || this._hasLogicalFocus || !this._treeViewItem.IsEditing)
			{
				return;
			}

			this.ConfirmEdit();
		}

		private void OnEditBoxKeyDown(object sender, KeyEventArgs e)
		{
			this.ForceSpecialKeyToEdit(e);

			if (e.Key == Key.Escape)
			{
				this.AbortEdit();

				return;
			}

			if (e.Key == Key.Return && this._treeViewItem.IsEditing)
			{
				this.ConfirmEdit();
			}
		}

		private void ForceSpecialKeyToEdit(KeyEventArgs e)
		{
			// Numpad operator keys are inserted as characters and marked handled: the character
			// replaces any selection, and the caret is then placed just after it.
			var keyMappings = new System.Collections.Generic.Dictionary<Key, string>
			{
				{ Key.Add, "+" },
				{ Key.Subtract, "-" },
				{ Key.Multiply, "*" },
				{ Key.Divide, "/" }
			};

			if (keyMappings.ContainsKey(e.Key))
			{
				var character = keyMappings[e.Key];

				this.EditBox.SelectedText = character;
				this.EditBox.SelectionLength = 0;
				this.EditBox.SelectionStart = this.EditBox.SelectionStart + 1;
				e.Handled = true;
			}
		}

		public void SetImage(BitmapImage bitmapImage)
		{
			this.IconImage.Source = bitmapImage;
		}

		public void SetText(string text)
		{
			this.TextBlock.Text = text;
			this.EditBox.Text = text;
			this.AdjustTextControlWidthsToContent();
		}
	}
}
