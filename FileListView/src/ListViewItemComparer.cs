/*
 * Orders ListView rows by one column, given to the constructor and 0 by default. Column 1 is
 * compared as Int64 numbers and every other column as text with string.Compare. Equal values fall
 * back to the text of column 0.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace FileListView {
	
	/// <summary>
	/// ListViewのソート
	/// </summary>
	class ListViewItemComparer : IComparer {
		private int col;

		public ListViewItemComparer() {
			col = 0;
		}

		public ListViewItemComparer(int column) {
			col=column;
		}

		public int Compare(object x, object y) {
			// A numeric compare puts "9" before "10", which a text compare would reverse.
			if(col == 1) {
				//元のファイルサイズを数値として比較するときはこちらを使用します
				try {
					// Text that is not an Int64 makes Convert throw. The catch then reports the
					// two items as equal.
					long fs1 = Convert.ToInt64(((ListViewItem)x).SubItems[col].Text);
					long fs2 = Convert.ToInt64(((ListViewItem)y).SubItems[col].Text);
					if(fs1.CompareTo(fs2) == 0){
						return string.Compare(((ListViewItem) x).SubItems[0].Text,
							  ((ListViewItem) y).SubItems[0].Text);
					} else{
						return fs1.CompareTo(fs2);
					}
				} catch {
					return 0;
				}
			} else {
				try {
					if(string.Compare(((ListViewItem) x).SubItems[col].Text,
						((ListViewItem) y).SubItems[col].Text) == 0) {
						return string.Compare(((ListViewItem) x).SubItems[0].Text,
							  ((ListViewItem) y).SubItems[0].Text);
					} else {
						return string.Compare(((ListViewItem) x).SubItems[col].Text,
							  ((ListViewItem) y).SubItems[col].Text);
					}
				} catch {
					// A missing subitem throws, and the pair is then reported as equal.
					return 0;
				}
			}
		}
	}
}
