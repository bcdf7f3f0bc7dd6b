/*
 * Text box that takes focus when initialized and, on its first text change, selects all its text
 * so typing replaces it; a key press before that change cancels the selection.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace PeldeZa.Controls
{
	public class AutoSelectTextBox : TextBox
	{
		private bool _autoSelectAll = true;

		protected override void OnInitialized(EventArgs e)
		{
			this.Focus();
			base.OnInitialized(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			this._autoSelectAll = false;
			base.OnKeyDown(e);
		}

		protected override void OnTextChanged(TextChangedEventArgs e)
		{
			if (this._autoSelectAll)
			{
				this.SelectAll();
				this.Focus();
				this._autoSelectAll = false;
			}
			base.OnTextChanged(e);
		}
	}
}
