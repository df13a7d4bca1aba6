using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SHDocVw;
using Microsoft.Win32;
using System.Net;
using System.IO;
using System.Runtime.InteropServices;
using BandObjectLib;
using WebSearchTools;


namespace AuctionFinderBar
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B0294DB9-0413-4133-9E3D-71BAEA6CB07F")]
    [BandObject("AuctionFinder \x30d7\x30e9\x30b0\x30a4\x30f3", BandObjectStyle.Horizontal, HelpText = "AuctionFinder \x30d7\x30e9\x30b0\x30a4\x30f3")]
    [ComVisible(true)]

    public partial class Toolbar : BandObject
    {
        const string SF_TITLE = "AuctionFinder";
        const string TITLE_ALLMALL = "\x3059\x3079\x3066";
        const string TABLE_ALLMALL = "AllMall";

        const string BUTTONLABEL_SEARCH = " \x691c \x7d22 ";
        const string BUTTONLABEL_STOP = " \x4e2d \x65ad ";

        const string cUPDATEURL = "http://plugin.toolbar-vendor.example/update/update0100.txt";
        const string TRY_SF_URL = "http://www.toolbar-vendor.example/";
        const string STARTUP_URL = "http://plugin.toolbar-vendor.example/startup/";

        ///////////////////////////////////////
        // Fields 
        ///////////////////////////////////////

        private string mPreviousUrl = "";
        private bool mNotSearchFlag = false;

        private int mMallCount = 0;
        private int[] mMallID = null;
        private string[] mMallName = null;
        private string[] mTableName = null;

        private int[] mDataCount = null;
        private int[] mHitCount = null;

        private CSearchManager mSearchMan;

        public enum SearchType
        {
            KEYWORD = 0,

        }

        private SearchType mSearchType = SearchType.KEYWORD;
        private bool mOptionAutoSearch = true;
        private bool mAutoClose = true;

        private SFMessagePanel mMessagePanel;
        private SFSearchHistory mHistory;

        internal SFSendLog mSFLog = new SFSendLog();
        internal CSearchPageInfo mPageInfo = new CSearchPageInfo();


        ///////////////////////////////////////
        // Constructor 
        ///////////////////////////////////////
        public Toolbar()
        {
            InitializeComponent();
            // Keeps the box at its designed width where the hosted text box reports no preferred width.
            textSearchbox.TextBox.MinimumSize = new Size(190, 0);
            // Index 0 is the first genre entry.
            comboBox.SelectedIndex = 0;
            // Focus in the text box is raised as the band's own GotFocus, so it counts as focus on
            // the toolbar.
            textSearchbox.GotFocus += new System.EventHandler(textSearchbox_GotFocus);
            textSearchbox.Focus();
        }

        ///////////////////////////////////////
        // Clean up any resources being used.
        ///////////////////////////////////////
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private System.Windows.Forms.ContextMenu contextMenuSearch;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStripLeft;
        private System.Windows.Forms.ToolStripTextBox textSearchbox;
        private System.Windows.Forms.ToolStripButton toolStripBtnNavigate;
        private System.Windows.Forms.ToolStripButton ButtonSearch;
        private System.Windows.Forms.ToolStripButton BtnClose;
        private TabControl tabControlItems;
        private TabPage tabPage1;
        private ToolStripDropDownButton toolStripSplitButtonOption;
        private ToolStripMenuItem BtnOptionAutoSearch;
        internal ImageList imageListMall;
        private ToolStripButton ButtonCatalog;
        private ToolStripButton ButtonList;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripLabel LabelResult;
        private ToolStripButton ButtonSearchMore;
        private ToolStripButton ButtonPinpoint;
        private ToolStripSeparator toolStripSeparator2;
        private TabControl tabControlGenre;
        private TabPage tabPage2;
        internal ToolStripButton ButtonNext;
        internal ToolStripButton ButtonPrev;
        public ToolStripComboBox comboBox;
        private ToolStripDropDownButton toolStripDownButton;
        private System.Windows.Forms.LinkLabel sfLinkLabel;
        public System.Data.DataSet dataSetItems;
        private DataTable dataTableAllMall;
        private DataColumn dataColumnMallName;
        private DataColumn dataColumnStoreID;
        private DataColumn dataColumnStoreName;
        private DataColumn dataColumnProductID;
        private DataColumn dataColumnProductName;
        private DataColumn dataColumnPrice;
        private DataColumn dataColumnDescription;
        private DataColumn dataColumnCategoryID;
        private DataColumn dataColumnCategoryName;
        private DataColumn dataColumnAffiliateUrl;
        private DataColumn dataColumnImageUrl;
        private DataColumn dataColumnStoreUrl;
        private DataColumn dataColumnAverageRating;
        private DataColumn dataColumnCustomerRating;
        private DataColumn dataColumnCustomerReviews;
        private DataColumn dataColumnProductCode;
        private DataColumn dataColumnIsAdult;
        private DataColumn dataColumnIsAvailable;
        private DataColumn dataColumnJanCode;
        private DataColumn dataColumnIsbn;
        private DataColumn dataColumnPaymentMethod;
        private DataColumn dataColumnShipping;
        private DataColumn dataColumnTax;
        private DataColumn dataColumnStoreRating;
        private DataColumn dataColumnTotalReviews;
        private DataColumn dataColumnItemUrl;
        private DataColumn dataColumnEnd;
        private DataColumn dataColumnBids;
        private DataColumn dataColumnBidderBuy;
        private DataColumn dataColumnReserved;
        private DataColumn dataColumnID;
        private DataColumn dataColumnIsStore;
        private DataColumn dataColumnItemlistUrl;
        private DataColumn dataColumnRatingUrl;
        private DataColumn dataColumnRemain;
        private DataColumn dataColumnBidDate;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        internal BindingSource bindingSource;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Toolbar));
            this.contextMenuSearch = new System.Windows.Forms.ContextMenu();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.tabControlItems = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.imageListMall = new System.Windows.Forms.ImageList(this.components);
            this.tabControlGenre = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.toolStripLeft = new System.Windows.Forms.ToolStrip();
            this.toolStripBtnNavigate = new System.Windows.Forms.ToolStripButton();
            this.BtnClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButtonOption = new System.Windows.Forms.ToolStripDropDownButton();
            this.BtnOptionAutoSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ButtonSearch = new System.Windows.Forms.ToolStripButton();
            this.textSearchbox = new System.Windows.Forms.ToolStripTextBox();
            this.ButtonCatalog = new System.Windows.Forms.ToolStripButton();
            this.ButtonList = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.comboBox = new System.Windows.Forms.ToolStripComboBox();
            this.ButtonNext = new System.Windows.Forms.ToolStripButton();
            this.ButtonPrev = new System.Windows.Forms.ToolStripButton();
            this.ButtonSearchMore = new System.Windows.Forms.ToolStripButton();
            this.LabelResult = new System.Windows.Forms.ToolStripLabel();
            this.ButtonPinpoint = new System.Windows.Forms.ToolStripButton();
            this.sfLinkLabel = new System.Windows.Forms.LinkLabel();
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
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.tabControlItems.SuspendLayout();
            this.tabControlGenre.SuspendLayout();
            this.toolStripLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableAllMall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // dataColumnMallID
            // 
            DataColumn dataColumnMallID = new DataColumn();
            dataColumnMallID.ColumnName = "MallID";
            dataColumnMallID.DataType = typeof(int);
            dataColumnMallID.DefaultValue = 0;
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.tabControlItems);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.tabControlGenre);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1021, 143);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(1021, 183);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripLeft);
            // 
            // tabControlItems
            // 
            this.tabControlItems.Controls.Add(this.tabPage1);
            this.tabControlItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlItems.ImageList = this.imageListMall;
            this.tabControlItems.Location = new System.Drawing.Point(0, 0);
            this.tabControlItems.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlItems.Multiline = true;
            this.tabControlItems.Name = "tabControlItems";
            this.tabControlItems.SelectedIndex = 0;
            this.tabControlItems.Size = new System.Drawing.Size(1021, 143);
            this.tabControlItems.TabIndex = 4;
            this.tabControlItems.SelectedIndexChanged += new System.EventHandler(this.tabControlItems_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.tabPage1.ForeColor = System.Drawing.Color.Black;
            this.tabPage1.Location = new System.Drawing.Point(4, 23);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(1013, 116);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = TITLE_ALLMALL;
            // 
            // imageListMall
            // 
            this.imageListMall.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListMall.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListMall.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tabControlGenre
            // 
            this.tabControlGenre.Controls.Add(this.tabPage2);
            this.tabControlGenre.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlGenre.Location = new System.Drawing.Point(0, 0);
            this.tabControlGenre.Multiline = true;
            this.tabControlGenre.Name = "tabControlGenre";
            this.tabControlGenre.SelectedIndex = 0;
            this.tabControlGenre.Size = new System.Drawing.Size(1021, 143);
            this.tabControlGenre.TabIndex = 5;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.tabPage2.ForeColor = System.Drawing.Color.Black;
            this.tabPage2.Location = new System.Drawing.Point(4, 23);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(1013, 116);
            this.tabPage2.TabIndex = 0;
            this.tabPage2.Text = TITLE_ALLMALL;
            // 
            // toolStripLeft
            // 
            this.toolStripLeft.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.toolStripLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStripLeft.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripLeft.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLeft.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStripLeft.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripLeft.ImageScalingSize = new System.Drawing.Size(22, 22);
            this.toolStripLeft.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripBtnNavigate,
            this.BtnClose,
            this.toolStripSplitButtonOption,
            this.toolStripDownButton,
            this.toolStripSeparator2,
            this.ButtonSearch,
            this.textSearchbox,
            this.ButtonCatalog,
            this.ButtonList,
            this.toolStripSeparator1,
            this.comboBox,
            this.ButtonNext,
            this.ButtonPrev,
            this.ButtonSearchMore,
            this.LabelResult,
            this.ButtonPinpoint});
            this.toolStripLeft.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripLeft.Location = new System.Drawing.Point(0, 0);
            this.toolStripLeft.Name = "toolStripLeft";
            this.toolStripLeft.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.toolStripLeft.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripLeft.Size = new System.Drawing.Size(1021, 40);
            this.toolStripLeft.Stretch = true;
            this.toolStripLeft.TabIndex = 0;
            this.toolStripLeft.TabStop = true;
            // 
            // toolStripBtnNavigate
            // 
            this.toolStripBtnNavigate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnNavigate.Image = global::AuctionFinderBar.Properties.Resources.icon26x26;
            this.toolStripBtnNavigate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripBtnNavigate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnNavigate.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripBtnNavigate.Name = "toolStripBtnNavigate";
            this.toolStripBtnNavigate.Size = new System.Drawing.Size(30, 30);
            this.toolStripBtnNavigate.Text = "AuctionFinder ウェブサイトへ移動";
            this.toolStripBtnNavigate.ToolTipText = "AuctionFinder ウェブサイトに移動します";
            this.toolStripBtnNavigate.Click += new System.EventHandler(this.toolStripBtnNavigate_Click);
            // 
            // BtnClose
            // 
            this.BtnClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.BtnClose.AutoToolTip = false;
            this.BtnClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnClose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.BtnClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnClose.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(23, 30);
            this.BtnClose.Text = "閉じる";
            this.BtnClose.ToolTipText = "パネルを閉じます";
            this.BtnClose.Visible = false;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // toolStripSplitButtonOption
            // 
            this.toolStripSplitButtonOption.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSplitButtonOption.AutoToolTip = false;
            this.toolStripSplitButtonOption.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripSplitButtonOption.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnOptionAutoSearch});
            this.toolStripSplitButtonOption.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButtonOption.Image")));
            this.toolStripSplitButtonOption.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonOption.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.toolStripSplitButtonOption.Name = "toolStripSplitButtonOption";
            this.toolStripSplitButtonOption.Size = new System.Drawing.Size(67, 30);
            this.toolStripSplitButtonOption.Text = " オプション";
            this.toolStripSplitButtonOption.ToolTipText = "オプションを設定します";
            this.toolStripSplitButtonOption.DropDownOpening += new System.EventHandler(this.PresetOptionValue);
            // 
            // BtnOptionAutoSearch
            // 
            this.BtnOptionAutoSearch.Checked = true;
            this.BtnOptionAutoSearch.CheckOnClick = true;
            this.BtnOptionAutoSearch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BtnOptionAutoSearch.Name = "BtnOptionAutoSearch";
            this.BtnOptionAutoSearch.Size = new System.Drawing.Size(152, 22);
            this.BtnOptionAutoSearch.Text = "自動的に検索";
            this.BtnOptionAutoSearch.CheckedChanged += new System.EventHandler(this.BtnOptionAutoSearch_CheckedChanged);
            // 
            // toolStripDownButton
            // 
            this.toolStripDownButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripDownButton.AutoSize = false;
            this.toolStripDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6});
            this.toolStripDownButton.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripDownButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDownButton.Image")));
            this.toolStripDownButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDownButton.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.toolStripDownButton.Name = "toolStripDownButton";
            this.toolStripDownButton.Size = new System.Drawing.Size(70, 30);
            this.toolStripDownButton.Text = "ランキング";
            this.toolStripDownButton.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.toolStripDownButton.ToolTipText = "本日の検索キーワードランキング powered by aucfan";
            this.toolStripDownButton.DropDownOpening += new System.EventHandler(this.PresetRankingValue);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator2.ForeColor = System.Drawing.Color.Gray;
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 30);
            // 
            // ButtonSearch
            // 
            this.ButtonSearch.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.ButtonSearch.AutoToolTip = false;
            this.ButtonSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ButtonSearch.ForeColor = System.Drawing.Color.Black;
            this.ButtonSearch.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ButtonSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonSearch.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.ButtonSearch.Name = "ButtonSearch";
            this.ButtonSearch.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.ButtonSearch.Size = new System.Drawing.Size(47, 30);
            this.ButtonSearch.Text = " 検 索 ";
            this.ButtonSearch.ToolTipText = "キーワードで商品を検索します";
            this.ButtonSearch.Click += new System.EventHandler(this.ButtonSearch_Click);
            // 
            // textSearchbox
            // 
            this.textSearchbox.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.textSearchbox.BackColor = System.Drawing.Color.White;
            this.textSearchbox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textSearchbox.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textSearchbox.ForeColor = System.Drawing.Color.Black;
            this.textSearchbox.Margin = new System.Windows.Forms.Padding(0);
            this.textSearchbox.MaxLength = 200;
            this.textSearchbox.Name = "textSearchbox";
            this.textSearchbox.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.textSearchbox.Size = new System.Drawing.Size(190, 30);
            this.textSearchbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textSearchbox_KeyDown);
            this.textSearchbox.DoubleClick += new System.EventHandler(this.textSearchbox_DoubleClick);
            // 
            // ButtonCatalog
            // 
            this.ButtonCatalog.AutoToolTip = false;
            this.ButtonCatalog.Checked = true;
            this.ButtonCatalog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ButtonCatalog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ButtonCatalog.Image = ((System.Drawing.Image)(resources.GetObject("ButtonCatalog.Image")));
            this.ButtonCatalog.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ButtonCatalog.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonCatalog.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonCatalog.Name = "ButtonCatalog";
            this.ButtonCatalog.Size = new System.Drawing.Size(25, 30);
            this.ButtonCatalog.Text = "カタログ表示";
            this.ButtonCatalog.ToolTipText = "カタログ表示に切り替えます";
            this.ButtonCatalog.Click += new System.EventHandler(this.BtnCatalogView_Click);
            // 
            // ButtonList
            // 
            this.ButtonList.AutoToolTip = false;
            this.ButtonList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ButtonList.Image = ((System.Drawing.Image)(resources.GetObject("ButtonList.Image")));
            this.ButtonList.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ButtonList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonList.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonList.Name = "ButtonList";
            this.ButtonList.Size = new System.Drawing.Size(25, 30);
            this.ButtonList.Text = "リスト表示";
            this.ButtonList.ToolTipText = "リスト表示に切り替えます";
            this.ButtonList.Click += new System.EventHandler(this.BtnListView_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.ForeColor = System.Drawing.Color.Gray;
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 30);
            // 
            // comboBox
            // 
            this.comboBox.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox.Items.AddRange(new object[] {
            "ジャンルを選択",
            "ｺﾝﾋﾟｭｰﾀｰ",
            "家電/AV/ｶﾒﾗ",
            "音楽/映画/DVD",
            "本/雑誌/ｺﾐｯｸ/ｱﾆﾒｸﾞｯｽﾞ",
            "食品/飲料",
            "おもちゃ/ｹﾞｰﾑ",
            "ｱﾝﾃｨｰｸ/ｺﾚｸｼｮﾝ",
            "ｽﾎﾟｰﾂ/ﾚｼﾞｬｰ",
            "自動車/ｵｰﾄﾊﾞｲ",
            "ﾌｧｯｼｮﾝ/ﾌﾞﾗﾝﾄﾞ",
            "ｱｸｾｻﾘｰ/時計",
            "ｷｯｽﾞ/ﾍﾞﾋﾞｰ",
            "ﾋﾞｭｰﾃｨｰ/ﾍﾙｽｹｱ",
            "ﾍﾟｯﾄ/生き物",
            "住まい/ｲﾝﾃﾘｱ/花/園芸",
            "ﾋﾞｼﾞﾈｽ/事務/店舗用品/文房具",
            "ﾀﾚﾝﾄｸﾞｯｽﾞ",
            "ﾁｹｯﾄ/金券/宿泊予約",
            "ﾎﾋﾞｰ/ｶﾙﾁｬｰ",
            "不動産",
            "ﾁｬﾘﾃｨｰ",
            "その他"});
            this.comboBox.Name = "comboBox";
            this.comboBox.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.comboBox.Size = new System.Drawing.Size(180, 30);
            this.comboBox.ToolTipText = "ジャンルを選択してキーワードで商品を検索します";
            // 
            // ButtonNext
            // 
            this.ButtonNext.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.ButtonNext.AutoToolTip = false;
            this.ButtonNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ButtonNext.ForeColor = System.Drawing.Color.Black;
            this.ButtonNext.Image = global::AuctionFinderBar.Properties.Resources.next;
            this.ButtonNext.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ButtonNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonNext.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.ButtonNext.Name = "ButtonNext";
            this.ButtonNext.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.ButtonNext.Size = new System.Drawing.Size(25, 30);
            this.ButtonNext.Text = "≫ ";
            this.ButtonNext.ToolTipText = "次の検索条件に進みます";
            this.ButtonNext.Click += new System.EventHandler(this.ButtonNext_Click);
            // 
            // ButtonPrev
            // 
            this.ButtonPrev.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.ButtonPrev.AutoToolTip = false;
            this.ButtonPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ButtonPrev.ForeColor = System.Drawing.Color.Black;
            this.ButtonPrev.Image = global::AuctionFinderBar.Properties.Resources.previous;
            this.ButtonPrev.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ButtonPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonPrev.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.ButtonPrev.Name = "ButtonPrev";
            this.ButtonPrev.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.ButtonPrev.Size = new System.Drawing.Size(25, 30);
            this.ButtonPrev.Text = " ≪";
            this.ButtonPrev.ToolTipText = "前の検索条件に戻ります";
            this.ButtonPrev.Click += new System.EventHandler(this.ButtonPrev_Click);
            // 
            // ButtonSearchMore
            // 
            this.ButtonSearchMore.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.ButtonSearchMore.AutoToolTip = false;
            this.ButtonSearchMore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ButtonSearchMore.ForeColor = System.Drawing.Color.Black;
            this.ButtonSearchMore.Image = ((System.Drawing.Image)(resources.GetObject("ButtonSearchMore.Image")));
            this.ButtonSearchMore.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ButtonSearchMore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonSearchMore.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.ButtonSearchMore.Name = "ButtonSearchMore";
            this.ButtonSearchMore.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.ButtonSearchMore.Size = new System.Drawing.Size(65, 30);
            this.ButtonSearchMore.Text = " もっと見る ";
            this.ButtonSearchMore.ToolTipText = "検索結果をさらに読み込みます";
            this.ButtonSearchMore.Click += new System.EventHandler(this.ButtonSearchMore_Click);
            // 
            // LabelResult
            // 
            this.LabelResult.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.LabelResult.BackColor = System.Drawing.Color.Transparent;
            this.LabelResult.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.LabelResult.ForeColor = System.Drawing.Color.Black;
            this.LabelResult.Margin = new System.Windows.Forms.Padding(0);
            this.LabelResult.Name = "LabelResult";
            this.LabelResult.Size = new System.Drawing.Size(106, 30);
            this.LabelResult.Text = "検索結果: 0 / 0 件";
            // 
            // ButtonPinpoint
            // 
            this.ButtonPinpoint.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.ButtonPinpoint.AutoToolTip = false;
            this.ButtonPinpoint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.ButtonPinpoint.Enabled = false;
            this.ButtonPinpoint.ForeColor = System.Drawing.Color.Black;
            this.ButtonPinpoint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ButtonPinpoint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonPinpoint.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonPinpoint.Name = "ButtonPinpoint";
            this.ButtonPinpoint.Size = new System.Drawing.Size(23, 30);
            this.ButtonPinpoint.Text = " 検 索 ";
            this.ButtonPinpoint.ToolTipText = "閲覧している商品を検索します";
            this.ButtonPinpoint.Visible = false;
            this.ButtonPinpoint.Click += new System.EventHandler(this.ButtonPinpoint_Click);
            // 
            // sfLinkLabel
            // 
            this.sfLinkLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.sfLinkLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sfLinkLabel.Location = new System.Drawing.Point(0, 183);
            this.sfLinkLabel.Name = "sfLinkLabel";
            this.sfLinkLabel.Size = new System.Drawing.Size(1021, 17);
            this.sfLinkLabel.TabIndex = 7;
            this.sfLinkLabel.TabStop = true;
            this.sfLinkLabel.Text = "<PR>賢く買うコツはこちら";
            this.sfLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.sfLinkLabel.Visible = false;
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
            dataColumnMallID,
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
            this.dataTableAllMall.TableName = TABLE_ALLMALL;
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
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(190, 22);
            this.toolStripMenuItem1.Text = "1.";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(190, 22);
            this.toolStripMenuItem2.Text = "2.";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(190, 22);
            this.toolStripMenuItem3.Text = "3.";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(190, 22);
            this.toolStripMenuItem4.Text = "4.";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(190, 22);
            this.toolStripMenuItem5.Text = "5.";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripMenuItem6.ForeColor = System.Drawing.Color.Blue;
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(190, 22);
            this.toolStripMenuItem6.Text = "Powered by aucfan.com";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.toolStripMenuItem6_Click);
            // 
            // Toolbar
            // 
            this.BackColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.sfLinkLabel);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(300, 100);
            this.MinSize = new System.Drawing.Size(300, 14);
            this.Name = "Toolbar";
            this.Size = new System.Drawing.Size(1021, 200);
            this.Title = SF_TITLE;
            this.ExplorerAttached += new System.EventHandler(this.Toolbar_ExplorerAttached);
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Toolbar_Scroll);
            this.Resize += new System.EventHandler(this.CheckResize);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.tabControlItems.ResumeLayout(false);
            this.tabControlGenre.ResumeLayout(false);
            this.toolStripLeft.ResumeLayout(false);
            this.toolStripLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableAllMall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #region Events

        #region Form Events

        private void Toolbar_ExplorerAttached(object sender, EventArgs e)
        {
            InitToolbar();
        }

        private void InitToolbar()
        {
            // The plug-ins are the WebSearch*.dll files beside the toolbar. RegisterDLL makes five
            // copies of each; the first copies, instances 0 to n-1, give one tab each after tab 0.
            mSearchMan = new CSearchManager();
            mSearchMan.RegisterDLL(Path.GetDirectoryName(typeof(Toolbar).Assembly.Location));
            mMallCount = mSearchMan.GetMallCount() / 5;
            mMallID = new int[mMallCount];
            mMallName = new string[mMallCount + 1];
            mDataCount = new int[mMallCount + 1];
            mHitCount = new int[mMallCount + 1];

            mMallName[0] = TITLE_ALLMALL;
            for (int i = 0; i < mMallCount; i++)
            {
                mMallID[i] = mSearchMan.GetMallID(i);
                mMallName[i + 1] = mSearchMan.GetMallName(i);
                imageListMall.Images.Add(mSearchMan.GetImageIcon(i));
                tabControlItems.TabPages.Add(new TabPage(mMallName[i + 1]));
            }
            // The all-mall icon comes last, at index mMallCount.
            imageListMall.Images.Add(Properties.Resources.icon16x16);

            for (int i = 0; i < tabControlItems.TabPages.Count; i++)
            {
                ListViewEx list = new ListViewEx(mMallID, this);
                list.DataSource(dataSetItems);
                list.DataMember(TABLE_ALLMALL);
                if (i == 0)
                {
                    list.DataFilter("MallID < 100");
                }
                else
                {
                    list.DataFilter("MallID = " + mMallID[i - 1]);
                    if (mMallID[i - 1] >= 100)
                        list.SetRirekiView();
                }
                tabControlItems.TabPages[i].Controls.Add(list);
            }

            mMessagePanel = new SFMessagePanel(this);
            mMessagePanel.Dock = DockStyle.Fill;
            mMessagePanel.Visible = false;
            toolStripContainer1.ContentPanel.Controls.Add(mMessagePanel);
            mMessagePanel.BringToFront();

            mHistory = new SFSearchHistory(this);

            Explorer.DownloadBegin += new DWebBrowserEvents2_DownloadBeginEventHandler(WebBrowser_DownloadBegin);
            Explorer.NavigateComplete += new DWebBrowserEvents_NavigateCompleteEventHandler(Explorer_NavigateComplete);
            Explorer.DocumentComplete += new DWebBrowserEvents2_DocumentCompleteEventHandler(WebBrowser_DocumentComplete);
            Explorer.OnQuit += new DWebBrowserEvents2_OnQuitEventHandler(Explorer_OnQuit);

            SetTabFont();
        }

        #endregion

        #region Browser Events

        private void WebBrowser_DownloadBegin()
        {
            // mAutoClose starts true, so only the first download hides the bar; later downloads
            // leave it alone.
            if (mAutoClose)
            {
                mAutoClose = false;
                ShowBrowserBar(false);
            }
        }

        private void Explorer_NavigateComplete(string url)
        {
            try
            {
                // The startup page opens the bar, but not when its URL carries a fragment. Other
                // pages are logged only when they map to a mall, that is, a non-negative number.
                if (url.StartsWith(STARTUP_URL) && url.IndexOf('#') == -1)
                {
                    ShowBrowserBar(true);
                }
                else
                {
                    int mallNo = mSearchMan.CheckMallWithUrl(url);
                    if (mallNo >= 0)
                    {
                        mSFLog.RegisterUrl(url);
                    }
                }
            }
            catch{	}
        }

        private void WebBrowser_DocumentComplete(object pDisp, ref object theUrl)
        {
            try
            {
                // The auto-search flag is read from the registry on every completed document.
                // While the bar is visible, pages are checked even when the option is off.
                if(GetOptionAutoSearch() == 1 || Visible)
                    CheckMallUrl(Explorer.LocationURL , Explorer.Document);
            }
            catch {}
        }

        private void Explorer_OnQuit()
        {
            try
            {
                // The search manager is stopped, if present, before the tables are cleared.
                if(mSearchMan != null)
                {
                    mSearchMan.Stop();
                }
                Data_Clear();
            }
            catch {}
        }

        #endregion

        #region Toolbar Events

        private void textSearchbox_GotFocus(object sender, System.EventArgs e)
        {
            ToolBarGotFocus(e);
        }

        public void ToolBarGotFocus(System.EventArgs e)
        {
            this.OnGotFocus(e);
        }

        private void textSearchbox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Enter)
            {
                // Enter searches with the current box text and selected genre.
                Search(textSearchbox.Text);
            }
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                textSearchbox.SelectAll();
            }
        }

        private void toolStripBtnNavigate_Click(object sender, System.EventArgs e)
        {
            if(textSearchbox.Enabled)
                NavigateUrl(TRY_SF_URL);
        }

        private void BtnCatalogView_Click(object sender, System.EventArgs e)
        {
            SetViewType(0);
        }

        private void BtnListView_Click(object sender, System.EventArgs e)
        {
            SetViewType(1);
        }

        private void BtnClose_Click(object sender, System.EventArgs e)
        {
            ShowBrowserBar(false);
        }

        private void BtnOptionAutoSearch_CheckedChanged(object sender, System.EventArgs e)
        {
            mOptionAutoSearch = BtnOptionAutoSearch.Checked;
            int flag = (mOptionAutoSearch == true)? 1: 0;
            SetOptionAutoSearch(flag);

            // The option is logged as "1" or "0".
            mSFLog.RegisterOption("AutoSearchFlag", flag.ToString());
        }

        private void BtnClear_Click(object sender, System.EventArgs e)
        {
            // Stops the search, then lets pending messages run before the tables are cleared.
            mSearchMan.Stop();
            Application.DoEvents();
            Data_Clear();
        }

        private void ButtonSearch_Click(object sender, System.EventArgs e)
        {
            // textSearchbox is disabled only while Search or SearchMore runs. So this one button
            // starts a search when the box is enabled and stops the running search when it is not;
            // those methods switch its label to match.
            if (textSearchbox.Enabled)
            {
                Search(textSearchbox.Text);
            }
            else
                mSearchMan.Stop();
        }

        private void ButtonSearchMore_Click(object sender, System.EventArgs e)
        {
            SearchMore();
        }

        private void ButtonPinpoint_Click(object sender, System.EventArgs e)
        {
            // The button's Tag holds a JAN code. When it is empty, the code already in mPageInfo
            // is used.
            string jancode = (string)ButtonPinpoint.Tag;
            if(!string.IsNullOrEmpty(jancode))
                SearchPinpoint(jancode);
            else
                SearchPinpoint();
        }

        private void ButtonItems_Click(object sender, System.EventArgs e)
        {
            SetSearchType(SearchType.KEYWORD);
            DisplayMessage();
        }

        private void ButtonGenre_Click(object sender, System.EventArgs e)
        {
        }

        private void tabControlItems_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SetTabFont();
        }
        #endregion

        #region SF function

        /// <summary>
        /// Http GET リクエスト
        /// </summary>
        /// <param name="aUrl">リクエストURL</param>
        /// <returns>取得データ、取得失敗の場合は空文字</returns>
        public static string HttpRequestGet(string aUrl, string aEncode)
        {
            // Uses a 60-second timeout. Any failure, including an unknown encoding name, yields an
            // empty string, which the caller cannot tell from an empty body.
            try
            {
                WebRequest req = HttpWebRequest.Create( aUrl );
                req.Timeout = 60000;
                req.Method="GET";

                WebResponse res = req.GetResponse();
                Stream resStm = res.GetResponseStream();

                StreamReader sr = new StreamReader( resStm, System.Text.Encoding.GetEncoding(aEncode));
                string text = sr.ReadToEnd();
                sr.Close();

                return text;
            }
            catch{	}

            return "";
        }

        /// <summary>
        /// 更新日チェック
        /// </summary>
        /// <returns>true=更新日を確認した false=確認すべき</returns>
        private bool CheckUpdateDate()
        {
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey( WebSearchGlobal.Defines.cREGPATH , false );
            string updateString;
            DateTime Now = DateTime.Now;
            // Month and day are not zero-padded, so the stamp has six to eight digits. It is only
            // compared for equality with the stored value.
            string today = Now.Year.ToString() + Now.Month.ToString() + Now.Day.ToString();

            if(regKey == null)
                updateString = "";
            else
            {
                updateString = (string)regKey.GetValue( "UPDATE_CHEKED" , "");
                regKey.Close();
            }
            // Returns true only when the stored stamp is today's. Otherwise today's stamp is
            // written first, so only the first call in a day returns false.
            if(updateString == today )
            {
                return true;
            }
            regKey = Registry.CurrentUser.CreateSubKey( WebSearchGlobal.Defines.cREGPATH );
            regKey.SetValue( "UPDATE_CHEKED" , today);
            regKey.Close();

            return false;
        }

        /// <summary>
        /// 登録ユーザーIDからの登録チェック
        /// </summary>
        /// <returns>true=登録済み false=未登録</returns>
        private bool CheckUserID()
        {
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey( WebSearchGlobal.Defines.cREGPATH , false );
            if(regKey == null)
            {
                return false;
            }
            string subKey = (string)regKey.GetValue( "UID", "");
            regKey.Close();
            // An empty or missing UID counts as not registered.
            if(subKey == "")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 登録済みフラグからの登録チェック
        /// </summary>
        /// <returns>true=登録済み false=未登録</returns>
        private bool CheckRegistered()
        {
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey( WebSearchGlobal.Defines.cREGPATH , false );
            if(regKey == null)
            {
                return false;
            }
            string subKey = (string)regKey.GetValue( "REGISTERED", "no");
            regKey.Close();
            // Only the exact value "yes" counts; a missing value defaults to "no".
            if(subKey != "yes")
            {
                return false;
            }
            return true;
        }

        private string CheckUpdates()
        {
            // Fetches at most once per day. Returns empty when the check already ran today or when
            // the request fails.
            if(!CheckUpdateDate())
            {
                string text = HttpRequestGet(cUPDATEURL , "UTF-8");
                return text;
            }
            return "";
        }

        
        #endregion

        #region private method

        private DataSet CurrentDataSet()
        {
            return dataSetItems;
        }

        private void SetViewTypeOnAllTab(int type)
        {
            ListViewEx list;
            TabControl tab = tabControlItems;

            // Type 0 is catalog and 1 is list. Only the first ListViewEx on each page is switched.
            for(int tabno=0;tabno < tab.TabPages.Count; tabno ++)
            {
                for(int i=0; i < tab.TabPages[tabno].Controls.Count; i++)
                {
                    if(tab.TabPages[tabno].Controls[i] is ListViewEx)
                    {
                        list = (ListViewEx)tab.TabPages[tabno].Controls[i];
                        list.ViewType(type);
                        break;
                    }
                }
            }
            Application.DoEvents();
        }

        private void ClearItemCount()
        {
            dataSetItems.Clear();

            ListViewEx list;
            TabControl tab = tabControlItems;

            for(int i=0; i<tab.TabPages.Count; i++)
            {
                // Tab titles go back to plain mall names, dropping the counts.
                tab.TabPages[i].Text = mMallName[i];
                for(int j=0; j < tab.TabPages[i].Controls.Count; j++)
                {
                    if(tab.TabPages[i].Controls[j] is ListViewEx)
                    {
                        list = (ListViewEx)tab.TabPages[i].Controls[j];
                        break;
                    }
                }
            }

            // Only the first mMallCount slots are reset; StoreDataCount overwrites one slot per
            // tab after the search.
            for(int i=0; i<mMallCount; i++)
            {
                mDataCount[i] = 0;
                mHitCount[i] = 0;
            }

            Application.DoEvents();
        }

        private void DisplayItemCount()
        {
            ListViewEx list;
            TabControl tab = tabControlItems;

            for(int i=0; i<tab.TabPages.Count; i++)
            {
                for(int j=0; j < tab.TabPages[i].Controls.Count; j++)
                {
                    if(tab.TabPages[i].Controls[j] is ListViewEx)
                    {
                        list = (ListViewEx)tab.TabPages[i].Controls[j];
                        // With 1234 loaded of 56789 hits, a tab title becomes "Name
                        // (1,234/56,789)". mMallName, mDataCount and mHitCount need one entry per
                        // tab page.
                        tab.TabPages[i].Text = string.Format("{0} ({1:#,##0}/{2:#,##0})",mMallName[i],mDataCount[i],mHitCount[i]);
                        list.SelectItem(Explorer.LocationURL);
                        list.SortExec(mPageInfo.m_sortmode);
                        break;
                    }
                }
            }

            DisplaySelectItem();

            DisplayMessage();
        }

        private void DisplaySelectItem()
        {
            ListViewEx list;
            TabControl tab = tabControlItems;

            // Needs a selected tab; a SelectedIndex of -1 would throw.
            for (int j = 0; j < tab.TabPages[tab.SelectedIndex].Controls.Count; j++)
            {
                if (tab.TabPages[tab.SelectedIndex].Controls[j] is ListViewEx)
                {
                    list = (ListViewEx)tab.TabPages[tab.SelectedIndex].Controls[j];
                    list.SelectItem(Explorer.LocationURL);
                    list.OnFocus();
                    break;
                }
            }
        }

        private void SetTabFont()
        {
            ListViewEx list;
            TabControl tab = tabControlItems;
            int select = tab.SelectedIndex;

            for(int tabno=0;tabno<tab.TabPages.Count; tabno ++)
            {
                if(tabno == tab.SelectedIndex)
                {
                    // Tab 0 is the all-mall tab and tab n shows mall n-1, so the icon index is
                    // shifted by one. Tab 0 takes index mMallCount, the image after the mall
                    // icons. With 3 malls, tab 0 shows image 3 and tab 2 shows image 1. Only the
                    // selected tab keeps an icon.
                    int ImageIdx = tabno-1;
                    if(ImageIdx < 0)
                        ImageIdx = mMallCount;
                    tab.TabPages[tabno].ImageIndex = ImageIdx;

                    // The last tab is always shown as a list. The catalog button stays disabled
                    // until another tab is selected.
                    if(tabno == tab.TabPages.Count - 1)
                    { 
                        SetViewType(1);
                        ButtonCatalog.Enabled = false;
                    }
                    else
                    {
                        ButtonCatalog.Enabled = true;
                    }

                    if (ButtonCatalog.Checked == true)
                    {
                        for (int i = 0; i < tab.TabPages[tabno].Controls.Count; i++)
                        {
                            if (tab.TabPages[tabno].Controls[i] is ListViewEx)
                            {
                                list = (ListViewEx)tab.TabPages[tabno].Controls[i];
                                list.OnFocus();
                                break;
                            }
                        }
                    }
                }
                else
                    tab.TabPages[tabno].ImageIndex = -1;
            }
        }

        private void DisplayMessage()
        {
            try
            {
                // Index 0 holds the all-mall totals; 1234 loaded of 56789 hits reads "1,234 /
                // 56,789". Zero loaded items shows the message panel with the keyword. Exceptions
                // are swallowed, which covers count arrays that are not yet set.
                this.LabelResult.Text = string.Format("検索結果: {0:#,##0} / {1:#,##0} 件", mDataCount[0],mHitCount[0]);

                if (mDataCount[0] == 0)
                {
                    mMessagePanel.SetKeyword(mPageInfo.ParamGet("G_KEYWORD"));
                    mMessagePanel.Visible = true;
                }
                else
                {
                    mMessagePanel.Visible = false;
                }
            }
            catch {}
        }

        private void StoreDataCount()
        {
            ListViewEx list;
            TabControl tab = tabControlItems;

            for(int i=0;i<tab.TabCount;i++)
            {
                // Every tab page's first control must be its ListViewEx, or the cast throws.
                // mDataCount and mHitCount are indexed by tab, while the hit total is asked for
                // mall i-1, so the all-mall tab passes -1.
                list = (ListViewEx)tab.TabPages[i].Controls[0];
                mDataCount[i] = list.Count;
                mHitCount[i] = mSearchMan.GetSearchNumberTotal(i-1);
            }
        }

        private void Data_Clear()
        {
            try {
                dataSetItems.Clear();
            }
            catch {}
        }

        #endregion

        #region method for Sf3 picebar Call Backs
        
        public void NavigateUrl(string url)
        {
            // The flag is set before navigating so the completed page is not auto-searched.
            mNotSearchFlag = true;
            object Empty = null;
            Explorer.Navigate(url, ref Empty, ref Empty, ref Empty, ref Empty);
        }

        public void NavigateUrl(string url,string keyword,string jancode)
        {
            // The keyword is written to the box before navigating.
            textSearchbox.Text = keyword;
            NavigateUrl(url);
        }

        public void NavigateUrlNew(string url)
        {
            string execPath =System.Windows.Forms.Application.ExecutablePath;
            // Starts the host executable again with the URL as its argument, in a new process.
            System.Diagnostics.Process.Start(execPath,url);
        }

        public void StatusMessage(string msg)
        {
            try
            {
                Explorer.StatusText = msg;
            }
            catch {}
        }

        private void ShowBrowserBar(bool bShow)
        {
            // This CLSID must stay equal to the Guid attribute on the class. The "B" format wraps
            // it in braces.
            Guid clsid = new Guid("B0294DB9-0413-4133-9E3D-71BAEA6CB07F");
            object BAND_OBJECT_CLSID = clsid.ToString("B");
            object vShow = bShow;
            object Empty = null;

            if (bShow == true)
            {
                object unknown = false;
                Explorer.ShowBrowserBar(ref BAND_OBJECT_CLSID, ref unknown, ref Empty);
            }

            Explorer.ShowBrowserBar(ref BAND_OBJECT_CLSID, ref vShow, ref Empty);
        }

        private void ShowBrowserBar(bool bShow, int pageno)
        {
            int tabno = 0;
            // pageno is a mall number, and adding one maps it to its tab, so -1 selects the
            // all-mall tab. A number outside the tab range still shows the bar but leaves the
            // selection unchanged.
            tabno = pageno + 1;

            ShowBrowserBar(bShow);

            if (tabno >=0 && tabno < tabControlItems.TabPages.Count)
                tabControlItems.SelectedIndex = tabno;
        }

        #endregion

        #region method for Search Interface

        private void CheckMallUrl(string url,object doc)
        {
            try
            {
                // Repeated completion events for the same URL are ignored. mPreviousUrl starts
                // empty, so the first page is always checked. It is updated before any parsing, so
                // a page that throws below is not checked again until a different URL comes in
                // between.
                if(url != mPreviousUrl)
                {
                    mPreviousUrl = url;

                    // NavigateUrl sets mNotSearchFlag. A page the toolbar opened itself therefore
                    // only refocuses the current list and starts no search. The flag is cleared
                    // after the first new URL either way.
                    if(!mNotSearchFlag)
                    {
                        CSearchPageInfo pageinfo = mSearchMan.PageCheck(url,doc);

                        if(pageinfo.m_status !=CSearchBase.PROC_PAGE_STATUS.PROC_PAGE_NONE)
                        {
                            ShowBrowserBar( true , pageinfo.m_MallNo);

                            switch(pageinfo.m_status)
                            {
                                // PROC_PAGE_ITEM only refreshes the box, the genre and the Search More
                                // state. Unlike PROC_PAGE_GENRE and PROC_PAGE_SEARCH, it does not replace
                                // mPageInfo, add history or search.
                                case CSearchBase.PROC_PAGE_STATUS.PROC_PAGE_ITEM:
                                {
                                    SetSearchType(SearchType.KEYWORD);

                                    string keyword = pageinfo.ParamGet("G_KEYWORD");
                                    if (string.IsNullOrEmpty(keyword))
                                        keyword = pageinfo.ParamGet("LAST_CATWORD");
                                    textSearchbox.Text = keyword;
                                    // G_CATEGORY must parse as an int within the genre list, 0 to
                                    // 22. Otherwise the outer catch swallows the exception and the
                                    // remaining steps of this case are skipped.
                                    comboBox.SelectedIndex = int.Parse(pageinfo.ParamGet("G_CATEGORY"));

                                    EnableSearchMore();
                                    
                                    break;
                                }
                                case CSearchBase.PROC_PAGE_STATUS.PROC_PAGE_GENRE:
                                {
                                    mPageInfo = pageinfo;

                                    SetSearchType(SearchType.KEYWORD);

                                    string keyword = pageinfo.ParamGet("G_KEYWORD");
                                    if (string.IsNullOrEmpty(keyword))
                                        keyword = pageinfo.ParamGet("LAST_CATWORD");
                                    textSearchbox.Text = keyword;
                                    comboBox.SelectedIndex = int.Parse(pageinfo.ParamGet("G_CATEGORY"));

                                    mHistory.Add(mPageInfo);
                                    Search();

                                    break;
                                }
                                case CSearchBase.PROC_PAGE_STATUS.PROC_PAGE_SEARCH:
                                {
                                    mPageInfo = pageinfo;
                                    
                                    SetSearchType(SearchType.KEYWORD);

                                    string keyword = pageinfo.ParamGet("G_KEYWORD");
                                    if (string.IsNullOrEmpty(keyword))
                                        keyword = pageinfo.ParamGet("LAST_CATWORD");
                                    textSearchbox.Text = keyword;
                                    comboBox.SelectedIndex = int.Parse(pageinfo.ParamGet("G_CATEGORY"));

                                    mHistory.Add(mPageInfo);
                                    Search();

                                    mSFLog.RegisterKeyword(GetSearchKeyword(), comboBox.Text);

                                    break;
                                }
                                default:
                                    break;
                            }
                        }
                    }
                    else
                    {
                        for(int j=0; j < tabControlItems.SelectedTab.Controls.Count; j++)
                        {
                            if(tabControlItems.SelectedTab.Controls[j] is ListViewEx)
                            {
                                ListViewEx list = (ListViewEx)tabControlItems.SelectedTab.Controls[j];
                                list.OnFocus();
                                break;
                            }
                        }
                    }
                    mNotSearchFlag = false;
                }
            }
            catch{ }
        }

        private void EnableSearchPinpoint()
        {
            mMessagePanel.SetSearchView( textSearchbox.Text , mPageInfo.GetJanCode());
        }

        private void EnableSearchPinpoint(CSearchPageInfo aPageInfo)
        {
            mMessagePanel.SetSearchView( textSearchbox.Text , aPageInfo.GetJanCode());
        }

        private void EnableSearchMore()
        {
            // Index 0 is the all-mall total and is skipped. The button is enabled if any single
            // mall has loaded fewer items than its hits, e.g. 20 of 150.
            for(int i=1; i<mDataCount.Length; i++)
            {
                if(mDataCount[i] < mHitCount[i])
                {
                    this.ButtonSearchMore.Enabled = true;
                    return;
                }
            }
            this.ButtonSearchMore.Enabled = false;
        }

        /// <summary>
        /// 履歴からの検索
        /// </summary>
        /// <param name="aPageInfo"></param>
        /// <param name="aFlagStore"></param>
        public void Search(CSearchPageInfo aPageInfo, bool aFlagStore)
        {
            // A null page info does nothing.
            if (aPageInfo != null)
            {
                mPageInfo.Copy(aPageInfo);

                SetSearchType(SearchType.KEYWORD);

                if (!string.IsNullOrEmpty(mPageInfo.ParamGet("G_KEYWORD")))
                    textSearchbox.Text = mPageInfo.ParamGet("G_KEYWORD");
                else
                    textSearchbox.Text = mPageInfo.ParamGet("LAST_CATWORD");
                comboBox.SelectedIndex = int.Parse(mPageInfo.ParamGet("G_CATEGORY"));

                Search();

                // Prev and Next pass false, so browsing history does not add entries.
                if (aFlagStore)
                {
                    mHistory.Add(aPageInfo);
                }
            }
        }

        /// <summary>
        /// 全モール検索（ツールバー検索）
        /// </summary>
        /// <param name="keyword"></param>
        public void Search(string keyword)
        {
            // The keyword is trimmed and '&' is replaced with its full-width form. A keyword that
            // is empty after trimming does nothing. History and the log are written only after the
            // search finishes.
            string sanitized_keyword = keyword.Trim();
            int catNo = comboBox.SelectedIndex;

            sanitized_keyword = sanitized_keyword.Replace("&", "＆");  // fixed illegal and in keyword
            if (sanitized_keyword.Length > 0)
            {
                SetSearchType(SearchType.KEYWORD);

                mPageInfo.ParamClearAll();
                mPageInfo.ParamSet("G_KEYWORD", sanitized_keyword);
                mPageInfo.ParamSet("G_CATEGORY", catNo);

                Search();

                mHistory.Add(mPageInfo);

                mSFLog.RegisterKeyword(sanitized_keyword, comboBox.Text);
            }
        }

        public void Search()
        {
            StatusMessage("AuctionFinder: 商品を検索しています");
            // Lets the status text paint before the blocking search call.
            Application.DoEvents();

            try
            {
                // Controls are disabled for the search and restored in finally even if the search
                // throws. The exception itself still propagates to the caller.
                textSearchbox.Enabled = false;
                ButtonSearch.Text = BUTTONLABEL_STOP;
                this.ButtonSearchMore.Enabled = false;
                this.comboBox.Enabled = false;
                mMessagePanel.Visible = false;
                // History navigation is locked only during a full search; SearchMore leaves it
                // enabled.
                mHistory.Enabled = false;
                
                // Tables and counts are cleared before searching, so a failed search leaves the
                // tabs empty.
                ClearItemCount();
                mSearchMan.Search(mPageInfo,CurrentDataSet());
                StoreDataCount();
                DisplayItemCount();
            }
            finally
            {
                StatusMessage("AuctionFinder: 検索を完了しました");
                ButtonSearch.Text = BUTTONLABEL_SEARCH;
                textSearchbox.Enabled = true;
                this.comboBox.Enabled = true;
                EnableSearchMore();
                mHistory.Enabled = true;
            }
        }

        public void SearchMore()
        {
            StatusMessage("AuctionFinder: さらに商品情報を取得しています");
            Application.DoEvents();

            try
            {
                textSearchbox.Enabled = false;
                this.comboBox.Enabled = false;
                ButtonSearch.Text = BUTTONLABEL_STOP;
                this.ButtonSearchMore.Enabled = false;
                mMessagePanel.Visible = false;

                mSearchMan.SearchMore(mPageInfo,CurrentDataSet());
                StoreDataCount();
                DisplayItemCount();
            }
            finally
            {
                StatusMessage("AuctionFinder: 検索を完了しました");
                ButtonSearch.Text = BUTTONLABEL_SEARCH;
                textSearchbox.Enabled = true;
                this.comboBox.Enabled = true;
                EnableSearchMore();
            }
        }

        public void SearchPinpoint()
        {
            // Only a 13-character JAN code starts a search; other lengths do nothing. This
            // overload adds to history, while the overload taking a code does not.
            if(mPageInfo.GetJanCode().Length == 13)
            {
                SetSearchType(SearchType.KEYWORD);
                Search();

                mHistory.Add(mPageInfo);
            }
        }

        public void SearchPinpoint(string jancode)
        {
            if (jancode.Length == 13)
            {
                SetSearchType(SearchType.KEYWORD);

                mPageInfo.ParamClearAll();
                mPageInfo.SetJanCode(jancode);

                Search();
            }
        }


        #endregion

        #region method for Option I/F

        public string GetSearchKeyword()
        {
            // A set JAN code takes precedence over the keyword.
            if (!string.IsNullOrEmpty(mPageInfo.GetJanCode()))
                return mPageInfo.GetJanCode();

            return mPageInfo.ParamGet("G_KEYWORD");
        }
        public void SetSearchKeyword(string keyword)
        {
            textSearchbox.Text = keyword.Trim();
        }
        public void AppendSearchKeyword(string keyword)
        {
            string strs = textSearchbox.Text.Trim();

            // With "camera" in the box, appending " lens " gives "camera lens"; with an empty box
            // it gives just "lens".
            if (!string.IsNullOrEmpty(strs))
                strs += " ";

            strs += keyword.Trim();

            textSearchbox.Text = strs;
        }
        public void SetJancode(string jancode)
        {
            mPageInfo.SetJanCode(jancode);
        }

        #endregion

        #region method for control Buttons

        private void SetSearchType(SearchType searchType)
        {
            try
            {
                // Only refreshes the Search More state. The catch covers count arrays that are not
                // yet set.
                EnableSearchMore();
            }
            catch { }
        }

        private void SetViewType(int type)
        {
            try
            {
                // Values other than 0 and 1 leave the buttons and lists unchanged.
                switch(type)
                {
                    case 0 :        // CATALOG View
                    {
                        ButtonCatalog.Checked = true;
                        ButtonList.Checked = false;
                        break;
                    }
                    case 1:         // LIST View
                    {
                        ButtonCatalog.Checked = false;
                        ButtonList.Checked = true;
                        break;
                    }
                    default :
                        return;
                }

                SetViewTypeOnAllTab(type);
            }
            catch {}
        }

        #endregion

        #region method for Registry I/F

        private void SetOptionAutoSearch(int flag)
        {
            try
            {
                RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( WebSearchGlobal.Defines.cREGPATH , RegistryKeyPermissionCheck.ReadWriteSubTree );
                if(regKey == null)
                {
                    return;
                }
                    // An int is stored as a DWORD, which GetOptionAutoSearch casts back.
                    regKey.SetValue("AutoSearchFlag" , flag);
                regKey.Close();
            }
            catch {}
        }

        private int GetOptionAutoSearch()
        {
            try
            {
                int flag;

                // A missing key returns 0 (off), while a missing value or a read error returns 1
                // (on). A value that is not a DWORD makes the cast throw and lands in the catch.
                RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey( WebSearchGlobal.Defines.cREGPATH , RegistryKeyPermissionCheck.ReadSubTree );
                if(regKey == null)
                {
                    return 0;
                }
                    flag = (int)regKey.GetValue("AutoSearchFlag" , 1);
                regKey.Close();
                return flag;
            }
            catch 
            {
                return 1;
            }
        }
        #endregion

        #endregion

        private void ButtonPrev_Click(object sender, EventArgs e)
        {
            CSearchPageInfo pageInfo = mHistory.PreviousHistory();
            Search(pageInfo, false);
        }

        private void ButtonNext_Click(object sender, EventArgs e)
        {
            CSearchPageInfo pageInfo = mHistory.NextHistory();
            Search(pageInfo, false);
        }

        private void Toolbar_Scroll(object sender, ScrollEventArgs e)
        {
            // Any scroll hides the link label.
            sfLinkLabel.Visible = false;
        }

        private void textSearchbox_DoubleClick(object sender, EventArgs e)
        {
            textSearchbox.SelectAll();
        }

        private void PresetOptionValue(object sender, EventArgs e)
        {
            int AutoSearchFlag = GetOptionAutoSearch();

            mOptionAutoSearch = (AutoSearchFlag == 0) ? false : true;
            // Setting Checked raises CheckedChanged only when the value differs. That handler then
            // writes the flag back to the registry and logs it.
            BtnOptionAutoSearch.Checked = mOptionAutoSearch;
        }

        private void PresetRankingValue(object sender, EventArgs e)
        {
            // 本日の検索キーワードランキングを取得し、各項目を "N.キーワード" にする。取得できない時はそのまま。
            string buf = HttpRequestGet(WebSearchGlobal.Defines.cAPI_BASE_URL + "?page=Ranking&serial=" + new WebSearchGlobal.InfoTools().LoadPluginID(), "UTF-8");
            if (buf.Length == 0)
            {
                return;
            }
            ToolStripMenuItem[] items = { toolStripMenuItem1, toolStripMenuItem2, toolStripMenuItem3, toolStripMenuItem4, toolStripMenuItem5 };
            for (int i = 0; i < items.Length; i++)
            {
                items[i].Text = (i + 1) + "." + WebSearchGlobal.InfoTools.ParamGetString("rank" + (i + 1), buf);
            }
        }

        private void CheckResize(object sender, EventArgs e)
        {
        }

        private void toolStripMenuItem6_Click(object sender, EventArgs e)
        {
            mSFLog.RegisterRanking( "0", "aucfan.com");
            toolStripDownButton.HideDropDown();
            // Going through NavigateUrl sets mNotSearchFlag, so this page does not trigger an auto
            // search.
            NavigateUrl("http://aucfan.com/");
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            toolStripDownButton.HideDropDown();
            textSearchbox.Text = toolStripMenuItem5.Text.Substring(2);
            comboBox.SelectedIndex = 0;
            textSearchbox.Focus();
            textSearchbox.SelectAll();
            mSFLog.RegisterRanking("5" , toolStripMenuItem5.Text);
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            toolStripDownButton.HideDropDown();
            textSearchbox.Text = toolStripMenuItem4.Text.Substring(2);
            comboBox.SelectedIndex = 0;
            textSearchbox.Focus();
            textSearchbox.SelectAll();
            mSFLog.RegisterRanking("4" , toolStripMenuItem4.Text);
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            toolStripDownButton.HideDropDown();
            textSearchbox.Text = toolStripMenuItem3.Text.Substring(2);
            comboBox.SelectedIndex = 0;
            textSearchbox.Focus();
            textSearchbox.SelectAll();
            mSFLog.RegisterRanking( "3" , toolStripMenuItem3.Text);
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            toolStripDownButton.HideDropDown();
            textSearchbox.Text = toolStripMenuItem2.Text.Substring(2);
            comboBox.SelectedIndex = 0;
            textSearchbox.Focus();
            textSearchbox.SelectAll();
            mSFLog.RegisterRanking( "2" , toolStripMenuItem2.Text);
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            toolStripDownButton.HideDropDown();
            // Substring(2) drops the "1." prefix, so "1.word" becomes "word", and text shorter
            // than two characters throws. The genre resets to the first entry. The keyword is only
            // filled in and selected, not searched. The other ranking items follow the same
            // pattern with their own number.
            textSearchbox.Text = toolStripMenuItem1.Text.Substring(2);
            comboBox.SelectedIndex = 0;
            textSearchbox.Focus();
            textSearchbox.SelectAll();
            mSFLog.RegisterRanking( "1" , toolStripMenuItem1.Text);
        }
    }
}
