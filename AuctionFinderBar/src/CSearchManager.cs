/*
 * Finds search plug-ins in a folder, keeps five instances of each, and drives them step by step so
 * their results fill the first table of a DataSet. FindPlugins scans DLLs for public concrete
 * classes implementing ISearchBase, and RegisterDLL creates the instances in five blocks of the
 * plug-in count. Search and SearchMore reset every instance, then call ProcSlice in a loop,
 * pumping the message queue between calls, until every instance reports PROC_END. PageCheck,
 * GetItemName, GetCategoryID and CheckMallWithUrl match a URL or page against the instances. A
 * comparer for sorting ListView columns is also included.
 */
using System;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Reflection;
using System.IO;

using WebSearchTools;

namespace AuctionFinderBar
{
	/// <summary>
	/// ListView の項目比較クラス
	/// </summary>
	public class ListViewItemComparer : System.Collections.IComparer
	{
		/// <summary>
		/// Sub-item index to compare; an item with too few sub-items compares equal to anything.
		/// </summary>
		private int mColumn;
		/// <summary>
		/// 0 compares as text and 1 as numbers; any other value makes every pair compare equal.
		/// </summary>
		private int mType;
		/// <summary>
		/// Multiplier of 1 or -1 for the sort direction; SortOrder.None gives 0, which turns every
		/// comparison into 0.
		/// </summary>
		private int mOrder;

		public ListViewItemComparer(int col, int type, SortOrder sort_order)
		{
			mColumn = col;
			mType = type;
			switch (sort_order)
			{
			case SortOrder.Ascending:
				mOrder = 1;				
				break;
			case SortOrder.Descending:
				mOrder = -1;				
				break;
			default:
				mOrder = 0;				
				break;
			}
		}
		
		/// <summary>
		/// Any failure, including an object that is not a ListViewItem, lands in the empty catch
		/// and yields 0. Example: Descending on texts "a" and "b": string.Compare is negative,
		/// times -1 is positive, so "b" sorts first.
		/// </summary>
		public int Compare(Object x, Object y)
		{
			try
			{
				ListViewItem item_x = (ListViewItem)x;
				ListViewItem item_y = (ListViewItem)y;
				if (item_x.SubItems.Count <= mColumn) return 0;
				if (item_y.SubItems.Count <= mColumn) return 0;
				switch (mType)
				{
				case 0:
					// string.Compare with two strings uses the current culture's rules.
					return mOrder * string.Compare(item_x.SubItems[mColumn].Text, item_y.SubItems[mColumn].Text);
				case 1:
					// The numbers are compared as floats, so values less than 1 apart (such as 1.2
					// and 1.7) keep their order. Text that cannot be parsed falls into the catch and
					// gives 0.
					return mOrder * float.Parse(item_x.SubItems[mColumn].Text).CompareTo(float.Parse(item_y.SubItems[mColumn].Text));
				}
			}
			catch
			{
			}
			return 0;
		}
	}

	/// <summary>
	/// プラグイン情報クラス
	/// </summary>
	public class PluginInfo
	{
		private string _location;
		private string _className;
		private PluginInfo(string path, string cls)
		{
			this._location = path;
			this._className = cls;
		}

		public string Location{ get {return _location;} }
		public string ClassName{ get { return _className;} }

		/// <summary>
        /// 検索実装クラスを探し、プラグイン情報を戻す。
		/// </summary>
		/// <param name="aPath">
        /// プラグインが格納されているフォルダのパス
		/// </param>
		public static PluginInfo[] FindPlugins(string aPath)
		{
			ArrayList al = new ArrayList();
			// Interfaces are matched by full name through GetInterface, not by type identity.
			string typeName = typeof(WebSearchTools.ISearchBase).FullName;

			string pluginPath = aPath;
			//フォルダがあるか確認する
			if(!Directory.Exists(pluginPath)){
				// A missing folder throws, so RegisterDLL passes the exception to its caller
				// instead of returning false.
				throw new ApplicationException("プラグインフォルダ\"" + pluginPath + "\"が見つかりませんでした。");
			}

			//すべてのWebSearch*.dllファイルを列挙する
			string[] plugins = Directory.GetFiles(pluginPath, "WebSearch*.dll");
			foreach (string path in plugins) {

				try {
					// The file is skipped by a lowercased name match.
					if (Path.GetFileName(path).ToLower() == "websearchtoolz.dll") continue;
					// A DLL that fails to load or list its types is skipped silently by the empty
					// catch below. One DLL can add several entries if it holds several matching
					// classes.
					Assembly asm = Assembly.LoadFrom(path);
					foreach (Type type in asm.GetTypes()) {

						if (type.IsClass && type.IsPublic &&
							!type.IsAbstract &&
							type.GetInterface(typeName) != null)
						{
							al.Add(new PluginInfo(path, type.FullName));
						}
					}
				}
				catch (System.Exception) {
				}
			}
			return (PluginInfo []) al.ToArray(typeof(PluginInfo));
		}

