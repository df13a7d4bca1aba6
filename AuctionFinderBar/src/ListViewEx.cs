/*
 * Keeps one set of item rows in two views at once: a DataGridView bound through bindingSource to a
 * DataSet table, and an owner-drawn ListView that mirrors the grid's rows as large tiles. Rows
 * reach the ListView only through the grid's RowsAdded and RowsRemoved events, which copy each
 * cell's text into sub-items, so sub-item positions equal grid column positions and the IDX_
 * constants must stay in step with the designer's column order. Grid sorting and selection are
 * replayed onto the ListView, and product images are fetched asynchronously into a URL-keyed cache
 * of PictureBoxes that triggers a tile redraw when a load finishes. Double-clicks on either view
 * open an item page through the owning toolbar and log the item.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace AuctionFinderBar {
	public partial class ListViewEx : UserControl {
		/// <summary>
		/// Builds the control around the owning toolbar, from which it borrows the mall logo image
		/// list. mallId lists the mall ids in logo order; mIdx maps each id to its position in that
		/// array, and a repeated id keeps its first position, so { 5, 7, 5 } yields 5→0 and 7→1.
		/// </summary>
		public ListViewEx(int[] mallId, Toolbar ShoppingFinder) {
			InitializeComponent();

			// The ListView is brought to the front so that hiding it in ViewType is what reveals
			// the grid underneath.
			this.Dock = DockStyle.Fill;
			sfDataGridView.SendToBack();
			sfListView.BringToFront();
			
			this.mSF = ShoppingFinder;
			this.mImageListMall = this.mSF.imageListMall;
			this.mItemPicture = new Dictionary<string, PictureBox>();
			// mItemPicture must exist before Clear runs, because Clear skips its work when the
			// cache is null.
			this.mIdx = new Dictionary<int, int>();
			this.Clear();
			for (int i = 0; i < mallId.Length; i++) {
				if (!this.mIdx.ContainsKey(mallId[i])) {
					this.mIdx.Add(mallId[i], i);
				}
			}

			// Tiles take their size from this image list, so LARGEICON_X by LARGEICON_Y (94×110)
			// is the cell that the rectangles from InitRect are laid out in.
			this.sfListView.LargeImageList = new ImageList();
			this.sfListView.LargeImageList.ImageSize = new Size(LARGEICON_X, LARGEICON_Y);
			this.ViewType(0);

			// 商品リストイベント
			this.sfListView.DrawItem += new DrawListViewItemEventHandler(this.sfListView_DrawItem);
			this.sfListView.MouseDoubleClick += new MouseEventHandler(this.sfListView_MouseDoubleClick);
			this.sfListView.SelectedIndexChanged += new EventHandler(sfListView_SelectedIndexChanged);
			this.sfListView.MouseHover += new EventHandler(sfListView_MouseHover);

			// リストビュー＆詳細ビューイベント
			this.sfDataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(this.sfDataGridView_CellFormatting);
			this.sfDataGridView.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.sfDataGridView_CellMouseDoubleClick);
			this.sfDataGridView.RowsAdded += new DataGridViewRowsAddedEventHandler(this.sfDataGridView_RowsAdded);
			this.sfDataGridView.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.sfDataGridView_RowsRemoved);
			this.sfDataGridView.Sorted += new EventHandler(this.sfDataGridView_Sorted);
			this.sfDataGridView.DataError += new DataGridViewDataErrorEventHandler(this.sfDataGridView_DataError);
			this.sfDataGridView.SelectionChanged += new EventHandler(this.sfDataGridView_SelectionChanged);
			this.sfDataGridView.MouseHover += new EventHandler(sfDataGridView_MouseHover);

			this.sfDataGridView.AlternatingRowsDefaultCellStyle.BackColor = Color.AliceBlue;

			// InitRect reads the mall logo size, so it has to run after mImageListMall is
			// assigned.
			this.InitRect();
		}

		/// <summary>
		/// Focusing on hover lets the mouse wheel scroll whichever view is under the pointer
		/// without a click.
		/// </summary>
		private void sfDataGridView_MouseHover(object sender, EventArgs e) {
			sfDataGridView.Focus();
		}

		private void sfListView_MouseHover(object sender, EventArgs e) {
			sfListView.Focus();
		}

		/// <summary>
		/// Lays out the parts of one tile relative to its top-left corner; the array index is the
		/// part id that the double-click hit test returns. Rows start at y 0 (image), 78 (logo and
		/// name), 96 (marks and price) and 114 (end time and bid count).
		/// </summary>
		private void InitRect() {
			int[] width = { 17, 2, 20, 38, 56, 92 };
			int[] height = { 0, 78, 96, 114 };

			this.mRects = new Rectangle[9];

			this.mRects[3] = new Rectangle(width[0], height[0], IMAGE_X, IMAGE_Y);	// 商品画像

			this.mRects[1] = new Rectangle(width[1], height[1], mImageListMall.ImageSize.Width, mImageListMall.ImageSize.Height);	// モールロゴ
			this.mRects[0] = new Rectangle(width[2], height[1], 90, 16);	// 商品名

			// The seller mark starts at x 92, which is the only part the hit test maps to the
			// review page.
			this.mRects[4] = new Rectangle(width[5], height[2], 16, 16);	// 出品者評価マーク
			this.mRects[6] = new Rectangle(width[1], height[2], 16, 16);	// 即決価格有りマーク
			this.mRects[7] = new Rectangle(width[2], height[2], 16, 16);	// ストアURLマーク
			// Price shares its origin with the store mark in slot 7 and covers the buy-now mark's
			// row; the hit test takes the lowest index that contains the point, so a click there
			// reports 2, not 7.
			this.mRects[2] = new Rectangle(width[2], height[2], 78, 16);	// 現在価格

			// The end time gets 56 − 2 = 54 pixels; the bid count starts at 56 and gets 94 − 56 −
			// 2 = 36 pixels.
			this.mRects[5] = new Rectangle(width[1], height[3], width[4] - 2, 16);	// 終了日時
			this.mRects[8] = new Rectangle(width[4], height[3], LARGEICON_X - width[4] - 2, 16);	// 入札件数
		}

		/// <summary>
		/// Moves a tile-relative rectangle to control coordinates by adding the item's origin.
		/// </summary>
		private RectangleF ConvRect(int org_x, int org_y, Rectangle rect) {
			return new RectangleF(org_x + rect.X, org_y + rect.Y, rect.Width, rect.Height);
		}

		/// <summary>
		/// Only the ListView is suspended; the grid keeps updating, and every row it adds still
		/// produces a list item through RowsAdded.
		/// </summary>
		public void BeginUpdate() {
			this.sfListView.BeginUpdate();
		}

		public void EndUpdate() {
			this.sfListView.EndUpdate();
		}

		/// <summary>
		/// The grid's row count is the number of items, since the ListView is filled from the grid.
		/// </summary>
		public int Count {
			get {
				return sfDataGridView.Rows.Count;
			}
		}

		// 商品ホルダーにDataSetを適用する
		public void DataSource(DataSet dataset) {
			// Rebinding makes the grid reload its rows, which reach the ListView through RowsAdded
			// and RowsRemoved.
			this.bindingSource.DataSource = dataset;
		}

		public void DataMember(string datamember) {
			this.bindingSource.DataMember = datamember;
		}

		/// <summary>
		/// A filter change removes and adds grid rows, and the event handlers keep the ListView in
		/// step.
		/// </summary>
		public void DataFilter(string filter) {
			this.bindingSource.Filter = filter;
		}

		// 表示上のみの項目をクリアする
		public void Clear() {
			if (this.mItemPicture != null) {
				foreach (string url in mItemPicture.Keys) {
					this.mItemPicture[url].Image = null;
				}
				this.mItemPicture.Clear();
			}
		}

		// 表示タイプを変更
		public void ViewType(int aType) {
			// Type 0 shows the tile view and type 1 hides it so the grid behind shows; any other
			// value changes nothing.
			switch (aType) {
				case 0:
					this.sfListView.Show();
					this.sfListView.Focus();
					break;
				case 1:
					this.sfListView.Hide();
					this.sfDataGridView.Focus();
					break;
			}
		}

		// フォーカスのみ
		public void OnFocus() {
			// Focus goes to whichever view is on top.
			if (this.sfListView.Visible) {
				this.sfListView.Focus();
			} else {
				this.sfDataGridView.Focus();
			}
		}

		// 商品ホルダーの選択
		public int SelectItem(string itemUrl) {
			return SelectItem(0);
		}

		private int SelectItem(int rowIndex) {
			return -1;
		}

		// 商品ホルダーのイベント
		private void sfListView_DrawItem(object sender, DrawListViewItemEventArgs e) {
			try {
				e.DrawBackground();

				Color coreColor;
				Color backColor;
				// A focused item gets the system highlight colours and every other item the list's
				// own colours; coreColor is later used for the tile's text.
				if ((e.State & ListViewItemStates.Focused) != 0) {
					coreColor = SystemColors.HighlightText;
					backColor = SystemColors.Highlight;

					e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(backColor.R, backColor.G, backColor.B)), e.Bounds);
				} else {
					coreColor = this.sfListView.ForeColor;
					backColor = this.sfListView.BackColor;

					e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(backColor.R, backColor.G, backColor.B)), e.Bounds);
				}

				e.DrawFocusRectangle();

				// Only the large-icon view paints tile contents; other views get just the
				// background and focus rectangle.
				if (this.sfListView.View == View.LargeIcon) {
					RectangleF rect;

					SolidBrush textBrush = new SolidBrush(Color.FromArgb(coreColor.R, coreColor.G, coreColor.B));
					Font font = this.sfListView.Font;
					StringFormat format = new StringFormat();
					int i = e.ItemIndex;

					int mallId = 0;
					string productName = "";
					string price = " - 円";
					string bidCount = " - 件";
					// Each field is read only when the item has enough sub-items, so short items
					// fall back to the defaults set above.
					if (this.sfListView.Items[i].SubItems.Count > IDX_MALLID) {
						mallId = int.Parse(this.sfListView.Items[i].SubItems[IDX_MALLID].Text);
						// An id beyond the logo count is treated as 0; mIdx still has to contain
						// that id, otherwise the lookup throws and the outer catch leaves the rest
						// of the tile blank.
						if (mallId >= this.mImageListMall.Images.Count) {
							mallId = 0;
						}
					}
					if (this.sfListView.Items[i].SubItems.Count > IDX_PRODUCTNAME) {
						productName = this.sfListView.Items[i].SubItems[IDX_PRODUCTNAME].Text;
					}
					if (this.sfListView.Items[i].SubItems.Count > IDX_PRICE) {
						int p = int.Parse(this.sfListView.Items[i].SubItems[IDX_PRICE].Text);
						// A price of 0 or below keeps the " - 円" placeholder, and a positive one
						// is grouped, so 12345 shows as "12,345 円".
						if (p > 0) {
							price = string.Format("{0:#,##0} 円", p);
						}
					}

					// Returns the cached picture or a placeholder and also starts the download the
					// first time a URL is seen.
					Image img = GetImageByRowIndex(i);
					Color back = this.sfListView.BackColor;

					// The image slot is cleared to the list's own background even on a highlighted
					// tile, then the picture is fitted inside it keeping its aspect ratio and
					// framed in gray.
					rect = ConvRect(e.Bounds.Location.X, e.Bounds.Y, mRects[3]);
					e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(back.R, back.G, back.B)), rect);
					RectangleF size = ResizedRect((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height, img.Width, img.Height);
					e.Graphics.DrawImage(img, size);
					e.Graphics.DrawRectangle(new Pen(Color.Gray), rect.X, rect.Y, rect.Width, rect.Height);

					// 商品名
					format.Alignment = StringAlignment.Near;
					rect = ConvRect(e.Bounds.Location.X, e.Bounds.Y, mRects[0]);
					e.Graphics.DrawString(productName, font, textBrush, rect, format);

					// モールロゴ
					rect = ConvRect(e.Bounds.Location.X, e.Bounds.Y, mRects[1]);
					e.Graphics.DrawImage(this.mImageListMall.Images[this.mIdx[mallId]], rect);

					// 現在価格
					rect = ConvRect(e.Bounds.Location.X, e.Bounds.Y, mRects[2]);
					format.Alignment = StringAlignment.Near;
					e.Graphics.DrawString(price, font, textBrush, rect, format);

					string ratingUrl = "";
					if (this.sfListView.Items[i].SubItems.Count > IDX_RATINGURL) {
						ratingUrl = this.sfListView.Items[i].SubItems[IDX_RATINGURL].Text;
					}
					// The seller mark is drawn only when the item has a rating URL; otherwise an
					// empty image fills the slot.
					img = string.IsNullOrEmpty(ratingUrl) ? AuctionFinderBar.Properties.Resources.image_empty : AuctionFinderBar.Properties.Resources.seller16x16;
					rect = ConvRect(e.Bounds.Location.X, e.Bounds.Y, mRects[4]);
					e.Graphics.DrawImage(img, rect);

					// 終了日時
					try {
						rect = ConvRect(e.Bounds.Location.X, e.Bounds.Y, mRects[5]);
						format.Alignment = StringAlignment.Near;

						// The Remain sub-item holds an end date-time; the time left is bucketed by
						// GetRemain and shown in red when IsLessTime says it is short. The inner
						// catch keeps a bad date from skipping the marks and bid count below.
						string ymd = this.sfListView.Items[i].SubItems[IDX_REMAIN].Text;
						TimeSpan ts = DateTime.Parse(ymd) - DateTime.Now;
						ymd = GetRemain(ts);
						if (IsLessTime(ymd)) {
							e.Graphics.DrawString(ymd, font, Brushes.Red, rect, format);
						} else {
							e.Graphics.DrawString(ymd, font, textBrush, rect, format);
						}
					} catch {
					}

					// 即決価格有りマーク
					if (this.sfListView.Items[i].SubItems[IDX_BIDDERBUY].Text != "0" || this.sfListView.Items[i].SubItems[IDX_ISAVAILABLE].Text == "False") {
						img = AuctionFinderBar.Properties.Resources.buyNow16x16;
						rect = ConvRect(e.Bounds.Location.X, e.Bounds.Y, mRects[6]);
						e.Graphics.DrawImage(img, rect);
					}

					// 入札件数
					string str = this.sfListView.Items[i].SubItems[IDX_BIDS].Text;
					// Empty or "0" bids keep the " - 件" placeholder; otherwise 12 shows as "12 件".
					if (!string.IsNullOrEmpty(str) && !str.Equals("0")) {
						bidCount = str + " 件";
					}
					rect = ConvRect(e.Bounds.Location.X, e.Bounds.Y, mRects[8]);
					format.Alignment = StringAlignment.Near;
					e.Graphics.DrawString(bidCount, font, textBrush, rect, format);
				}

				e.Graphics.Dispose();
			} catch {
			}
		}

		/// <summary>
		/// Maps a left double-click to the tile part under the pointer and acts only on the product
		/// image (3) and the seller mark (4).
		/// </summary>
		private void sfListView_MouseDoubleClick(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				ListViewItem lstItem = this.sfListView.GetItemAt(e.X, e.Y);
				if (lstItem != null) {
					int idx = lstItem.Index;
					int col = -1;

					Rectangle org = this.sfListView.GetItemRect(idx);
					// Checks parts in index order with inclusive edges and keeps the first match,
					// so overlapping slots resolve to the lowest index.
					for (int i = 0; i < mRects.Length; i++) {
						int x1 = org.X + mRects[i].X;
						int y1 = org.Y + mRects[i].Y;
						int x2 = x1 + mRects[i].Width;
						int y2 = y1 + mRects[i].Height;
						if (x1 <= e.X && e.X <= x2 && y1 <= e.Y && e.Y <= y2) {
							col = i;
							break;
						}
					}

					switch (col) {
						case 3:	// 商品画像
							if (this.sfListView.Items[idx].SubItems.Count > IDX_AFFILIATEURL) {
								string affUrl = this.sfListView.Items[idx].SubItems[IDX_AFFILIATEURL].Text;
								// Only links starting with "http" are opened; anything else ends
								// the case without logging.
								if (!affUrl.StartsWith("http")) {
									break;
								}

								this.mSF.NavigateUrl(
									affUrl);

								string mallId = this.sfListView.Items[idx].SubItems[IDX_MALLID].Text;
								string mallName = this.sfListView.Items[idx].SubItems[IDX_MALLNAME].Text;
								string productName = this.sfListView.Items[idx].SubItems[IDX_PRODUCTNAME].Text;
								string price = this.sfListView.Items[idx].SubItems[IDX_PRICE].Text;
								string itemUrl = this.sfListView.Items[idx].SubItems[IDX_ITEMURL].Text;
								string imageUrl = this.sfListView.Items[idx].SubItems[IDX_IMAGEURL].Text;
								// For the log, the end is the Remain text as is unless a BidDate
								// in "M月d日" form is present; that one is parsed and rewritten as
								// "yyyy/MM/dd HH:mm", with 00:00 as the time since the format
								// carries none.
								string end;
								if (string.IsNullOrEmpty(
									this.sfListView.Items[idx].SubItems[IDX_BID_DATE].Text)) {
									end = this.sfListView.Items[idx].SubItems[IDX_REMAIN].Text;
								} else {
									DateTime dt = DateTime.ParseExact(this.sfListView.Items[idx].SubItems[IDX_BID_DATE].Text, "M月d日",
										System.Globalization.DateTimeFormatInfo.CurrentInfo);
									end = dt.ToString("yyyy/MM/dd HH:mm");
								}
								string bids = this.sfListView.Items[idx].SubItems[IDX_BIDS].Text;
								string bidderBuy = this.sfListView.Items[idx].SubItems[IDX_BIDDERBUY].Text;
								string reserved = this.sfListView.Items[idx].SubItems[IDX_RESERVED].Text;
								string id = this.sfListView.Items[idx].SubItems[IDX_ID].Text;
								string storeName = this.sfListView.Items[idx].SubItems[IDX_STORENAME].Text;
								string itemlistUrl = this.sfListView.Items[idx].SubItems[IDX_ITEMURL].Text;
								string ratingUrl = this.sfListView.Items[idx].SubItems[IDX_RATINGURL].Text;
								// The log entry takes the search keyword from the toolbar's page
								// parameters, and the category name is the combo box entry at the
								// index stored in G_CATEGORY.
								this.mSF.mSFLog.RegisterProduct(this.mSF.mPageInfo.ParamGet("G_KEYWORD"),
									(string)this.mSF.comboBox.Items[int.Parse(this.mSF.mPageInfo.ParamGet("G_CATEGORY"))],
									mallId, mallName, productName, price, itemUrl, imageUrl, end,
									bids, bidderBuy, reserved, id, storeName, itemlistUrl, ratingUrl);
							}
							break;
						case 4:	// レビューページ
							string ratUrl = this.sfListView.Items[idx].SubItems[IDX_RATINGURL].Text;
							if (ratUrl.StartsWith("http")) {
								this.mSF.NavigateUrl(
									ratUrl);
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Passes each selected tile whose index still has a grid row to SelectItem.
		/// </summary>
		private void sfListView_SelectedIndexChanged(object sender, EventArgs e) {
			int i, rowIndex;
			int cnt1 = this.sfListView.SelectedItems.Count;
			int cnt2 = this.sfDataGridView.Rows.Count;
			for (i = 0; i < cnt1; i++) {
				rowIndex = this.sfListView.SelectedItems[i].Index;
				if (rowIndex < cnt2) {
					this.SelectItem(rowIndex);
				}
			}
		}

		// シンボルホルダーのイベント
		private void pic_LoadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e) {
			PictureBox pic = (PictureBox)sender;
			int idx = (int)pic.Tag;
			try {
				if (idx < this.sfListView.Items.Count && this.sfListView.Items[idx] != null) {
					this.sfListView.RedrawItems(idx, idx, false);
				}
			} catch {
			}
		}

		/// <summary>
		/// Replaces raw cell values with display text or images per column; a row index below 0 is
		/// the header and is left alone, and any exception leaves the cell's default formatting.
		/// </summary>
		private void sfDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
			try {
				DataGridView dgv = (DataGridView)sender;
				int mallId = 0;
				if (e.RowIndex < 0) {
					return;
				}
				string colName = dgv.Columns[e.ColumnIndex].Name;
				switch (colName) {
					case "sfColMallID":
						if (!(dgv[colName, e.RowIndex].Value is int)) {
							break;
						}
						if (this.mImageListMall.Images.Count == 0) {
							break;
						}
						mallId = (int)dgv[colName, e.RowIndex].Value;
						// Ids below 100 pick their logo directly; larger ids are reduced by 100,
						// so 103 uses the logo registered for mall 3. The logo position always
						// comes from mIdx.
						if (mallId < 100 && mallId < this.mImageListMall.Images.Count) {
							e.Value = this.mImageListMall.Images[this.mIdx[mallId]];
							e.FormattingApplied = true;
							break;
						}
						if ((mallId - 100) < this.mImageListMall.Images.Count) {
							e.Value = this.mImageListMall.Images[this.mIdx[(mallId - 100)]];
							e.FormattingApplied = true;
							break;
						}
						break;
					case "sfColStoreName":
						if (!string.IsNullOrEmpty((string)dgv["sfColRatingUrl", e.RowIndex].Value)) {
							break;
						}
						string ratingUrl = dgv["sfColRatingUrl", e.RowIndex].Value.ToString();
						if (!(dgv["sfColRatingUrl", e.RowIndex].Value is string)) {
							break;
						}
						if (ratingUrl.StartsWith("http")) {
							dgv[colName, e.RowIndex].Style.ForeColor = Color.Blue;
						} else {
							dgv[colName, e.RowIndex].Style.ForeColor = Control.DefaultForeColor;
						}
						e.FormattingApplied = true;
						break;
					case "sfColBids":
						// A non-integer or zero bid count becomes "- 件"; otherwise 7 becomes "7
						// 件".
						if (!(dgv[colName, e.RowIndex].Value is int) || (int)dgv[colName, e.RowIndex].Value == 0) {
							e.Value = "- 件";
						} else {
							e.Value = dgv[colName, e.RowIndex].Value + " 件";
						}
						e.FormattingApplied = true;
						break;
					case "sfColPrice":
					case "sfColBidderBuy":
					case "sfColReserved":
						// Positive amounts are left to the column format "#,##0 円"; only zero or
						// negative integers are turned into "- 円".
						if (!(dgv[colName, e.RowIndex].Value is int)) {
							break;
						}
						if ((int)dgv[colName, e.RowIndex].Value > 0) {
							break;
						}
						e.Value = "- 円";
						e.FormattingApplied = true;
						break;
					case "sfColRemain":
						if (dgv[colName, e.RowIndex].Value is DBNull) {
							break;
						}
						if (!(dgv[colName, e.RowIndex].Value is string)) {
							break;
						}
						// Remain holds an absolute end time; the cell shows the time left from now
						// and turns red when under an hour.
						string ymd = (string)dgv[colName, e.RowIndex].Value;
						TimeSpan ts = DateTime.Parse(ymd) - DateTime.Now;
						e.Value = GetRemain(ts);
						if (IsLessTime((string)e.Value)) {
							dgv[colName, e.RowIndex].Style.ForeColor = Color.Red;
						} else {
							dgv[colName, e.RowIndex].Style.ForeColor = Control.DefaultForeColor;
						}
						e.FormattingApplied = true;
						break;
					case "sfColBidDate":
						if (dgv[colName, e.RowIndex].Value is DBNull) {
							break;
						}
						if (!(dgv[colName, e.RowIndex].Value is string)) {
							break;
						}
						// Spaces out the month and day markers, so "3月5日" is shown as "3 月 5 日".
						e.Value = dgv[colName, e.RowIndex].Value.ToString().Replace("月", " 月 ");
						e.Value = ((string)e.Value).Replace("日", " 日");
						e.FormattingApplied = true;
						break;
				}
			} catch {
			}
		}

		/// <summary>
		/// Acts on a double-clicked cell: the seller column opens the seller's rating page, and any
		/// other column opens the affiliate page and logs the item.
		/// </summary>
		private void sfDataGridView_ItemOpen(DataGridView dgv, int rowIndex, int columnIndex) {
			if (rowIndex < 0) {
				return;
			}

			switch (dgv.Columns[columnIndex].Name) {
				// The rating URL is read through ToString, so a null cell value throws here.
				case "sfColStoreName":
					string ratUrl = dgv["sfColRatingUrl", rowIndex].Value.ToString();
					if (ratUrl.StartsWith("http")) {
						this.mSF.NavigateUrl(
							ratUrl);
					}
					break;
				default:
					string affUrl = dgv["sfColAffiliateUrl", rowIndex].Value.ToString();
					if (affUrl.StartsWith("http")) {
						this.mSF.NavigateUrl(
							affUrl);

						string mallId = dgv["sfColMallID", rowIndex].Value.ToString();
						string mallName = (string)dgv["sfColMallName", rowIndex].Value;
						// The product name is cleaned by IgnoreCharacters before it is logged.
						string productName = this.IgnoreCharacters(dgv["sfColProductName", rowIndex].Value.ToString());
						string price = dgv["sfColPrice", rowIndex].Value.ToString();
						string itemUrl = (string)dgv["sfColAffiliateUrl", rowIndex].Value;
						string imageUrl = (string)dgv["sfColImageUrl", rowIndex].Value;
						string end;
						// The end text follows the same rule as the tile view: Remain as is,
						// unless BidDate holds a "M月d日" value to be reformatted.
						if (string.IsNullOrEmpty(
							dgv["sfColBidDate", rowIndex].Value as string)) {
							end = dgv["sfColRemain", rowIndex].Value.ToString();
						} else {
							DateTime dt = DateTime.ParseExact(dgv["sfColBidDate", rowIndex].Value.ToString(), "M月d日",
								System.Globalization.DateTimeFormatInfo.CurrentInfo);
							end = dt.ToString("yyyy/MM/dd HH:mm");
						}
						string bids = dgv["sfColBids", rowIndex].Value.ToString();
						string bidderBuy = dgv["sfColBidderBuy", rowIndex].Value.ToString();
						string reserved = dgv["sfColReserved", rowIndex].Value.ToString();
						string id = (string)dgv["sfColID", rowIndex].Value;
						string storeName = (string)dgv["sfColStoreName", rowIndex].Value;
						string itemlistUrl = (string)dgv["sfColItemUrl", rowIndex].Value;
						string ratingUrl = (string)dgv["sfColRatingUrl", rowIndex].Value;
						this.mSF.mSFLog.RegisterProduct(this.mSF.mPageInfo.ParamGet("G_KEYWORD"),
							(string)this.mSF.comboBox.Items[int.Parse(this.mSF.mPageInfo.ParamGet("G_CATEGORY"))],
							mallId, mallName, productName, price, itemUrl, imageUrl, end,
							bids, bidderBuy, reserved, id, storeName, itemlistUrl, ratingUrl);
					}

					// A link cell's visited colour is reset to the normal link colour so it looks
					// unvisited on the next click.
					if (dgv[columnIndex, rowIndex] is DataGridViewLinkCell) {
						// 再クリックでリンクが再表示されるように設定する（訪問した通知が消える）
						DataGridViewLinkCell c = (DataGridViewLinkCell)dgv[columnIndex, rowIndex];

						c.VisitedLinkColor = c.LinkColor;
						c.LinkVisited = false;
					}
					break;
			}
		}

		private void sfDataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e) {
			this.sfDataGridView_ItemOpen((DataGridView)sender, e.RowIndex, e.ColumnIndex);
		}

		private void sfDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e) {
			this.sfDataGridView_ItemOpen((DataGridView)sender, e.RowIndex, e.ColumnIndex);
		}

		/// <summary>
		/// Handling this event keeps the grid from showing its default error dialog when a value
		/// cannot be displayed.
		/// </summary>
		private void sfDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e) {
			e.Cancel = false;
		}

		/// <summary>
		/// Replays the grid's sort on the ListView so tile order matches row order; the comparer
		/// gets the sorted column's index, a flag of 1 for Int32 or Single columns and 0 otherwise,
		/// and the direction.
		/// </summary>
		private void sfDataGridView_Sorted(object sender, EventArgs e) {
			try {
				int i = 0;
				int clm = 0;
				SortOrder order = SortOrder.Ascending;
				if (this.sfDataGridView.RowCount > 0 && this.sfDataGridView.SortOrder != SortOrder.None) {
					clm = this.sfDataGridView.SortedColumn.Index;
					if (this.sfDataGridView.SortOrder == SortOrder.Descending) {
						order = SortOrder.Descending;
					}
					
					// Column indexes can be shared because ListView sub-item positions equal grid
					// column positions.
					string type = this.sfDataGridView.Columns[clm].ValueType.FullName;
					if (type == "System.Int32") {
						i = 1;
					} else if (type == "System.Single") {
						i = 1;
					}
					this.sfListView.ListViewItemSorter = new ListViewItemComparer(clm, i, order);
				}
				// Sorting moves the selected row, so the selection is copied to the ListView
				// again.
				this.sfDataGridView_SelectionChanged(this.sfDataGridView, null);
			} catch {
			}
		}

		/// <summary>
		/// Mirrors each new grid row into a ListViewItem whose sub-items are the cells' ToString
		/// texts in column order, with the row index as the image index.
		/// </summary>
		private void sfDataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e) {
			try {
				int start = e.RowIndex;
				int cnt = e.RowCount;
				for (int i = 0; i < cnt; i++) {
					DataGridViewRow item = this.sfDataGridView.Rows[start + i];
					string[] data = new string[item.Cells.Count];
					for (int j = 0; j < item.Cells.Count; j++) {
						data[j] = item.Cells[j].Value.ToString();
					}
					this.sfListView.Items.Add(new ListViewItem(data, start + i));
					// Called here only to start the image download early; the returned image is
					// not used.
					this.GetImageByRowIndex(start + i);
				}
			} catch {
			}
		}

		/// <summary>
		/// Removes the same number of list items at the start index, because each removal shifts
		/// the next one into that position.
		/// </summary>
		private void sfDataGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e) {
			int start = e.RowIndex;
			int cnt = e.RowCount;
			for (int i = 0; i < cnt; i++) {
				if (this.sfListView.Items.Count > start) {
					this.sfListView.Items.RemoveAt(start);
				}
			}

			// Once the list is empty the image cache is released as well.
			if (this.sfListView.Items.Count == 0) {
				this.Clear();
			}
		}

		/// <summary>
		/// Copies the grid's selected rows onto the ListView, focusing and scrolling to each so the
		/// tile view tracks the grid.
		/// </summary>
		private void sfDataGridView_SelectionChanged(object sender, EventArgs e) {
			int i, rowIndex;
			int cnt1 = this.sfDataGridView.SelectedRows.Count;
			int cnt2 = this.sfListView.Items.Count;
			for (i = 0; i < cnt1; i++) {
				rowIndex = this.sfDataGridView.SelectedRows[i].Index;
				if (rowIndex < cnt2) {
					if (!this.sfListView.Items[rowIndex].Selected) {
						this.sfListView.Items[rowIndex].Selected = true;
					}
					this.sfListView.Items[rowIndex].Focused = true;
					this.sfListView.EnsureVisible(rowIndex);
				}
			}
		}

		/// <summary>
		/// Scales an image of org_width×org_height to fit inside the given box without distortion
		/// and centres it. For a 75×75 box and a 150×100 image the ratios are 2 and 1.33, the
		/// larger one wins, the result is 75×50, and it is placed 12.5 pixels down. Any size of 0
		/// or less yields an empty rectangle at the box's corner.
		/// </summary>
		private RectangleF ResizedRect(int left, int top, int width, int height, int org_width, int org_height) {
			float ratioWidth;
			float ratioHeight;
			float ratio;
			float resize_height;
			float resize_width;
			float startX;
			float startY;

			if (width <= 0 || height <= 0 || org_width <= 0 || org_height <= 0) {
				return new RectangleF(left, top, 0, 0);
			}

			ratioWidth = (float)org_width / (float)width;
			ratioHeight = (float)org_height / (float)height;
			ratio = ratioWidth < ratioHeight ? ratioHeight : ratioWidth;
			resize_width = org_width / ratio;
			resize_height = org_height / ratio;

			startX = (width - resize_width) / 2;
			startY = (height - resize_height) / 2;

			RectangleF rect = new RectangleF(startX + left, startY + top, resize_width, resize_height);
			return rect;
		}
		/// <summary>
		/// Returns the noimage resource when the item has no image URL or too few sub-items. The
		/// first request for a URL creates a PictureBox that loads it asynchronously, caches it
		/// under the URL and returns the placeholder; later requests return that PictureBox's
		/// current Image.
		/// </summary>
		private Image GetImageByRowIndex(int idx) {
			if (this.sfListView.Items[idx].SubItems.Count > IDX_IMAGEURL) {
				string url = this.sfListView.Items[idx].SubItems[IDX_IMAGEURL].Text;
				Image img;
				if (string.IsNullOrEmpty(url)) {
					img = AuctionFinderBar.Properties.Resources.noimage;
				} else if (this.mItemPicture.ContainsKey(url) == false) {
					try {
						PictureBox pic = new PictureBox();
						pic.InitialImage = AuctionFinderBar.Properties.Resources.noimage;
						pic.ErrorImage = AuctionFinderBar.Properties.Resources.noimage;
						pic.SizeMode = PictureBoxSizeMode.Zoom;
						pic.ImageLocation = url;
						pic.LoadAsync();
						pic.LoadCompleted += new System.ComponentModel.AsyncCompletedEventHandler(this.pic_LoadCompleted);
						// Rows that share a URL share one PictureBox, so only the row that first
						// requested it is redrawn when the load completes.
						pic.Tag = idx;
						this.mItemPicture.Add(url, pic);
						img = AuctionFinderBar.Properties.Resources.noimage;
					} catch {
						img = AuctionFinderBar.Properties.Resources.noimage;
					}
				} else {
					PictureBox pic = this.mItemPicture[url];
					img = pic.Image;
				}
				return img;
			} else {
				return AuctionFinderBar.Properties.Resources.noimage;
			}
		}

		private string GetJancodeInListView(int idx) {
			string jancode = "";
			if (this.sfListView.Items[idx].SubItems.Count > IDX_ISBN) {
				jancode = IsJancode(this.sfListView.Items[idx].SubItems[IDX_ISBN].Text);
				if (string.IsNullOrEmpty(jancode)) {
					jancode = IsJancode(this.sfListView.Items[idx].SubItems[IDX_JAN].Text);
				}
			}
			return jancode;
		}

		private string GetItemnameInListView(int idx) {
			string itemName = "";
			if (this.sfListView.Items[idx].SubItems.Count > IDX_PRODUCTNAME) {
				itemName = this.sfListView.Items[idx].SubItems[IDX_PRODUCTNAME].Text;
			}
			return itemName;
		}

		private string GetJancodeInDataGridView(int idx) {
			string jancode = "";
			jancode = IsJancode(this.sfDataGridView.Rows[idx].Cells["sfColIsbn"].Value.ToString());
			if (string.IsNullOrEmpty(jancode)) {
				jancode = IsJancode(this.sfDataGridView.Rows[idx].Cells["sfColJanCode"].Value.ToString());
			}
			return jancode;
		}

		/// <summary>
		/// Turns time left into a coarse label. Under 30 minutes it rounds up to the next bucket:
		/// 20 minutes gives "30 分", 12 gives "15 分", 4.5 gives "5 分", and zero or negative gives
		/// "終了". Under a day it takes the two hour digits of the span text and adds one, so 00:45
		/// gives "1 時間" and 02:10 gives "3 時間". From a day on, it keeps the text before the '.', so
		/// 3.05:00:00 gives "3 日".
		/// </summary>
		private string GetRemain(TimeSpan span) {
			if (new TimeSpan(0, 30, 0).CompareTo(span) > 0) {
				if (span.CompareTo(new TimeSpan(0, 15, 0)) > 0) {
					return "30 分";
				} else if (span.CompareTo(new TimeSpan(0, 10, 0)) > 0) {
					return "15 分";
				} else if (span.CompareTo(new TimeSpan(0, 9, 0)) > 0) {
					return "10 分";
				} else if (span.CompareTo(new TimeSpan(0, 8, 0)) > 0) {
					return "9 分";
				} else if (span.CompareTo(new TimeSpan(0, 7, 0)) > 0) {
					return "8 分";
				} else if (span.CompareTo(new TimeSpan(0, 6, 0)) > 0) {
					return "7 分";
				} else if (span.CompareTo(new TimeSpan(0, 5, 0)) > 0) {
					return "6 分";
				} else if (span.CompareTo(new TimeSpan(0, 4, 0)) > 0) {
					return "5 分";
				} else if (span.CompareTo(new TimeSpan(0, 3, 0)) > 0) {
					return "4 分";
				} else if (span.CompareTo(new TimeSpan(0, 2, 0)) > 0) {
					return "3 分";
				} else if (span.CompareTo(new TimeSpan(0, 1, 0)) > 0) {
					return "2 分";
				} else if (span.CompareTo(new TimeSpan(0, 0, 0)) > 0) {
					return "1 分";
				} else {
					return "終了";
				}
			} else if (new TimeSpan(24, 0, 0).CompareTo(span) > 0) {
				// 1日
				return (int.Parse(span.ToString().Remove(2)) + 1) + " 時間";
			} else {
				// 1日以上
				string s = span.ToString();
				return s.Remove(s.IndexOf('.')) + " 日";
			}
		}

		/// <summary>
		/// チェックディジットをチェックする
		/// </summary>
		/// <param name="jan">商品コード</param>
		/// <returns>JANコードならば引数値を返す。でなければ""を返す</returns>
		private string IsJancode(string jan) {
			// 半角数字かどうか
			Regex r = new Regex("^[0-9]{13}$");
			if (!r.IsMatch(jan)) {
				return "";
			}

			int sum = 0;

			// ここでチェックデジットが正しいかどうかチェックする
			for (int i = 0; i < 12; i++) {
				int number = Int32.Parse(jan.Substring(i, 1));
				if (i % 2 == 0) {
					sum += number;
				} else {
					sum += 3 * number;
				}
			}
			int sumTemp = (10000 - sum) % 10;

			// 正しい場合はOK、だめならソコで終わり
			if (sumTemp != Int32.Parse(jan.Substring(12, 1))) {
				return "";
			}

			return jan;
		}

		/// <summary>
		/// True for "1 時間" and for any minute label; "終了" and longer spans return false, so an
		/// ended auction is not shown in red.
		/// </summary>
		private bool IsLessTime(string remain) {
			if (remain == "1 時間") {
				return true;
			}
			if (remain.IndexOf('分') > 0) {
				return true;
			}
			return false;
		}

		private void SearchPinpoint(string jancode, string keyword) {
			if (string.IsNullOrEmpty(jancode)) {
				return;
			}

			this.mSF.SetSearchKeyword(keyword);
			this.mSF.SetJancode(jancode);
			this.mSF.Search();
		}

		public void SortExec(int sort_type) {
		}

		/// <summary>
		/// 表示履歴の項目幅を調整する
		/// </summary>
		public void SetRirekiView() {
			sfDataGridView.Columns["sfColProductName"].Width = 700;
			sfDataGridView.Columns["sfColEnd"].Visible = false;
			sfDataGridView.Columns["sfColRemain"].Visible = false;
			sfDataGridView.Columns["sfColBidderBuy"].Visible = false;
			sfDataGridView.Columns["sfColReserved"].Visible = false;
			sfDataGridView.Columns["sfColStoreName"].Visible = false;
			sfDataGridView.Columns["sfColBidDate"].Visible = true;
			sfDataGridView.Columns["sfColPrice"].HeaderText = "落札価格";
		}

		/// <summary>
		/// ページ情報表示用文字列での特殊文字を置換する
		/// </summary>
		/// <param name="aText">変換対象文字列</param>
		protected string IgnoreCharacters(string aText) {
			string strRet = aText;
			strRet = strRet.Replace("&", "＆");
			strRet = strRet.Replace("　", " ");
			strRet = strRet.Replace("・", " ");
			strRet = strRet.Replace("･", " ");
			strRet = strRet.Replace("｜", " ");
			strRet = strRet.Replace("|", " ");
			strRet = strRet.Replace("／", " ");
			strRet = strRet.Replace("/", " ");
			strRet = strRet.Replace("「", " ");
			strRet = strRet.Replace("」", " ");
			strRet = strRet.Replace("（", " ");
			strRet = strRet.Replace("）", " ");
			strRet = strRet.Replace("【", " ");
			strRet = strRet.Replace("】", " ");
			strRet = strRet.Trim();

			return (strRet);
		}
		}
}
