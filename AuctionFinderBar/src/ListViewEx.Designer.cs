namespace AuctionFinderBar
{
    partial class ListViewEx
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.DataGridView sfDataGridView;
		private System.Windows.Forms.ListView sfListView;
		public System.Data.DataSet dataSetItems;
		private System.Data.DataTable dataTableAllMall;
		private System.Data.DataColumn dataColumnMallName;
		private System.Data.DataColumn dataColumnStoreID;
		private System.Data.DataColumn dataColumnStoreName;
		private System.Data.DataColumn dataColumnProductID;
		private System.Data.DataColumn dataColumnProductName;
		private System.Data.DataColumn dataColumnPrice;
		private System.Data.DataColumn dataColumnDescription;
		private System.Data.DataColumn dataColumnCategoryID;
		private System.Data.DataColumn dataColumnCategoryName;
		private System.Data.DataColumn dataColumnAffiliateUrl;
		private System.Data.DataColumn dataColumnImageUrl;
		private System.Data.DataColumn dataColumnStoreUrl;
		private System.Data.DataColumn dataColumnAverageRating;
		private System.Data.DataColumn dataColumnCustomerRating;
		private System.Data.DataColumn dataColumnCustomerReviews;
		private System.Data.DataColumn dataColumnProductCode;
		private System.Data.DataColumn dataColumnIsAdult;
		private System.Data.DataColumn dataColumnIsAvailable;
		private System.Data.DataColumn dataColumnJanCode;
		private System.Data.DataColumn dataColumnIsbn;
		private System.Data.DataColumn dataColumnPaymentMethod;
		private System.Data.DataColumn dataColumnShipping;
		private System.Data.DataColumn dataColumnTax;
		private System.Data.DataColumn dataColumnStoreRating;
		private System.Data.DataColumn dataColumnTotalReviews;
		private System.Windows.Forms.ImageList mImageListRanking;

		private System.Data.DataColumn dataColumnItemUrl;
		public System.Windows.Forms.BindingSource bindingSource;
		private System.Data.DataColumn dataColumnEnd;
		private System.Data.DataColumn dataColumnBids;
		private System.Data.DataColumn dataColumnBidderBuy;
		private System.Data.DataColumn dataColumnReserved;
		private System.Data.DataColumn dataColumnID;
		private System.Data.DataColumn dataColumnIsStore;
		private System.Data.DataColumn dataColumnItemlistUrl;
		private System.Data.DataColumn dataColumnRatingUrl;
		private System.Data.DataColumn dataColumnRemain;
		private System.Data.DataColumn dataColumnBidDate;

		private System.Windows.Forms.ImageList mImageListMall;
		private System.Collections.Generic.Dictionary<string, System.Windows.Forms.PictureBox> mItemPicture;
		private System.Collections.Generic.Dictionary<int, int> mIdx;
		private Toolbar mSF;

		private System.Drawing.Rectangle[] mRects;
		private System.Windows.Forms.DataGridViewImageColumn sfColMallID;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColProductName;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColPrice;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColEnd;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColRemain;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColBidDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColBids;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColID;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColStoreName;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColBidderBuy;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColReserved;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColAffiliateUrl;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColItemUrl;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColImageUrl;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColRatingUrl;

		private System.Windows.Forms.DataGridViewTextBoxColumn sfColMallName;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColStoreID;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColProductID;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColDescription;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColCategoryID;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColCategoryName;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColStoreUrl;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColAverageRating;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColCustomerRating;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColCustomerReviews;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColProductCode;
		private System.Windows.Forms.DataGridViewCheckBoxColumn isAdultDataGridViewCheckBoxColumn;
		private System.Windows.Forms.DataGridViewCheckBoxColumn isAvailableDataGridViewCheckBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColJanCode;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColIsbn;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColPaymentMethod;
		private System.Windows.Forms.DataGridViewCheckBoxColumn shippingDataGridViewCheckBoxColumn;
		private System.Windows.Forms.DataGridViewCheckBoxColumn taxDataGridViewCheckBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColStoreRating;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColTotalReviews;
		private System.Windows.Forms.DataGridViewCheckBoxColumn IsStore;
		private System.Windows.Forms.DataGridViewTextBoxColumn sfColItemlistUrl;

		private const int LARGEICON_X = 94;
		private const int LARGEICON_Y = 110;
		private const int IMAGE_X = 75;
		private const int IMAGE_Y = 75;

		private const int IDX_MALLID = 0;
		private const int IDX_PRODUCTNAME = 1;
		private const int IDX_PRICE = 2;
		private const int IDX_END = 3;
		private const int IDX_REMAIN = 4;
		private const int IDX_BID_DATE = 5;
		private const int IDX_BIDS = 6;
		private const int IDX_ID = 7;
		private const int IDX_STORENAME = 8;
		private const int IDX_BIDDERBUY = 9;
		private const int IDX_RESERVED = 10;
		private const int IDX_AFFILIATEURL = 11;
		private const int IDX_ITEMURL = 12;
		private const int IDX_IMAGEURL = 13;
		private const int IDX_RATINGURL = 14;
		private const int IDX_MALLNAME = 15;
		private const int IDX_STOREID = 16;
		private const int IDX_PRODUCTID = 17;
		private const int IDX_DESCRIPTION = 18;
		private const int IDX_CATEGORYID = 19;
		private const int IDX_CATEGORYNAME = 20;
		private const int IDX_STOREURL = 21;
		private const int IDX_AVERAGERATING = 22;
		private const int IDX_CUSTOMERRATING = 23;
		private const int IDX_CUSTOMERREVIEWS = 24;
		private const int IDX_PRODUCTCODE = 25;
		private const int IDX_ISADULT = 26;
		private const int IDX_ISAVAILABLE = 27;
		private const int IDX_JAN = 28;
		private const int IDX_ISBN = 29;
		private const int IDX_PAYMENTMETHOD = 30;
		private const int IDX_SHIPPING = 31;
		private const int IDX_TAX = 32;
		private const int IDX_STORERATING = 33;
		private const int IDX_TOTALREVIEWS = 34;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.Data.DataColumn dataColumnMallId;
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
			this.sfDataGridView = new System.Windows.Forms.DataGridView();
			this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.dataSetItems = new System.Data.DataSet();
			this.dataTableAllMall = new System.Data.DataTable();
			this.dataColumnMallName = new System.Data.DataColumn();
			this.dataColumnStoreID = new System.Data.DataColumn();
			this.dataColumnStoreName = new System.Data.DataColumn();
			this.dataColumnProductID = new System.Data.DataColumn();
			this.dataColumnProductName = new System.Data.DataColumn();
			this.dataColumnPrice = new System.Data.DataColumn();
			this.dataColumnDescription = new System.Data.DataColumn();
			this.dataColumnCategoryID = new System.Data.DataColumn();
			this.dataColumnCategoryName = new System.Data.DataColumn();
			this.dataColumnAffiliateUrl = new System.Data.DataColumn();
			this.dataColumnImageUrl = new System.Data.DataColumn();
			this.dataColumnStoreUrl = new System.Data.DataColumn();
			this.dataColumnAverageRating = new System.Data.DataColumn();
			this.dataColumnCustomerRating = new System.Data.DataColumn();
			this.dataColumnCustomerReviews = new System.Data.DataColumn();
			this.dataColumnProductCode = new System.Data.DataColumn();
			this.dataColumnIsAdult = new System.Data.DataColumn();
			this.dataColumnIsAvailable = new System.Data.DataColumn();
			this.dataColumnJanCode = new System.Data.DataColumn();
			this.dataColumnIsbn = new System.Data.DataColumn();
			this.dataColumnPaymentMethod = new System.Data.DataColumn();
			this.dataColumnShipping = new System.Data.DataColumn();
			this.dataColumnTax = new System.Data.DataColumn();
			this.dataColumnStoreRating = new System.Data.DataColumn();
			this.dataColumnTotalReviews = new System.Data.DataColumn();
			this.dataColumnItemUrl = new System.Data.DataColumn();
			this.dataColumnEnd = new System.Data.DataColumn();
			this.dataColumnBids = new System.Data.DataColumn();
			this.dataColumnBidderBuy = new System.Data.DataColumn();
			this.dataColumnReserved = new System.Data.DataColumn();
			this.dataColumnID = new System.Data.DataColumn();
			this.dataColumnIsStore = new System.Data.DataColumn();
			this.dataColumnItemlistUrl = new System.Data.DataColumn();
			this.dataColumnRatingUrl = new System.Data.DataColumn();
			this.dataColumnRemain = new System.Data.DataColumn();
			this.dataColumnBidDate = new System.Data.DataColumn();
			this.mImageListRanking = new System.Windows.Forms.ImageList(this.components);
			this.sfListView = new System.Windows.Forms.ListView();
			this.sfColMallID = new System.Windows.Forms.DataGridViewImageColumn();
			this.sfColProductName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColRemain = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColBidDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColBids = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColStoreName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColBidderBuy = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColReserved = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColAffiliateUrl = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColItemUrl = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColImageUrl = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColRatingUrl = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColMallName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColStoreID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColProductID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColCategoryID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColCategoryName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColStoreUrl = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColAverageRating = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColCustomerRating = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColCustomerReviews = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColProductCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.isAdultDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.isAvailableDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.sfColJanCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColIsbn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColPaymentMethod = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.shippingDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.taxDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.sfColStoreRating = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sfColTotalReviews = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.IsStore = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.sfColItemlistUrl = new System.Windows.Forms.DataGridViewTextBoxColumn();
			dataColumnMallId = new System.Data.DataColumn();
			((System.ComponentModel.ISupportInitialize)(this.sfDataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetItems)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTableAllMall)).BeginInit();
			this.SuspendLayout();
			// 
			// dataColumnMallId
			// 
			dataColumnMallId.ColumnName = "MallID";
			dataColumnMallId.DataType = typeof(int);
			dataColumnMallId.DefaultValue = 0;
			// 
			// sfDataGridView
			// 
			this.sfDataGridView.AllowUserToAddRows = false;
			this.sfDataGridView.AllowUserToDeleteRows = false;
			this.sfDataGridView.AllowUserToResizeRows = false;
			this.sfDataGridView.AutoGenerateColumns = false;
			this.sfDataGridView.BackgroundColor = System.Drawing.Color.White;
			this.sfDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.sfDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle1.NullValue = null;
			dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(3);
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.RoyalBlue;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.sfDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.sfDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.sfDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.sfColMallID,
            this.sfColProductName,
            this.sfColPrice,
            this.sfColEnd,
            this.sfColRemain,
            this.sfColBidDate,
            this.sfColBids,
            this.sfColID,
            this.sfColStoreName,
            this.sfColBidderBuy,
            this.sfColReserved,
            this.sfColAffiliateUrl,
            this.sfColItemUrl,
            this.sfColImageUrl,
            this.sfColRatingUrl,
            this.sfColMallName,
            this.sfColStoreID,
            this.sfColProductID,
            this.sfColDescription,
            this.sfColCategoryID,
            this.sfColCategoryName,
            this.sfColStoreUrl,
            this.sfColAverageRating,
            this.sfColCustomerRating,
            this.sfColCustomerReviews,
            this.sfColProductCode,
            this.isAdultDataGridViewCheckBoxColumn,
            this.isAvailableDataGridViewCheckBoxColumn,
            this.sfColJanCode,
            this.sfColIsbn,
            this.sfColPaymentMethod,
            this.shippingDataGridViewCheckBoxColumn,
            this.taxDataGridViewCheckBoxColumn,
            this.sfColStoreRating,
            this.sfColTotalReviews,
            this.IsStore,
            this.sfColItemlistUrl});
			this.sfDataGridView.DataSource = this.bindingSource;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.RoyalBlue;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.White;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.sfDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
			this.sfDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sfDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.sfDataGridView.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
			this.sfDataGridView.Location = new System.Drawing.Point(0, 0);
			this.sfDataGridView.Margin = new System.Windows.Forms.Padding(0);
			this.sfDataGridView.MultiSelect = false;
			this.sfDataGridView.Name = "sfDataGridView";
			this.sfDataGridView.ReadOnly = true;
			this.sfDataGridView.RowHeadersVisible = false;
			this.sfDataGridView.RowTemplate.Height = 21;
			this.sfDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.sfDataGridView.Size = new System.Drawing.Size(855, 175);
			this.sfDataGridView.TabIndex = 3;
			this.sfDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.sfDataGridView_CellFormatting);
			// 
			// bindingSource
			// 
			this.bindingSource.DataMember = "AllMall";
			this.bindingSource.DataSource = this.dataSetItems;
			this.bindingSource.Filter = "";
			// 
			// dataSetItems
			// 
			this.dataSetItems.DataSetName = "DataSetItems";
			this.dataSetItems.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTableAllMall});
			// 
			// dataTableAllMall
			// 
			this.dataTableAllMall.Columns.AddRange(new System.Data.DataColumn[] {
            dataColumnMallId,
            this.dataColumnMallName,
            this.dataColumnStoreID,
            this.dataColumnStoreName,
            this.dataColumnProductID,
            this.dataColumnProductName,
            this.dataColumnPrice,
            this.dataColumnDescription,
            this.dataColumnCategoryID,
            this.dataColumnCategoryName,
            this.dataColumnAffiliateUrl,
            this.dataColumnImageUrl,
            this.dataColumnStoreUrl,
            this.dataColumnAverageRating,
            this.dataColumnCustomerRating,
            this.dataColumnCustomerReviews,
            this.dataColumnProductCode,
            this.dataColumnIsAdult,
            this.dataColumnIsAvailable,
            this.dataColumnJanCode,
            this.dataColumnIsbn,
            this.dataColumnPaymentMethod,
            this.dataColumnShipping,
            this.dataColumnTax,
            this.dataColumnStoreRating,
            this.dataColumnTotalReviews,
            this.dataColumnItemUrl,
            this.dataColumnEnd,
            this.dataColumnBids,
            this.dataColumnBidderBuy,
            this.dataColumnReserved,
            this.dataColumnID,
            this.dataColumnIsStore,
            this.dataColumnItemlistUrl,
            this.dataColumnRatingUrl,
            this.dataColumnRemain,
            this.dataColumnBidDate});
			this.dataTableAllMall.TableName = "AllMall";
			// 
			// dataColumnMallName
			// 
			this.dataColumnMallName.ColumnName = "MallName";
			// 
			// dataColumnStoreID
			// 
			this.dataColumnStoreID.ColumnName = "StoreID";
			// 
			// dataColumnStoreName
			// 
			this.dataColumnStoreName.ColumnName = "StoreName";
			// 
			// dataColumnProductID
			// 
			this.dataColumnProductID.ColumnName = "ProductID";
			// 
			// dataColumnProductName
			// 
			this.dataColumnProductName.ColumnName = "ProductName";
			// 
			// dataColumnPrice
			// 
			this.dataColumnPrice.ColumnName = "Price";
			this.dataColumnPrice.DataType = typeof(int);
			// 
			// dataColumnDescription
			// 
			this.dataColumnDescription.ColumnName = "Description";
			// 
			// dataColumnCategoryID
			// 
			this.dataColumnCategoryID.ColumnName = "CategoryID";
			// 
			// dataColumnCategoryName
			// 
			this.dataColumnCategoryName.ColumnName = "CategoryName";
			// 
			// dataColumnAffiliateUrl
			// 
			this.dataColumnAffiliateUrl.ColumnName = "AffiliateUrl";
			// 
			// dataColumnImageUrl
			// 
			this.dataColumnImageUrl.ColumnName = "ImageUrl";
			// 
			// dataColumnStoreUrl
			// 
			this.dataColumnStoreUrl.ColumnName = "StoreUrl";
			// 
			// dataColumnAverageRating
			// 
			this.dataColumnAverageRating.ColumnName = "AverageRating";
			this.dataColumnAverageRating.DataType = typeof(float);
			this.dataColumnAverageRating.DefaultValue = -1F;
			// 
			// dataColumnCustomerRating
			// 
			this.dataColumnCustomerRating.ColumnName = "CustomerRating";
			this.dataColumnCustomerRating.DataType = typeof(float);
			this.dataColumnCustomerRating.DefaultValue = -1F;
			// 
			// dataColumnCustomerReviews
			// 
			this.dataColumnCustomerReviews.ColumnName = "CustomerReviews";
			this.dataColumnCustomerReviews.DataType = typeof(int);
			// 
			// dataColumnProductCode
			// 
			this.dataColumnProductCode.ColumnName = "ProductCode";
			// 
			// dataColumnIsAdult
			// 
			this.dataColumnIsAdult.ColumnName = "IsAdult";
			this.dataColumnIsAdult.DataType = typeof(bool);
			this.dataColumnIsAdult.DefaultValue = false;
			// 
			// dataColumnIsAvailable
			// 
			this.dataColumnIsAvailable.ColumnName = "IsAvailable";
			this.dataColumnIsAvailable.DataType = typeof(bool);
			this.dataColumnIsAvailable.DefaultValue = true;
			// 
			// dataColumnJanCode
			// 
			this.dataColumnJanCode.ColumnName = "JanCode";
			// 
			// dataColumnIsbn
			// 
			this.dataColumnIsbn.ColumnName = "Isbn";
			// 
			// dataColumnPaymentMethod
			// 
			this.dataColumnPaymentMethod.ColumnName = "PaymentMethod";
			// 
			// dataColumnShipping
			// 
			this.dataColumnShipping.ColumnName = "Shipping";
			this.dataColumnShipping.DataType = typeof(bool);
			this.dataColumnShipping.DefaultValue = true;
			// 
			// dataColumnTax
			// 
			this.dataColumnTax.ColumnName = "Tax";
			this.dataColumnTax.DataType = typeof(bool);
			this.dataColumnTax.DefaultValue = false;
			// 
			// dataColumnStoreRating
			// 
			this.dataColumnStoreRating.ColumnName = "StoreRating";
			this.dataColumnStoreRating.DataType = typeof(float);
			this.dataColumnStoreRating.DefaultValue = -1F;
			// 
			// dataColumnTotalReviews
			// 
			this.dataColumnTotalReviews.ColumnName = "TotalReviews";
			this.dataColumnTotalReviews.DataType = typeof(int);
			this.dataColumnTotalReviews.DefaultValue = -1;
			// 
			// dataColumnItemUrl
			// 
			this.dataColumnItemUrl.ColumnName = "ItemUrl";
			// 
			// dataColumnEnd
			// 
			this.dataColumnEnd.Caption = "End";
			this.dataColumnEnd.ColumnName = "End";
			// 
			// dataColumnBids
			// 
			this.dataColumnBids.ColumnName = "Bids";
			this.dataColumnBids.DataType = typeof(int);
			// 
			// dataColumnBidderBuy
			// 
			this.dataColumnBidderBuy.ColumnName = "BidderBuy";
			this.dataColumnBidderBuy.DataType = typeof(int);
			// 
			// dataColumnReserved
			// 
			this.dataColumnReserved.ColumnName = "Reserved";
			this.dataColumnReserved.DataType = typeof(int);
			// 
			// dataColumnID
			// 
			this.dataColumnID.ColumnName = "ID";
			// 
			// dataColumnIsStore
			// 
			this.dataColumnIsStore.ColumnName = "IsStore";
			this.dataColumnIsStore.DataType = typeof(bool);
			// 
			// dataColumnItemlistUrl
			// 
			this.dataColumnItemlistUrl.ColumnName = "ItemlistUrl";
			// 
			// dataColumnRatingUrl
			// 
			this.dataColumnRatingUrl.ColumnName = "RatingUrl";
			// 
			// dataColumnRemain
			// 
			this.dataColumnRemain.ColumnName = "Remain";
			// 
			// dataColumnBidDate
			// 
			this.dataColumnBidDate.ColumnName = "BidDate";
			// 
			// mImageListRanking
			// 
			this.mImageListRanking.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.mImageListRanking.ImageSize = new System.Drawing.Size(80, 16);
			this.mImageListRanking.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// sfListView
			// 
			this.sfListView.BackColor = System.Drawing.Color.White;
			this.sfListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.sfListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sfListView.ForeColor = System.Drawing.Color.Black;
			this.sfListView.FullRowSelect = true;
			this.sfListView.Location = new System.Drawing.Point(0, 0);
			this.sfListView.Margin = new System.Windows.Forms.Padding(0);
			this.sfListView.MultiSelect = false;
			this.sfListView.Name = "sfListView";
			this.sfListView.OwnerDraw = true;
			this.sfListView.ShowItemToolTips = true;
			this.sfListView.Size = new System.Drawing.Size(855, 175);
			this.sfListView.TabIndex = 5;
			this.sfListView.UseCompatibleStateImageBehavior = false;
			// 
			// sfColMallID
			// 
			this.sfColMallID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			this.sfColMallID.DataPropertyName = "MallID";
			this.sfColMallID.HeaderText = "";
			this.sfColMallID.Name = "sfColMallID";
			this.sfColMallID.ReadOnly = true;
			this.sfColMallID.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.sfColMallID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.sfColMallID.Width = 25;
			// 
			// sfColProductName
			// 
			this.sfColProductName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.sfColProductName.DataPropertyName = "ProductName";
			this.sfColProductName.HeaderText = "商品名";
			this.sfColProductName.Name = "sfColProductName";
			this.sfColProductName.ReadOnly = true;
			this.sfColProductName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// sfColPrice
			// 
			this.sfColPrice.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.sfColPrice.DataPropertyName = "Price";
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle3.Format = "#,##0 円";
			dataGridViewCellStyle3.NullValue = "- 円";
			this.sfColPrice.DefaultCellStyle = dataGridViewCellStyle3;
			this.sfColPrice.HeaderText = "現在価格";
			this.sfColPrice.MinimumWidth = 86;
			this.sfColPrice.Name = "sfColPrice";
			this.sfColPrice.ReadOnly = true;
			this.sfColPrice.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.sfColPrice.Width = 86;
			// 
			// sfColEnd
			// 
			this.sfColEnd.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.sfColEnd.DataPropertyName = "Remain";
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle4.NullValue = null;
			this.sfColEnd.DefaultCellStyle = dataGridViewCellStyle4;
			this.sfColEnd.HeaderText = "終了時間";
			this.sfColEnd.MinimumWidth = 86;
			this.sfColEnd.Name = "sfColEnd";
			this.sfColEnd.ReadOnly = true;
			this.sfColEnd.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.sfColEnd.Width = 86;
			// 
			// sfColRemain
			// 
			this.sfColRemain.DataPropertyName = "Remain";
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.sfColRemain.DefaultCellStyle = dataGridViewCellStyle5;
			this.sfColRemain.FillWeight = 82F;
			this.sfColRemain.HeaderText = "残り時間";
			this.sfColRemain.MinimumWidth = 82;
			this.sfColRemain.Name = "sfColRemain";
			this.sfColRemain.ReadOnly = true;
			this.sfColRemain.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.sfColRemain.Width = 82;
			// 
			// sfColBidDate
			// 
			this.sfColBidDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.sfColBidDate.DataPropertyName = "BidDate";
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.sfColBidDate.DefaultCellStyle = dataGridViewCellStyle6;
			this.sfColBidDate.HeaderText = "終了日";
			this.sfColBidDate.MinimumWidth = 82;
			this.sfColBidDate.Name = "sfColBidDate";
			this.sfColBidDate.ReadOnly = true;
			this.sfColBidDate.Visible = false;
			this.sfColBidDate.Width = 82;
			// 
			// sfColBids
			// 
			this.sfColBids.DataPropertyName = "Bids";
			dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle7.Format = "N0";
			dataGridViewCellStyle7.NullValue = null;
			this.sfColBids.DefaultCellStyle = dataGridViewCellStyle7;
			this.sfColBids.HeaderText = "入札件数";
			this.sfColBids.MinimumWidth = 86;
			this.sfColBids.Name = "sfColBids";
			this.sfColBids.ReadOnly = true;
			this.sfColBids.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.sfColBids.Width = 86;
			// 
			// sfColID
			// 
			this.sfColID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.sfColID.DataPropertyName = "ID";
			dataGridViewCellStyle8.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.sfColID.DefaultCellStyle = dataGridViewCellStyle8;
			this.sfColID.HeaderText = "出品者ID";
			this.sfColID.Name = "sfColID";
			this.sfColID.ReadOnly = true;
			this.sfColID.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.sfColID.Visible = false;
			this.sfColID.Width = 86;
			// 
			// sfColStoreName
			// 
			this.sfColStoreName.DataPropertyName = "Description";
			dataGridViewCellStyle9.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle9.ForeColor = System.Drawing.Color.Blue;
			this.sfColStoreName.DefaultCellStyle = dataGridViewCellStyle9;
			this.sfColStoreName.HeaderText = "出品者";
			this.sfColStoreName.MinimumWidth = 100;
			this.sfColStoreName.Name = "sfColStoreName";
			this.sfColStoreName.ReadOnly = true;
			this.sfColStoreName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// sfColBidderBuy
			// 
			this.sfColBidderBuy.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.sfColBidderBuy.DataPropertyName = "BidderBuy";
			dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle10.Format = "#,##0 円";
			dataGridViewCellStyle10.NullValue = "- 円";
			this.sfColBidderBuy.DefaultCellStyle = dataGridViewCellStyle10;
			this.sfColBidderBuy.HeaderText = "即決価格";
			this.sfColBidderBuy.MinimumWidth = 100;
			this.sfColBidderBuy.Name = "sfColBidderBuy";
			this.sfColBidderBuy.ReadOnly = true;
			this.sfColBidderBuy.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// sfColReserved
			// 
			this.sfColReserved.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.sfColReserved.DataPropertyName = "Reserved";
			dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle11.Format = "#,##0 円";
			dataGridViewCellStyle11.NullValue = "- 円";
			this.sfColReserved.DefaultCellStyle = dataGridViewCellStyle11;
			this.sfColReserved.HeaderText = "最低落札額";
			this.sfColReserved.MinimumWidth = 100;
			this.sfColReserved.Name = "sfColReserved";
			this.sfColReserved.ReadOnly = true;
			this.sfColReserved.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.sfColReserved.Visible = false;
			// 
			// sfColAffiliateUrl
			// 
			this.sfColAffiliateUrl.DataPropertyName = "AffiliateUrl";
			this.sfColAffiliateUrl.HeaderText = "AffiliateUrl";
			this.sfColAffiliateUrl.Name = "sfColAffiliateUrl";
			this.sfColAffiliateUrl.ReadOnly = true;
			this.sfColAffiliateUrl.Visible = false;
			// 
			// sfColItemUrl
			// 
			this.sfColItemUrl.DataPropertyName = "ItemUrl";
			this.sfColItemUrl.HeaderText = "ItemUrl";
			this.sfColItemUrl.Name = "sfColItemUrl";
			this.sfColItemUrl.ReadOnly = true;
			this.sfColItemUrl.Visible = false;
			// 
			// sfColImageUrl
			// 
			this.sfColImageUrl.DataPropertyName = "ImageUrl";
			this.sfColImageUrl.HeaderText = "ImageUrl";
			this.sfColImageUrl.Name = "sfColImageUrl";
			this.sfColImageUrl.ReadOnly = true;
			this.sfColImageUrl.Visible = false;
			// 
			// sfColRatingUrl
			// 
			this.sfColRatingUrl.DataPropertyName = "RatingUrl";
			this.sfColRatingUrl.HeaderText = "RatingUrl";
			this.sfColRatingUrl.Name = "sfColRatingUrl";
			this.sfColRatingUrl.ReadOnly = true;
			this.sfColRatingUrl.Visible = false;
			// 
			// sfColMallName
			// 
			this.sfColMallName.DataPropertyName = "MallName";
			this.sfColMallName.HeaderText = "MallName";
			this.sfColMallName.Name = "sfColMallName";
			this.sfColMallName.ReadOnly = true;
			this.sfColMallName.Visible = false;
			// 
			// sfColStoreID
			// 
			this.sfColStoreID.DataPropertyName = "StoreID";
			this.sfColStoreID.HeaderText = "StoreID";
			this.sfColStoreID.Name = "sfColStoreID";
			this.sfColStoreID.ReadOnly = true;
			this.sfColStoreID.Visible = false;
			// 
			// sfColProductID
			// 
			this.sfColProductID.DataPropertyName = "ProductID";
			this.sfColProductID.HeaderText = "ProductID";
			this.sfColProductID.Name = "sfColProductID";
			this.sfColProductID.ReadOnly = true;
			this.sfColProductID.Visible = false;
			// 
			// sfColDescription
			// 
			this.sfColDescription.DataPropertyName = "Description";
			this.sfColDescription.HeaderText = "Description";
			this.sfColDescription.Name = "sfColDescription";
			this.sfColDescription.ReadOnly = true;
			this.sfColDescription.Visible = false;
			// 
			// sfColCategoryID
			// 
			this.sfColCategoryID.DataPropertyName = "CategoryID";
			this.sfColCategoryID.HeaderText = "CategoryID";
			this.sfColCategoryID.Name = "sfColCategoryID";
			this.sfColCategoryID.ReadOnly = true;
			this.sfColCategoryID.Visible = false;
			// 
			// sfColCategoryName
			// 
			this.sfColCategoryName.DataPropertyName = "CategoryName";
			this.sfColCategoryName.HeaderText = "CategoryName";
			this.sfColCategoryName.Name = "sfColCategoryName";
			this.sfColCategoryName.ReadOnly = true;
			this.sfColCategoryName.Visible = false;
			// 
			// sfColStoreUrl
			// 
			this.sfColStoreUrl.DataPropertyName = "StoreUrl";
			this.sfColStoreUrl.HeaderText = "StoreUrl";
			this.sfColStoreUrl.Name = "sfColStoreUrl";
			this.sfColStoreUrl.ReadOnly = true;
			this.sfColStoreUrl.Visible = false;
			// 
			// sfColAverageRating
			// 
			this.sfColAverageRating.DataPropertyName = "AverageRating";
			this.sfColAverageRating.HeaderText = "AverageRating";
			this.sfColAverageRating.Name = "sfColAverageRating";
			this.sfColAverageRating.ReadOnly = true;
			this.sfColAverageRating.Visible = false;
			// 
			// sfColCustomerRating
			// 
			this.sfColCustomerRating.DataPropertyName = "CustomerRating";
			this.sfColCustomerRating.HeaderText = "CustomerRating";
			this.sfColCustomerRating.Name = "sfColCustomerRating";
			this.sfColCustomerRating.ReadOnly = true;
			this.sfColCustomerRating.Visible = false;
			// 
			// sfColCustomerReviews
			// 
			this.sfColCustomerReviews.DataPropertyName = "CustomerReviews";
			this.sfColCustomerReviews.HeaderText = "CustomerReviews";
			this.sfColCustomerReviews.Name = "sfColCustomerReviews";
			this.sfColCustomerReviews.ReadOnly = true;
			this.sfColCustomerReviews.Visible = false;
			// 
			// sfColProductCode
			// 
			this.sfColProductCode.DataPropertyName = "ProductCode";
			this.sfColProductCode.HeaderText = "ProductCode";
			this.sfColProductCode.Name = "sfColProductCode";
			this.sfColProductCode.ReadOnly = true;
			this.sfColProductCode.Visible = false;
			// 
			// isAdultDataGridViewCheckBoxColumn
			// 
			this.isAdultDataGridViewCheckBoxColumn.DataPropertyName = "IsAdult";
			this.isAdultDataGridViewCheckBoxColumn.HeaderText = "IsAdult";
			this.isAdultDataGridViewCheckBoxColumn.Name = "isAdultDataGridViewCheckBoxColumn";
			this.isAdultDataGridViewCheckBoxColumn.ReadOnly = true;
			this.isAdultDataGridViewCheckBoxColumn.Visible = false;
			// 
			// isAvailableDataGridViewCheckBoxColumn
			// 
			this.isAvailableDataGridViewCheckBoxColumn.DataPropertyName = "IsAvailable";
			this.isAvailableDataGridViewCheckBoxColumn.HeaderText = "IsAvailable";
			this.isAvailableDataGridViewCheckBoxColumn.Name = "isAvailableDataGridViewCheckBoxColumn";
			this.isAvailableDataGridViewCheckBoxColumn.ReadOnly = true;
			this.isAvailableDataGridViewCheckBoxColumn.Visible = false;
			// 
			// sfColJanCode
			// 
			this.sfColJanCode.DataPropertyName = "JanCode";
			this.sfColJanCode.HeaderText = "JanCode";
			this.sfColJanCode.Name = "sfColJanCode";
			this.sfColJanCode.ReadOnly = true;
			this.sfColJanCode.Visible = false;
			// 
			// sfColIsbn
			// 
			this.sfColIsbn.DataPropertyName = "Isbn";
			this.sfColIsbn.HeaderText = "Isbn";
			this.sfColIsbn.Name = "sfColIsbn";
			this.sfColIsbn.ReadOnly = true;
			this.sfColIsbn.Visible = false;
			// 
			// sfColPaymentMethod
			// 
			this.sfColPaymentMethod.DataPropertyName = "PaymentMethod";
			this.sfColPaymentMethod.HeaderText = "PaymentMethod";
			this.sfColPaymentMethod.Name = "sfColPaymentMethod";
			this.sfColPaymentMethod.ReadOnly = true;
			this.sfColPaymentMethod.Visible = false;
			// 
			// shippingDataGridViewCheckBoxColumn
			// 
			this.shippingDataGridViewCheckBoxColumn.DataPropertyName = "Shipping";
			this.shippingDataGridViewCheckBoxColumn.HeaderText = "Shipping";
			this.shippingDataGridViewCheckBoxColumn.Name = "shippingDataGridViewCheckBoxColumn";
			this.shippingDataGridViewCheckBoxColumn.ReadOnly = true;
			this.shippingDataGridViewCheckBoxColumn.Visible = false;
			// 
			// taxDataGridViewCheckBoxColumn
			// 
			this.taxDataGridViewCheckBoxColumn.DataPropertyName = "Tax";
			this.taxDataGridViewCheckBoxColumn.HeaderText = "Tax";
			this.taxDataGridViewCheckBoxColumn.Name = "taxDataGridViewCheckBoxColumn";
			this.taxDataGridViewCheckBoxColumn.ReadOnly = true;
			this.taxDataGridViewCheckBoxColumn.Visible = false;
			// 
			// sfColStoreRating
			// 
			this.sfColStoreRating.DataPropertyName = "StoreRating";
			this.sfColStoreRating.HeaderText = "StoreRating";
			this.sfColStoreRating.Name = "sfColStoreRating";
			this.sfColStoreRating.ReadOnly = true;
			this.sfColStoreRating.Visible = false;
			// 
			// sfColTotalReviews
			// 
			this.sfColTotalReviews.DataPropertyName = "TotalReviews";
			this.sfColTotalReviews.HeaderText = "TotalReviews";
			this.sfColTotalReviews.Name = "sfColTotalReviews";
			this.sfColTotalReviews.ReadOnly = true;
			this.sfColTotalReviews.Visible = false;
			// 
			// IsStore
			// 
			this.IsStore.DataPropertyName = "IsStore";
			this.IsStore.HeaderText = "IsStore";
			this.IsStore.Name = "IsStore";
			this.IsStore.ReadOnly = true;
			this.IsStore.Visible = false;
			// 
			// sfColItemlistUrl
			// 
			this.sfColItemlistUrl.DataPropertyName = "ItemlistUrl";
			this.sfColItemlistUrl.HeaderText = "ItemlistUrl";
			this.sfColItemlistUrl.Name = "sfColItemlistUrl";
			this.sfColItemlistUrl.ReadOnly = true;
			this.sfColItemlistUrl.Visible = false;
			// 
			// ListViewEx
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.sfListView);
			this.Controls.Add(this.sfDataGridView);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "ListViewEx";
			this.Size = new System.Drawing.Size(855, 175);
			((System.ComponentModel.ISupportInitialize)(this.sfDataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetItems)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTableAllMall)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion

    }
}