		/// <summary>
		/// Loads the assembly by path again and creates the class by name; any exception yields
		/// null.
		/// </summary>
		public WebSearchTools.ISearchBase CreateInstance()
		{
			try {
				Assembly asm = Assembly.LoadFrom(this.Location);
				return (WebSearchTools.ISearchBase) asm.CreateInstance(this.ClassName);
			}
			catch {
				return null;
			}
		}
	}

	/// <summary>
	/// 検索プラグイン管理を司るクラス
    /// 検索プラグインの呼び出しを行う
	/// </summary>
	public class CSearchManager
	{
		/// <summary>
		/// Capacity of the arrays the constructor makes before RegisterDLL resizes them.
		/// </summary>
		public const int cSEARCH_MAX = 50;

		protected WebSearchTools.ISearchBase [] m_search;
		private DataTable			m_table;
		protected int					m_search_count;												//登録されている検索サブ数
		protected WebSearchTools.CSearchBase.PROC_STATUS []	m_search_status;					//各検索サブの段階処理状態

		//サブプロセスの状態
		public enum PROC_MANAGER_STATUS
		{
			PROC_MANAGER_INIT,
			PROC_MANAGER_RUN,
			PROC_MANAGER_END,
		};

        /// <summary>
        /// Webサイト検索の検索プラグイン(DLL)を登録
        /// </summary>
        /// <param name="aPath">
        /// プラグインが格納されているフォルダのパス
        /// </param>
        /// <returns>登録成功：true</returns>
		public bool RegisterDLL(string aPath)
		{
			int				i;
			int				j;

			PluginInfo [] plugins = PluginInfo.FindPlugins(aPath);
			if (plugins.Length == 0) return false;
			// Example: with 3 plug-ins, 15 slots are made and slot k = j + 3 * i, so slots 0-2 are
			// the first copy of each plug-in, 3-5 the second, and so on; m_search_count ends at
			// 15.
			m_search = new ISearchBase[plugins.Length * 5];
			// The status array is replaced only when it is too small, so it can stay at the
			// constructor's 50 with unused entries beyond the count.
			if (m_search_status.Length < plugins.Length * 5)
				m_search_status = new CSearchBase.PROC_STATUS[plugins.Length * 5];
			this.m_search_count = plugins.Length;
			for (i = 0; i < 5; i++) {
				for (j=0; j<this.m_search_count; j++) {
					int k = j + m_search_count * i;
					m_search[k] = plugins[j].CreateInstance();
					m_search_status[k] = CSearchBase.PROC_STATUS.PROC_WAIT;
				}
			}
			m_search_count *= 5;
			return true;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CSearchManager()
		{
			m_search = new WebSearchTools.CSearchBase[cSEARCH_MAX];
			m_search_status = new WebSearchTools.CSearchBase.PROC_STATUS[cSEARCH_MAX];
			m_search_count = 0;
		}

        /// <summary>
        /// 検索プロシージャの1単位を実行
        /// </summary>
        /// <param name="aParam">
        /// 検索条件オブジェクト
        /// </param>
        /// <param name="aAdd1rec">
        /// true: 一件ずつ追加
        /// false: 対象のWebページ分を一括追加
        /// </param>
		public PROC_MANAGER_STATUS ProcSlice(CSearchPageInfo aParam, System.Data.DataSet aDataset, bool aAdd1rec)
		{
			// Each call visits every slot once. A slot already in PROC_PAGE is stepped and its
			// collected rows are copied. Any other slot that has not ended is only stepped. The
			// status tested is the one left by the previous call.
			PROC_MANAGER_STATUS		mstatus;

			mstatus = PROC_MANAGER_STATUS.PROC_MANAGER_END;
			// Remembers the slot being processed so the catch can end just that one.
			int current = 0;
			try {
				for (int i=0; i<m_search_count; i++)
				{
					current = i;
					if (m_search_status[i] == CSearchBase.PROC_STATUS.PROC_PAGE)
					{
						//各サブの現在の状態が検索中なら・・・
						//１件取得
						m_search_status[i] = m_search[i].ProcSlice(aParam);
						// prop_items is indexed [field, row]. For each of the prop_items_count
						// rows, 37 fields are read in order, because k increments left to right in
						// the initializer.
						string[,] data = m_search[i].prop_items;
						int j;
						for (j=0; j<m_search[i].prop_items_count; j++) {
							int k = 0;
							object[] fields;
							// When true, rows go straight into the first table. When false, they
							// collect in m_table and are merged after the loop. m_table is only
							// set by Search, so the false path needs Search to have run first.
							if (aAdd1rec) {
								fields = new object [] {
								data[k++, j], data[k++, j], data[k++, j], data[k++, j], data[k++, j],
								data[k++, j], data[k++, j], data[k++, j], data[k++, j], data[k++, j],
								data[k++, j], data[k++, j], data[k++, j], data[k++, j], data[k++, j],
								data[k++, j], data[k++, j], data[k++, j], data[k++, j], data[k++, j],
								data[k++, j], data[k++, j], data[k++, j], data[k++, j], data[k++, j],
								data[k++, j], data[k++, j], data[k++, j], data[k++, j], data[k++, j],
								data[k++, j], data[k++, j], data[k++, j], data[k++, j], data[k++, j],
								data[k++, j], data[k++, j]
								};
								aDataset.Tables[0].Rows.Add(fields);
								// Yields to the message loop on rows 0, 5, 10 and so on. This
								// keeps the UI responsive but lets handlers such as Stop run in
								// the middle of a slice.
								if (j % 5 == 0) Application.DoEvents();
							}
							else {
								fields = new object[] {
								data[k++, j], data[k++, j], data[k++, j], data[k++, j], data[k++, j],
								data[k++, j], data[k++, j], data[k++, j], data[k++, j], data[k++, j],
								data[k++, j], data[k++, j], data[k++, j], data[k++, j], data[k++, j],
								data[k++, j], data[k++, j], data[k++, j], data[k++, j], data[k++, j],
								data[k++, j], data[k++, j], data[k++, j], data[k++, j], data[k++, j],
								data[k++, j], data[k++, j], data[k++, j], data[k++, j], data[k++, j],
								data[k++, j], data[k++, j], data[k++, j], data[k++, j], data[k++, j],
								data[k++, j], data[k++, j]
								};
							this.m_table.Rows.Add(fields);
							if (j % 5 == 0) Application.DoEvents();
							}
						}
						if (!aAdd1rec) {
							aDataset.Tables[0].Merge(this.m_table);
							// Clears the staging table so the next slot's merge does not add these
							// rows again.
							this.m_table.Rows.Clear();
						}
					}
					else if (m_search_status[i] != CSearchBase.PROC_STATUS.PROC_END)
					{
						//各サブの処理状態が終了状態でなければ・・・
						m_search_status[i] = m_search[i].ProcSlice(aParam);
					}
				}

				//各サブのステータスを見て、終了していないサブがあれば、mstatusをPROC_MANAGER_RUN設定
				for (int i=0; i<m_search_count; i++)
				{
					// END is returned only when every slot has ended, which includes a count of
					// zero.
					if (m_search_status[i] != CSearchBase.PROC_STATUS.PROC_END)
					{
						mstatus = PROC_MANAGER_STATUS.PROC_MANAGER_RUN;
					}
				}
			}
			catch (System.Exception)
			{
				// Only the plug-in that failed, for example with a row the table refuses, ends;
				// the others go on with the next call.
				m_search_status[current] = CSearchBase.PROC_STATUS.PROC_END;
				mstatus = PROC_MANAGER_STATUS.PROC_MANAGER_RUN;
			}
			return mstatus;
		}

		public WebSearchTools.CSearchPageInfo PageCheck(string aURL, Object aDoc)
		{
			WebSearchTools.CSearchPageInfo			s;
			int										i;
			WebSearchTools.CSearchBase.PROC_PAGE_STATUS			pstatus;

			pstatus = CSearchBase.PROC_PAGE_STATUS.PROC_PAGE_NONE;
			// s goes to each plug-in's AnalyzePage in turn, so a plug-in that returns NONE can
			// still have changed its fields.
			s = new WebSearchTools.CSearchPageInfo();
			s.m_MallNo = -1;
			s.m_status = CSearchBase.PROC_PAGE_STATUS.PROC_PAGE_NONE;
			// The first plugin whose AnalyzePage returns a state other than PROC_PAGE_NONE claims the page,
			// and its index becomes m_MallNo. If none claims it, m_MallNo stays -1.
			for (i=0; i<m_search_count && pstatus == CSearchBase.PROC_PAGE_STATUS.PROC_PAGE_NONE; i++)
			{
				pstatus = m_search[i].AnalyzePage(aURL, aDoc, s);
				if (pstatus != CSearchBase.PROC_PAGE_STATUS.PROC_PAGE_NONE) s.m_MallNo = i;
			}

			return s;
		}

        /// <summary>
        /// 検索プラグインの数(DLLの数ではなく、WebサイトのモールNoの数)
        /// </summary>
		public int GetMallCount()
		{
			// This counts slots, which is five times the plug-in count after RegisterDLL.
			return this.m_search_count;
		}

        /// <summary>
        /// モール名の取得
        /// </summary>
        /// <param name="aNo">検索プラグインのインデックス(GetMallIDの値ではない)</param>
		public string GetMallName(int aNo)
		{
			return m_search[aNo].GetMallName();
		}

        /// <summary>
        /// 検索プラグインで取得できる件数
        /// </summary>
        /// <param name="aNo">検索プラグインのインデックス(GetMallIDの値ではない)</param>
		public int GetSearchNumberTotal(int aNo)
		{
			// With -1, this sums all slots whose mall ID is below 100. Otherwise, an ID below 100
			// sums the slots that share it, and an ID of 100 or more sums every slot at 100 or
			// above as one group. Example: IDs 1, 1, 120, 130 with aNo on the 120 slot gives the
			// totals of the 120 and 130 slots.
			int total = 0;
			int i;

			if (aNo == -1) {
				for (i=0; i<m_search_count; i++) {
					if (m_search[i].GetMallID() < 100) {
						total += m_search[i].GetSearchNumberTotal();
					}
				}
			}
			else {
				int mall_no = m_search[aNo].GetMallID();
				if (mall_no < 100) {
					for (i=0; i<m_search_count; i++) {
						if (m_search[i].GetMallID() == mall_no) {
							total += m_search[i].GetSearchNumberTotal();
						}
					}
				}
				else {
					for (i=0; i<m_search_count; i++) {
						if (m_search[i].GetMallID() >= 100) {
							total += m_search[i].GetSearchNumberTotal();
						}
					}
				}
			}
			return total;
		}

        /// <summary>
        /// 取得済み件数
        /// </summary>
        /// <param name="aNo">検索プラグインのインデックス(GetMallIDの値ではない)</param>
		public int GetSearchNumberGet(int aNo)
		{
			// Unlike GetSearchNumberTotal, -1 here sums every slot whatever its mall ID.
			int total = 0;

			if (aNo == -1) {
				for (int i=0; i<m_search_count; i++)
				{
					total += m_search[i].GetSearchNumberGet();
				}
			}
			else {
				total = m_search[aNo].GetSearchNumberGet();
			}
			return total;
		}

        /// <summary>
        /// プラグインのモールID
        /// </summary>
        /// <param name="aNo">検索プラグインのインデックス(GetMallIDの値ではない)</param>
		public int GetMallID(int aNo)
		{
			return m_search[aNo].GetMallID();
		}

        /// <summary>
        /// サイトロゴの取得
        /// </summary>
        /// <param name="aNo">
        /// 検索プラグインのインデックス(GetMallIDの値ではない)
        /// </param>
		public Image GetImageTitle(int aNo)
		{
			return m_search[aNo].GetImageTitle();
		}

        /// <summary>
        /// サイトアイコンの取得
        /// </summary>
        /// <param name="aNo">
        /// 検索プラグインのインデックス(GetMallIDの値ではない)
        /// </param>
		public Image GetImageIcon(int aNo)
		{
			return m_search[aNo].GetImageIcon();
		}

		/// <summary>
		/// 検索を実行する
		/// </summary>
		/// <param name="aParam">検索条件</param>
		/// <param name="aDataset">検索結果</param>
		public bool Search(WebSearchTools.CSearchPageInfo aParam, System.Data.DataSet aDataset)
		{
			// Clones only the schema of the first table; ProcSlice stages rows here when aAdd1rec
			// is false.
			this.m_table = aDataset.Tables[0].Clone();
			PROC_MANAGER_STATUS		mstatus;

			for (int i=0; i<this.m_search_count; i++)
			{
				this.m_search_status[i] = WebSearchTools.CSearchBase.PROC_STATUS.PROC_WAIT;
				this.m_search[i].SearchInit();
				// Resets the global page as well, so the search starts from the beginning;
				// SearchMore leaves this out.
				this.m_search[i].ResetGlobalPage();
			}
			m_table.Rows.Clear();
			// Blocks the caller until all slots end, staying responsive only through DoEvents.
			do
			{
				//ここで１件取れる
				mstatus = ProcSlice(aParam, aDataset, true);

				Application.DoEvents();
			}while(mstatus != PROC_MANAGER_STATUS.PROC_MANAGER_END);
			return true;
		}

		public bool SearchMore(WebSearchTools.CSearchPageInfo aParam, System.Data.DataSet aDataset)
		{
			PROC_MANAGER_STATUS		mstatus;

			// Unlike Search, this neither re-clones m_table nor resets the global page, so each
			// plug-in carries on from where it stopped.
			for (int i=0; i<this.m_search_count; i++)
			{
				this.m_search_status[i] = WebSearchTools.CSearchBase.PROC_STATUS.PROC_WAIT;
				this.m_search[i].SearchInit();
			}
			// Suspends notifications, index upkeep and constraints on the table while rows are
			// added; EndLoadData restores them after the loop.
			aDataset.Tables[0].BeginLoadData();
			do
			{
				//ここで１件取れる
				mstatus = ProcSlice(aParam, aDataset, true);

				Application.DoEvents();
			}while(mstatus != PROC_MANAGER_STATUS.PROC_MANAGER_END);
			aDataset.Tables[0].EndLoadData();
			return true;
		}

		/// <summary>
		/// Only calls ProcStop and leaves statuses as they are; a running Search loop ends when the
		/// plug-ins themselves report PROC_END.
		/// </summary>
		public bool Stop()
		{
			for (int i=0; i<this.m_search_count; i++)
			{
				this.m_search[i].ProcStop();
			}
			return true;
		}

        /// <summary>
        /// The loop does not break, so the last matching slot wins; the result is "" when none
        /// match. PageCheck, by contrast, takes the first match.
        /// </summary>
        public string GetItemName(string aUrl, Object aDoc)
        {
            int i;
            string item_name = "";
            for (i = 0; i < this.m_search_count; i++)
            {
                if (m_search[i].IsMallPage(aUrl))
                {
                    item_name = m_search[i].GetItemName(aUrl, aDoc);
                }
            }
            return item_name;
        }

        /// <summary>
        /// As in GetItemName, the last slot whose IsMallPage accepts the URL supplies the value;
        /// the result is "" when none do.
        /// </summary>
        public string GetCategoryID(string aUrl, Object aDoc)
        {
            int i;
            string category = "";
            for (i = 0; i < this.m_search_count; i++)
            {
                if (m_search[i].IsMallPage(aUrl))
                {
                    category = m_search[i].GetCategoryID(aUrl, aDoc);
                }
            }
            return category;
        }

        /// <summary>
        /// Returns the index of the last matching slot, which can be in the fifth block of copies,
        /// or -1 when no slot accepts the URL.
        /// </summary>
        public int CheckMallWithUrl(string aUrl)
        {
            int i;
            int mall_no = -1;
            for (i = 0; i < this.m_search_count; i++)
            {
                if (m_search[i].IsMallPage(aUrl))
                {
                    mall_no = i;
                }
            }
            return mall_no;
        }
    }
}
