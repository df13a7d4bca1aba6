/*
 * Adapts one auction marketplace to the shared search framework. It recognises the marketplace's
 * page URLs, reads keywords, categories, prices and sort settings from those URLs and pages,
 * rewrites them as search request parameters, and turns XML search results into rows of a
 * fixed-column item grid. Instances take an index from a static counter that cycles from 0 to 5.
 * Only index 0 reads pages, and the index also decides which marketplace category ID an instance
 * sends for a shared category number. AnalyzeParam gathers LY_ keys from a page, translates them
 * into neutral G_ keys and records the page's source in ACTIVE_MALL, which ProcSetParam later uses
 * to choose between the two sets of keys. AnalyzeInit must run before Analyze so that paging
 * starts at page 1 with the totals still unread.
 */
using System;
using System.Web;
using System.Windows.Forms;
using System.Drawing;

namespace WebSearchTools
{
    /// <summary>
    /// ポストプロセス
    /// </summary>
    public class SearchProc : CSearchBase
    {
        /// <summary>
        /// Exposes the inherited result grid, indexed as [column, row]. Analyze fills rows 0 to
        /// prop_items_count - 1 for the page it parsed last and does not clear any rows beyond that
        /// count.
        /// </summary>
        public override string[,] prop_items
        {
            get
            {
                return m_items;
            }
        }
        /// <summary>
        /// Row count from the latest Analyze call. It restarts at zero on every page, unlike the
        /// running total kept in m_searchcount_get.
        /// </summary>
        public override int prop_items_count
        {
            get
            {
                return m_items_count;
            }
        }

        /// <summary>
        /// Sort mode recorded by GetSortInfo: 2 after an ascending price sort, 1 after a descending
        /// price sort, and -1 until either is seen. Other sort values leave it unchanged.
        /// </summary>
        int m_sortmode_local = -1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SearchProc()
        {
            // Mall name, base URL and ID come from the assembly's resources. GetMallID parses the
            // ID as an integer, and ProcSetParam compares it as a string with ACTIVE_MALL.
            m_mall_name = WebSearchYahoo.Resource.MALL_NAME;
            m_mall_url = WebSearchYahoo.Resource.URL;
            m_mall_id = WebSearchYahoo.Resource.MALL_ID;

            // A negative shared counter is treated as zero before an index is handed out, so
            // indices always start from 0.
            if (m_idx_counter <= 0)
            {
                m_idx_counter = 0;
            }
            // Instances receive indices in creation order: the first gets 0 and the sixth gets 5.
            // The counter then wraps, so the seventh instance gets 0 again.
            m_idx = m_idx_counter++;
            // The wrap check runs after the increment, so index 5 is still handed out before the
            // counter resets.
            if (m_idx_counter > 5)
            {
                m_idx_counter = 0;
            }
            // Both lookup tables are static and are built once, by whichever constructor runs
            // first. Later instances reuse them without rebuilding.
            if (m_local_id_map == null)
            {
                m_local_id_map = new System.Collections.Hashtable();
                // Maps each shared category number, 1 to 22, to this marketplace's category ID
                // strings. GetLCategory picks the entry at the instance's index, so numbers with
                // two IDs are served by instances 0 and 1, and every other index gets an empty
                // string for them.
                m_local_id_map.Add(1, new String[] { "23336" });
                m_local_id_map.Add(2, new String[] { "23632" });
                m_local_id_map.Add(3, new String[] { "22152", "21964" });
                m_local_id_map.Add(4, new String[] { "21600", "20060" });
                m_local_id_map.Add(5, new String[] { "23976" });
                m_local_id_map.Add(6, new String[] { "25464" });
                m_local_id_map.Add(7, new String[] { "20000" });
                m_local_id_map.Add(8, new String[] { "24698" });
                m_local_id_map.Add(9, new String[] { "26318" });
                m_local_id_map.Add(10, new String[] { "23000" });
                m_local_id_map.Add(11, new String[] { "23140" });
                m_local_id_map.Add(12, new String[] { "24202" });
                m_local_id_map.Add(13, new String[] { "42177" });
                m_local_id_map.Add(14, new String[] { "2084055844" });
                m_local_id_map.Add(15, new String[] { "24198", "26086" });
                m_local_id_map.Add(16, new String[] { "22896" });
                m_local_id_map.Add(17, new String[] { "2084032594" });
                m_local_id_map.Add(18, new String[] { "2084043920" });
                m_local_id_map.Add(19, new String[] { "24242" });
                m_local_id_map.Add(20, new String[] { "2084060731" });
                m_local_id_map.Add(21, new String[] { "2084217893" });
                m_local_id_map.Add(22, new String[] { "26084" });
            }
            if (m_global_key_map == null)
            {
                // Maps top-level breadcrumb words to shared category numbers. Several words share
                // one number; for example, 音楽 and 映画、ビデオ both give 3. A lookup only succeeds on an
                // exact string match.
                m_global_key_map = new System.Collections.Hashtable();

                m_global_key_map.Add("コンピュータ", 1);
                m_global_key_map.Add("家電、AV、カメラ", 2);
                m_global_key_map.Add("音楽", 3);
                m_global_key_map.Add("映画、ビデオ", 3);
                m_global_key_map.Add("本、雑誌", 4);
                m_global_key_map.Add("コミック、アニメグッズ", 4);
                m_global_key_map.Add("食品、飲料", 5);
                m_global_key_map.Add("おもちゃ、ゲーム", 6);
                m_global_key_map.Add("アンティーク、コレクション", 7);
                m_global_key_map.Add("スポーツ、レジャー", 8);
                m_global_key_map.Add("自動車、オートバイ", 9);
                m_global_key_map.Add("ファッション", 10);
                m_global_key_map.Add("アクセサリー、時計", 11);
                m_global_key_map.Add("ベビー用品", 12);
                m_global_key_map.Add("ビューティー、ヘルスケア", 13);
                m_global_key_map.Add("ペット、生き物", 14);
                m_global_key_map.Add("住まい、インテリア", 15);
                m_global_key_map.Add("花、園芸", 15);
                m_global_key_map.Add("事務、店舗用品", 16);
                m_global_key_map.Add("タレントグッズ", 17);
                m_global_key_map.Add("チケット、金券、宿泊予約", 18);
                m_global_key_map.Add("ホビー、カルチャー", 19);
                m_global_key_map.Add("不動産", 20);
                m_global_key_map.Add("チャリティー", 21);
                m_global_key_map.Add("その他", 22);
            }
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~SearchProc()
        {
        }

        /// <summary>
        /// モール名取得
        /// </summary>
        /// <returns>mall_name</returns>
        public override string GetMallName()
        {
            return m_mall_name;
        }

        /// <summary>
        /// モールID取得
        /// </summary>
        /// <returns></returns>
        public override int GetMallID()
        {
            // int.Parse throws if the resource ID is not a plain integer.
            return int.Parse(m_mall_id);
        }

        /// <summary>
        /// タイトル画像取得
        /// </summary>
        /// <returns></returns>
        public override System.Drawing.Image GetImageTitle()
        {
            return WebSearchYahoo.Resource.TITLE;
        }

        /// <summary>
        /// アイコン画像取得
        /// </summary>
        /// <returns></returns>
        public override System.Drawing.Image GetImageIcon()
        {
            return WebSearchYahoo.Resource.ICON;
        }

        /// <summary>
        /// 解析開始
        /// </summary>
        public override void AnalyzeInit()
        {
            // A zero maximum tells Analyze to read the totals from the first result page it
            // parses. Paging starts at page 1.
            m_maxpage = 0;    // 最大ページ数
            m_page = 1;    // 現在解析中のページ
            // 解析開始URL
            m_initurl = WebSearchYahoo.Resource.URL;
            // XMLエンコード名
            m_enc_url = "UTF-8";
            // HTMLエンコード名
            m_enc_page = "UTF-8";

            // ページめくり方法
            m_pagemode = true;

            // Page size used while paging through results.
            m_itemsperpage = 50;
        }

        /// <summary>
        /// XML 検索結果を解析して取得件数へ格納
        /// </summary>
        /// <param name="aDoc">XML 検索結果</param>
        /// <returns>取得できた場合 true</returns>
        protected override bool Analyze(System.Xml.XmlDocument aDoc)
        {
            // Ordinary search results and category-leaf results have different root elements. This
            // flag records which root was found, so that leaf totals can add their extra count.
            bool use_category_parser = false;
            // Reset on every page so rows are written from row 0 again. The cumulative count lives
            // in m_searchcount_get.
            m_items_count = 0;
            // XML SearchResult
            System.Xml.XmlNode nodeSearchResult = aDoc.SelectSingleNode("/AuctionSearchResult");
            if (nodeSearchResult == null)
            {
                // Falls back to the category-leaf root when the search root is missing. If neither
                // root exists, the document is rejected before any row is written.
                nodeSearchResult = aDoc.SelectSingleNode("/AuctionCategoryLeaf");
                use_category_parser = true;
            }

            if (nodeSearchResult == null)
            {
                return false;
            }

            // 最大ページ数を取得
            if (m_maxpage == 0)
            {
                // Totals are read only while m_maxpage is 0, so later pages do not read them
                // again. For a leaf result with totalAuctions 120 and totalFAuctions 30 the total
                // becomes 150, and m_searchcount_total only ever grows.
                int totalResultsAvailable = XmlAttrInt(nodeSearchResult, "totalAuctions");
                if (use_category_parser)
                {
                    totalResultsAvailable += XmlAttrInt(nodeSearchResult, "totalFAuctions");
                }
                if (totalResultsAvailable > m_searchcount_total)
                {
                    m_searchcount_total = totalResultsAvailable;
                }

                // A zero totalPage is raised to one page, so m_maxpage never stays at 0. A 0 would
                // make the next page read the totals again.
                m_maxpage = XmlAttrInt(nodeSearchResult, "totalPage");
                if (m_maxpage == 0)
                {
                    m_maxpage = 1;
                }
            }

            // XML Items
            System.Xml.XmlNodeList nodeItems = nodeSearchResult.SelectNodes("item");

            // アイテムがない（最終ページの処理）
            if (nodeItems.Count == 0)
            {
                // 終了
                return false;
            }

            // XML Item
            foreach (System.Xml.XmlNode nodeItem in nodeItems)
            {
                // The column order is fixed and consumers read by position. Columns 0 to 27 are
                // the shared layout, and 28 to 36 are auction extras, so every row writes 37
                // values. Inserting or skipping a write shifts every later column.
                int col_idx = 0; // ※ XML解析失敗時は列ズレに注意）
                // A:mall_id 0
                m_items[col_idx++, m_items_count] = m_mall_id;
                // B:mall_name 1
                m_items[col_idx++, m_items_count] = m_mall_name;
                // C:general_id 2			内部ＩＤ（モールＩＤで区別）
                m_items[col_idx++, m_items_count] = ""; // ※ 今回は値なし
                // D:general_name 3			内部名称（ブランド検索専用／ネーム）
                m_items[col_idx++, m_items_count] = ""; // ※ 今回は値なし
                // E:shop_code 4
                m_items[col_idx++, m_items_count] = ""; // ※ 今回は値なし
                // F:shop_name 5
                m_items[col_idx++, m_items_count] = XmlNodeText(nodeItem, "title");
                // G:price 6
                m_items[col_idx++, m_items_count] = GetAuctionPrice(XmlNodeText(nodeItem, "price"));
                // H:seller_code	7
                m_items[col_idx++, m_items_count] = XmlNodeText(nodeItem, "seller/id");	// IDの方が安定
                // I:seller_name	8
                m_items[col_idx++, m_items_count] = ""; // ※ 今回は値なし
                // J:rate 9
                m_items[col_idx++, m_items_count] = ""; // ※ 今回は値なし
                // K:url 10
                m_items[col_idx++, m_items_count] = "http://ck.jp.ap.valuecommerce.com/servlet/referral?sid=YOUR_SID&pid=YOUR_PID&vc_url=" + HttpUtility.UrlEncode(XmlNodeText(nodeItem, "url"));
                // L:img 11
                m_items[col_idx++, m_items_count] = XmlNodeText(nodeItem, "img");
                // M:img_mobile 12
                m_items[col_idx++, m_items_count] = "0";
                // N:img_w 13
                m_items[col_idx++, m_items_count] = "0";
                // O:img_h 14
                m_items[col_idx++, m_items_count] = "0";
                // P:img_refund_type 15
                m_items[col_idx++, m_items_count] = "0";
                // Q:review_url 16
                m_items[col_idx++, m_items_count] = "";
                // R:recentry 17			真贋判定で失敗しないように文字型ですよ
                m_items[col_idx++, m_items_count] = "false"; // ※ 今回は値なし
                // S:comment_allowed 18	
                m_items[col_idx++, m_items_count] = "true";
                // T:reviewcount 19
                m_items[col_idx++, m_items_count] = "";
                // U:review_avarage 20
                m_items[col_idx++, m_items_count] = "";
                // V:tax_free 21
                m_items[col_idx++, m_items_count] = "";
                // X:free_shipping 23
                string memo = XmlNodeText(nodeItem, "option/freeshipping");
                // Any non-empty freeshipping option counts as free shipping. The column holds the
                // text true or false, not a boolean.
                if (string.IsNullOrEmpty(memo))
                {
                    m_items[col_idx++, m_items_count] = "false";
                }
                else
                {
                    m_items[col_idx++, m_items_count] = "true";
                }
                // Y:deferred_payment_allowed 24
                m_items[col_idx++, m_items_count] = "true";
                // Z:for_shippingfee_comparison 25
                m_items[col_idx++, m_items_count] = "0";
                // AA:postage_included 26
                m_items[col_idx++, m_items_count] = "0";
                // AB:mall_url 27
                m_items[col_idx++, m_items_count] = XmlNodeText(nodeItem, "url");
                // AC:end_time 28
                m_items[col_idx++, m_items_count] = XmlNodeText(nodeItem, "endtime");
                // 入札件数
                m_items[col_idx++, m_items_count] = XmlNodeText(nodeItem, "bids");
                // 即決価格
                m_items[col_idx++, m_items_count] = GetAuctionPrice(XmlNodeText(nodeItem, "bidorbuy"));
                // リザーブ
                m_items[col_idx++, m_items_count] = GetAuctionPrice(XmlNodeText(nodeItem, "reserved"));
                // セラーID
                m_items[col_idx++, m_items_count] = XmlNodeText(nodeItem, "seller/id");	// IDの方が安定

                // ストア出品
                memo = XmlNodeText(nodeItem, "option/store");
                // Store listings follow the same rule: a non-empty store option gives true and an
                // empty one gives false.
                if (string.IsNullOrEmpty(memo))
                {
                    m_items[col_idx++, m_items_count] = "false";
                }
                else
                {
                    m_items[col_idx++, m_items_count] = "true";
                }
                
                // 出品カタログ
                m_items[col_idx++, m_items_count] = XmlNodeText(nodeItem, "seller/itemlist");

                // 出品者レーティング
                m_items[col_idx++, m_items_count] = XmlNodeText(nodeItem, "seller/rating");

                // 終了時刻
                string endtime = XmlNodeText(nodeItem, "endtime").Replace(" ", "");
                // The spaces are removed first so the text fits the format exactly. A value that
                // does not match leaves the column empty.
                m_items[col_idx++, m_items_count] = EndTimeText(endtime, "M月d日H時m分");

                // 出品カテゴリ
                m_items[col_idx++, m_items_count] = "";

                // m_items_count serves both as the row index for the next item and as this page's
                // count, while m_searchcount_get keeps counting across pages.
                m_items_count++; // 取得件数加算
                m_searchcount_get++;
            }
            // Keeps the reported total at least as large as the number of rows actually read, for
            // example when the header total was smaller than this page's item count.
            if (m_items_count > m_searchcount_total)
            {
                m_searchcount_total = m_items_count;
            }

            // True means rows were added. False is returned both for an unrecognised document and
            // for a page with no items.
            return true;
        }

        public override bool IsMallPage(string aUrl)
        {
            // Only index 0 recognises pages, so all page analysis runs through a single instance.
            if (m_idx > 0)
            {
                return false;
            }
            // Accepts http or https and any host that has auctions as a whole label directly
            // before the site domain, with or without further labels in front.
            var reg = new System.Text.RegularExpressions.Regex(@"^https?://[^/]*\b(auctions)\.yahoo\.co\.jp/");
            var mat = reg.Match(aUrl);
            return mat.Success;
        }

        protected override bool IsItemPage(string aUrl, object aDoc)
        {
            // An item page must pass this URL pattern and also contain one of the two bid or
            // buy-now button texts in its HTML. An exception while reading the HTML makes the
            // method return false.
            var reg = new System.Text.RegularExpressions.Regex("^https?://page\\d*\\.auctions.yahoo.co.jp/jp/auction/\\w+");
            if (reg.IsMatch(aUrl))
            {
                try
                {
                    string strtext = HtmlDocumentInnerHtml(aDoc);
                    reg = new System.Text.RegularExpressions.Regex("入札はこちら");
                    if (reg.IsMatch(strtext))
                    {
                        return true;
                    }
                    reg = new System.Text.RegularExpressions.Regex("いますぐ落札");
                    if (reg.IsMatch(strtext))
                    {
                        return true;
                    }
                }
                catch
                {
                }
            }
            return false;
        }

        protected override bool IsGenrePage(string aUrl, object aDoc)
        {
            // Matches category list pages with or without the -leaf suffix. The numeric group is
            // the category ID that GetGenreIdFromUrl extracts with the same pattern.
            var reg = new System.Text.RegularExpressions.Regex(@"^https?://list[0-9]*\.auctions\.yahoo\.co\.jp/jp/([0-9]+)\-category(\-leaf)?\.html");
            var mat = reg.Match(aUrl);
            return mat.Success;
        }

        protected override bool IsSearchPage(string aUrl, object aDoc)
        {
            // Matches any URL on a numbered or plain search host whose path later contains the
            // word search.
            var reg = new System.Text.RegularExpressions.Regex(@"^https?://[^/]*\bsearch\d*\.auctions\.yahoo\.co\.jp/.*\bsearch");
            var mat = reg.Match(aUrl);
            if (mat.Success)
            {
                return true;
            }
            return false;
        }

        protected override bool GetGenreIdFromUrl(string aUrl, CSearchPageInfo aInfo)
        {
            // The leaf flag depends only on the URL text and is set even if the pattern below
            // fails. ProcSetParam uses the flag to choose the CategoryLeaf search.
            if (aUrl.Contains("-leaf.html"))
            {
                aInfo.ParamSet("LY_IS_LEAF", "1");
            }
            var reg = new System.Text.RegularExpressions.Regex(@"^https?://list[0-9]*\.auctions\.yahoo\.co\.jp/jp/([0-9]+)\-category(\-leaf)?\.html");
            var mat = reg.Match(aUrl);
            if (mat.Success)
            {
                // Group 1 holds the digits before -category. For a URL ending in
                // /jp/12345-category-leaf.html this stores 12345, and the leaf flag is also set.
                aInfo.ParamSet("LY_CATEGORY", mat.Groups[1].Value);
                return true;
            }
            return false;
        }

        public override string GetItemName(string aUrl, object aDoc)
        {
            // The trailing & lets each lazy [?&]name=(...)& pattern below capture a parameter even
            // when it is the last one in the query. For a URL ending in ?p=abc the text becomes
            // ?p=abc&, and p yields abc.
            var strtext = aUrl + "&";

            var keyword = "";
            // Search pages build the query from four URL parameters, each decoded as EUC-JP. p
            // gives the base words, va is appended, vo is wrapped in parentheses and each ve word
            // is prefixed with a minus, so p=a&va=b&vo=c&ve=d e gives a b (c) -d -e. An exception
            // keeps whatever has been built so far.
            if (IsSearchPage(aUrl, aDoc))
            {
                try
                {
                    // 対象URLからキーワード文字列を取得（キーワードのみ）
                    var reg = new System.Text.RegularExpressions.Regex("[\\?&]p=(?<1>.*?)&");
                    var mat = reg.Match(strtext);
                    if (mat.Success)
                    {
                        string enc = mat.Groups[1].Value;
                        keyword = HttpUtility.UrlDecode(enc, System.Text.Encoding.GetEncoding("euc-jp"));
                    }
                    // 対象URLからキーワード文字列を取得（所属するキーワード1）
                    reg = new System.Text.RegularExpressions.Regex("[\\?&]va=(?<1>.*?)&");
                    mat = reg.Match(strtext);
                    if (mat.Success)
                    {
                        string enc = mat.Groups[1].Value;
                        keyword += " " + HttpUtility.UrlDecode(enc, System.Text.Encoding.GetEncoding("euc-jp"));
                    }
                    // 対象URLからキーワード文字列を取得（OR）
                    reg = new System.Text.RegularExpressions.Regex("[\\?&]vo=(?<1>.*?)&");
                    mat = reg.Match(strtext);
                    // An empty vo is skipped, so no empty parentheses are added.
                    if (mat.Success)
                    {
                        string enc = mat.Groups[1].Value;
                        if (!string.IsNullOrEmpty(enc))
                        {
                            keyword += " (" + HttpUtility.UrlDecode(enc, System.Text.Encoding.GetEncoding("euc-jp")) + ")";
                        }
                    }
                    // 対象URLからキーワード文字列を取得（除外条件）
                    reg = new System.Text.RegularExpressions.Regex("[\\?&]ve=(?<1>.*?)&");
                    mat = reg.Match(strtext);
                    if (mat.Success)
                    {
                        string enc = mat.Groups[1].Value;
                        enc = HttpUtility.UrlDecode(enc, System.Text.Encoding.GetEncoding("euc-jp"));
                        // The exclusion value is split on single spaces and empty pieces are
                        // skipped, so doubled spaces never produce a bare minus.
                        var vals = enc.Split(' ');
                        for (var i = 0; i < vals.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(vals[i]))
                            {
                                keyword += " -" + vals[i];
                            }
                        }
                    }
                }
                catch
                {
                }
            }

            // 対象URLからキーワード文字列を取得（ジャンルページの場合）
            if (IsGenrePage(aUrl, aDoc))
            {
                try
                {
                    // On genre pages the decoded p value alone replaces any keyword built earlier.
                    // The other operators are ignored here.
                    var reg = new System.Text.RegularExpressions.Regex("[\\?&]p=(?<1>.*?)&");
                    var mat = reg.Match(strtext);
                    if (mat.Success)
                    {
                        keyword = mat.Groups[1].Value;
                        keyword = HttpUtility.UrlDecode(keyword, System.Text.Encoding.GetEncoding("euc-jp"));
                    }
                }
                catch
                {
                }
            }

            // 対象URLからキーワード文字列を取得（アイテムページの場合）
            if (IsItemPage(aUrl, aDoc))
            {
                try
                {
                    // Item pages try three sources in turn: the first strong element inside the
                    // breadcrumb container (under either of two element IDs), then the first h1,
                    // then the content of a meta element named keywords. The meta loop does not
                    // stop at the first match, so the last such element wins.
                    var text = "";
                    var rmk = HtmlDocumentGetElementById(aDoc, "TopSPathList1");
                    if (rmk == null)
                    {
                        rmk = HtmlDocumentGetElementById(aDoc, "CentSPathList1");
                    }
                    if (rmk != null)
                    {
                        var h1list = HtmlDocumentGetElementsByTagName(rmk, "strong");
                        if (HtmlElementCollectionCount(h1list) > 0)
                        {
                            text = HtmlElementInnerText(HtmlElementCollectionItem(h1list, 0));
                        }
                    }
                    if (string.IsNullOrEmpty(text))
                    {
                        var rmklist = HtmlDocumentGetElementsByTagName(aDoc, "h1");
                        if (rmklist != null && HtmlElementCollectionCount(rmklist) > 0)
                        {
                            text = HtmlElementInnerText(HtmlElementCollectionItem(rmklist, 0));
                        }
                    }
                    if (string.IsNullOrEmpty(text))
                    {
                        var rmklist = HtmlDocumentGetElementsByTagName(aDoc, "meta");
                        var num = HtmlElementCollectionCount(rmklist);
                        for (var i = 0; i < num; i++)
                        {
                            rmk = HtmlElementCollectionItem(rmklist, i);
                            if (HtmlElementGetAttribute(rmk, "name") == "keywords")
                            {
                                text = HtmlElementGetAttribute(rmk, "content");
                            }
                        }
                    }
                    // The keyword is replaced even when all three sources gave nothing, so an item
                    // page can yield an empty name.
                    keyword = text;
                }
                catch
                {
                }
            }
                
            // IgnoreCharacters runs on every path, including the empty result for a URL that
            // matches none of the page types.
            return IgnoreCharacters(keyword);
        }

        private string GetOptionAvailability(string aUrl, object aDoc)
        {
            // Returns 1 when uIv is on, in any letter case, on a search or genre page, and an
            // empty string otherwise. The two methods that follow work the same way for uSa and
            // delivery1.
            var freeword = "";
            if (IsSearchPage(aUrl, aDoc) || IsGenrePage(aUrl, aDoc))
            {
                // 対象URLから在庫ありを取得
                var reg = new System.Text.RegularExpressions.Regex("[\\?&]uIv=(?<1>.*?)&");
                var mat = reg.Match(aUrl + "&");
                if (mat.Success)
                {
                    string enc = mat.Groups[1].Value;
                    if (enc.ToLower() == "on")
                    {
                        freeword = "1";
                    }
                }
            }
            return freeword;
        }

        private string GetOptionDiscount(string aUrl, object aDoc)
        {
            var freeword = "";
            if (IsSearchPage(aUrl, aDoc) || IsGenrePage(aUrl, aDoc))
            {
                // 対象URLからキーワード文字列を取得（検索オプション割引商品）
                var reg = new System.Text.RegularExpressions.Regex("[\\?&]uSa=(?<1>.*?)&");
                var mat = reg.Match(aUrl + "&");
                if (mat.Success)
                {
                    string enc = mat.Groups[1].Value;
                    if (enc.ToLower() == "on")
                    {
                        freeword = "1";
                    }
                }
            }
            return freeword;
        }

        private string GetOptionFreeShipping(string aUrl, object aDoc)
        {
            var freeword = "";
            if (IsSearchPage(aUrl, aDoc) || IsGenrePage(aUrl, aDoc))
            {
                // 対象URLからキーワード文字列を取得（送料無料）
                var reg = new System.Text.RegularExpressions.Regex("[\\?&]delivery1=(?<1>.*?)&");
                var mat = reg.Match(aUrl + "&");
                if (mat.Success)
                {
                    string enc = mat.Groups[1].Value;
                    if (enc.ToLower() == "on")
                    {
                        freeword = "1";
                    }
                }
            }
            return freeword;
        }

        /// <summary>
        /// A store path in front of /search, with a query string present, is used first. Otherwise
        /// the storeid parameter of a search or genre page is used, and an empty string means
        /// neither was found.
        /// </summary>
        private string GetStoreID(string aUrl, object aDoc)
        {
            string store_id = "";
            // 対象URLから店舗IDを取得
            var reg = new System.Text.RegularExpressions.Regex(@"^https?://[^/]*\bshopping\.yahoo\.co\.jp/(.*)/search\b.*\?");
            var mat = reg.Match(aUrl);
            if (mat.Success)
            {
                store_id = mat.Groups[1].Value;
                return store_id;
            }

            // 対象URLから店舗IDを取得（検索ページまたはジャンルページの場合）
            if (IsSearchPage(aUrl, aDoc) || IsGenrePage(aUrl, aDoc))
            {
                reg = new System.Text.RegularExpressions.Regex("[\\?&]storeid=(?<1>.*?)&");
                mat = reg.Match(aUrl + "&");
                if (mat.Success)
                {
                    store_id = mat.Groups[1].Value;
                }
            }
            return store_id;
        }

        protected override bool GetParamsFromURL(string url, CSearchPageInfo info)
        {
            // A URL with no ? or with ? as its first character has no usable query. Each
            // name=value pair is stored as LY_ plus the upper-cased name, with the value decoded
            // as EUC-JP, and pairs with no = or an empty value are skipped. For
            // ?p=abc&auccat=0&s1= the keys set are LY_P=abc and LY_AUCCAT=0.
            if (url.IndexOf('?') <= 0)
            {
                return false;
            }
            string query = url.Substring(url.IndexOf('?') + 1);
            string[] paramlist1 = query.Split('&');
            foreach (var param in paramlist1)
            {
                string[] paramlist2 = param.Split('=');
                if (paramlist2.Length > 1 && !string.IsNullOrEmpty(paramlist2[1]))
                {
                    info.ParamSet("LY_" + paramlist2[0].ToUpper(), HttpUtility.UrlDecode(paramlist2[1], System.Text.Encoding.GetEncoding("euc-jp")));
                }
            }
            // Split always returns at least one element, so the result is true whenever a query
            // was found, even if no pair was stored.
            return (paramlist1.Length > 0);
        }

        protected override bool GetPankuzuFromDoc(object doc, CSearchPageInfo info)
        {
            // Finds the first line of the page text that contains オークション followed later by >. It
            // keeps the part from that word to the end of the line as the breadcrumb trail.
            var reg = new System.Text.RegularExpressions.Regex(@"[^\n\r]*(オークション[^\n\r]*>[^\n\r]*)[\n\r]");
            var mat = reg.Match(HtmlDocumentInnerText(doc));
            if (mat.Success)
            {
                string s = mat.Groups[1].Value;
                string[] paths = s.Split('>');
                int path_num = paths.Length;

                // Segment 0 is the root, and segment 1 is taken as the top-level category unless
                // it is the search-results label. For オークション > 本、雑誌 > 漫画 > 検索結果 the top word is
                // 本、雑誌, and because the last segment is the results label, LAST_CATWORD comes from
                // 漫画, the segment before it.
                if (path_num > 0 && !paths[1].Contains("検索結果"))
                {
                    info.ParamSet("LY_FIRST_CATWORD", paths[1].Trim());
                    if (paths[path_num - 1].Contains("検索結果"))
                    {
                        if (path_num > 2)
                        {
                            info.ParamSet("LAST_CATWORD", IgnoreCharacters(paths[path_num - 2]));
                        }
                    }
                    else
                    {
                        // Without the results label, the deepest segment itself becomes
                        // LAST_CATWORD.
                        if (path_num > 1)
                        {
                            info.ParamSet("LAST_CATWORD", IgnoreCharacters(paths[path_num - 1]));
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        protected override bool GetGParams(CSearchPageInfo info)
        {
            try
            {
                // Translates the LY_ keys gathered from the page into neutral G_ keys. p takes
                // priority over orp as the keyword, and norp is carried separately whichever of
                // them was used.
                if (!string.IsNullOrEmpty(info.ParamGet("LY_P")))
                {
                    info.ParamSet("G_KEYWORD", info.ParamGet("LY_P"));
                }
                else if (!string.IsNullOrEmpty(info.ParamGet("LY_ORP")))
                {
                    info.ParamSet("G_OR_KEYWORD", info.ParamGet("LY_ORP"));
                }
                if (!string.IsNullOrEmpty(info.ParamGet("LY_NORP")))
                {
                    info.ParamSet("G_NOR_KEYWORD", info.ParamGet("LY_NORP"));
                }
                string s;
                s = info.ParamGet("LY_FIRST_CATWORD");
                // The top breadcrumb word becomes its shared category number from the key map, or
                // 0 when the word is missing or unknown. The mapped value is stored as the map's
                // int, while the fallback is the string 0.
                if (!string.IsNullOrEmpty(s) && m_global_key_map.Contains(s))
                {
                    info.ParamSet("G_CATEGORY", m_global_key_map[s]);
                }
                else
                {
                    info.ParamSet("G_CATEGORY", "0");
                }
                // When a price type is present, only currentprice bounds are carried over, and
                // other types set no G_ price. Without a price type, the auction min and max
                // parameters are used.
                if (!string.IsNullOrEmpty(info.ParamGet("LY_PRICE_TYPE")))
                {
                    s = info.ParamGet("LY_PRICE_TYPE");
                    if (s == "currentprice")
                    {
                        if (!string.IsNullOrEmpty(info.ParamGet("LY_MIN")))
                        {
                            info.ParamSet("G_MIN_PRICE", info.ParamGet("LY_MIN"));
                        }
                        if (!string.IsNullOrEmpty(info.ParamGet("LY_MAX")))
                        {
                            info.ParamSet("G_MAX_PRICE", info.ParamGet("LY_MAX"));
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(info.ParamGet("LY_AUCMINPRICE")))
                    {
                        info.ParamSet("G_MIN_PRICE", info.ParamGet("LY_AUCMINPRICE"));
                    }
                    if (!string.IsNullOrEmpty(info.ParamGet("LY_AUCMAXPRICE")))
                    {
                        info.ParamSet("G_MAX_PRICE", info.ParamGet("LY_AUCMAXPRICE"));
                    }
                }
                // Each int.Parse below throws on a non-numeric value. The catch then returns
                // false, but G_ keys already set stay in aInfo.
                int type;
                if (!string.IsNullOrEmpty(info.ParamGet("LY_BUYNOW")))
                {
                    type = int.Parse(info.ParamGet("LY_BUYNOW"));
                    if (type == 1)
                    {
                        info.ParamSet("G_STATUS", "1");
                    }
                }
                if (!string.IsNullOrEmpty(info.ParamGet("LY_ISTATUS")))
                {
                    type = int.Parse(info.ParamGet("LY_ISTATUS"));
                    if (type == 1)
                    {
                        info.ParamSet("G_FLG_NEW", "1");
                    }
                }
                if (!string.IsNullOrEmpty(info.ParamGet("LY_ABATCH")))
                {
                    type = int.Parse(info.ParamGet("LY_ABATCH"));
                    if (type == 1)
                    {
                        info.ParamSet("G_ABATCH", "1");
                    }
                    else if (type == 2)
                    {
                        info.ParamSet("G_ABATCH", "2");
                    }
                }

                if (!string.IsNullOrEmpty(info.ParamGet("LY_PSTAGEFREE")))
                {
                    type = int.Parse(info.ParamGet("LY_PSTAGEFREE"));
                    if (type == 1)
                    {
                        info.ParamSet("G_FLG_FSHIP", "1");
                    }
                }
                // Sort field and direction combine into one number: cbids gives 1 ascending or 4
                // descending, end gives 2 or 5, and bid gives 3 or 6. Any o1 value other than d
                // counts as ascending, and without o1 no G_SORT is set. ProcSetGParam reverses
                // this mapping.
                if (!string.IsNullOrEmpty(info.ParamGet("LY_S1")))
                {
                    s = info.ParamGet("LY_S1");
                    if (s == "cbids")
                    {
                        if (!string.IsNullOrEmpty(info.ParamGet("LY_O1")))
                        {
                            s = info.ParamGet("LY_O1");
                            if (s == "d")
                            {
                                info.ParamSet("G_SORT", "4");
                            }
                            else
                            {
                                info.ParamSet("G_SORT", "1");
                            }
                        }
                    }
                    else if (s == "end")
                    {
                        if (!string.IsNullOrEmpty(info.ParamGet("LY_O1")))
                        {
                            s = info.ParamGet("LY_O1");
                            if (s == "d")
                            {
                                info.ParamSet("G_SORT", "5");
                            }
                            else
                            {
                                info.ParamSet("G_SORT", "2");
                            }
                        }
                    }
                    else if (s == "bid")
                    {
                        if (!string.IsNullOrEmpty(info.ParamGet("LY_O1")))
                        {
                            s = info.ParamGet("LY_O1");
                            if (s == "d")
                            {
                                info.ParamSet("G_SORT", "6");
                            }
                            else
                            {
                                info.ParamSet("G_SORT", "3");
                            }
                        }
                    }
                }
                if (!string.IsNullOrEmpty(info.ParamGet("LY_APG")))
                {
                    type = int.Parse(info.ParamGet("LY_APG"));
                    // The page number is stored as an int, not as text.
                    info.ParamSet("G_PAGE", type);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        public override int GetPriceHigh(string aUrl, object aDoc)
        {
            var price_info = "0";
            // Reads pt from a search or genre URL. The result is 0 when pt is absent or empty, and
            // also on any other page type.
            if (IsSearchPage(aUrl, aDoc) || IsGenrePage(aUrl, aDoc))
            {
                // 対象URLから上限価格を取得
                try
                {
                    var reg = new System.Text.RegularExpressions.Regex("[\\?&]pt=(?<1>.*?)&");
                    var mat = reg.Match(aUrl + "&");
                    if (mat.Success)
                    {
                        price_info = mat.Groups[1].Value;
                    }
                }
                catch
                {
                }
            }
            if (price_info == "")
            {
                return 0;
            }
            return int.Parse(price_info);
        }

        public override int GetPriceLow(string aUrl, object aDoc)
        {
            // Works like GetPriceHigh, but reads pf, the lower price bound.
            var price_info = "0";
            if (IsSearchPage(aUrl, aDoc) || IsGenrePage(aUrl, aDoc))
            {
                // 対象URLから下限価格を取得
                try
                {
                    var reg = new System.Text.RegularExpressions.Regex("[\\?&]pf=(?<1>.*?)&");
                    var mat = reg.Match(aUrl + "&");
                    if (mat.Success)
                    {
                        price_info = mat.Groups[1].Value;
                    }
                }
                catch
                {
                }
            }
            if (price_info == "")
            {
                return 0;
            }
            return int.Parse(price_info);
        }

        private string GetSortInfo(string aUrl, object aDoc)
        {
            var sortinfo = "";
            if (IsSearchPage(aUrl, aDoc) || IsGenrePage(aUrl, aDoc))
            {
                // 対象URLから並び替え法を取得
                try
                {
                    // X=2 gives +price and X=3 gives -price, and each also records
                    // m_sortmode_local. X=4 gives -sold and leaves the mode unchanged, and any
                    // other value gives an empty string.
                    var reg = new System.Text.RegularExpressions.Regex("[\\?&]X=(?<1>.*?)&");
                    var mat = reg.Match(aUrl + "&");
                    if (mat.Success)
                    {
                        switch (mat.Groups[1].Value)
                        {
                            case "2":
                                sortinfo = "+price";
                                m_sortmode_local = 2;
                                break;
                            case "3":
                                sortinfo = "-price";
                                m_sortmode_local = 1;
                                break;
                            case "4":
                                sortinfo = "-sold";
                                break;
                            default:
                                break;
                        }
                    }
                }
                catch
                {
                }
            }
            return sortinfo;
        }

        public override string GetCategoryID(string aUrl, object aDoc)
        {
            // Always returns an empty string for this marketplace, whatever the page.
            return "";
        }

        public override string GetCategoryWords(string aUrl, object aDoc)
        {
            string s = "";
            // Returns an empty string unless the breadcrumb list element exists.
            var pankuzu = HtmlDocumentGetElementById(aDoc, "YshpMdPankuz");
            if (pankuzu != null)
            {
                var lilist = HtmlDocumentGetElementsByTagName(pankuzu, "li");
                int listcount = HtmlElementCollectionCount(lilist);
                if (listcount > 0)
                {
                    // 先頭（検索ページでは先頭2件）は対象外
                    int first = 1;
                    if (IsSearchPage(aUrl, aDoc))
                    {
                        first = 2;
                    }
                    // Walks from the deepest item back towards the front and keeps the first word
                    // IsValidCategoryWord accepts. For the items top, 家電、AV、カメラ, 犬用 on a
                    // non-search page, 犬用 is rejected for its ending and 家電、AV、カメラ is chosen.
                    for (int i = listcount - 1; i >= first; i--)
                    {
                        string t = HtmlElementInnerText(HtmlElementCollectionItem(lilist, i)).Trim();
                        if (IsValidCategoryWord(t))
                        {
                            s = t;
                            break;
                        }
                    }
                }
                s = IgnoreCharacters(s);
                // Japanese commas become spaces and any brand name is appended after a space. The
                // final Trim removes that space when there is no brand.
                s = s.Replace("、", " ");
                s = s + " " + GetBrandName(aUrl, aDoc);
                s = s.Trim();
            }
            return s;
        }

        public override string GetLCategory(int gID)
        {
            // Picks the marketplace category ID for a shared number at this instance's index. An
            // unknown number, including 0, or an index beyond the entry's length gives an empty
            // string.
            if (m_local_id_map.Contains(gID))
            {
                var ids = (string[])m_local_id_map[gID];
                if (ids.Length > m_idx)
                {
                    return ids[m_idx];
                }
            }
            return "";
        }

        public override int GetGCategory(string aUrl, object aDoc)
        {
            // Only index 0 resolves a category, by looking up the category words in the key map.
            // The lookup needs an exact key match, and anything else gives 0.
            if (m_idx == 0)
            {
                string aucword = GetCategoryWords(aUrl, aDoc);
                if (!string.IsNullOrEmpty(aucword) && m_global_key_map.Contains(aucword))
                {
                    return (int)m_global_key_map[aucword];
                }
            }
            return 0;
        }

        private int GetBrandID(string aUrl, object aDoc)
        {
            var brand_info = "0";
            // Reads brandid from a search or genre URL. An absent or empty value gives 0, which
            // GetBrandName treats as no brand.
            if (IsSearchPage(aUrl, aDoc) || IsGenrePage(aUrl, aDoc))
            {
                // 対象URLからブランドIDを取得
                try
                {
                    var reg = new System.Text.RegularExpressions.Regex("[\\?&]brandid=(?<1>.*?)&");
                    var mat = reg.Match(aUrl + "&");
                    if (mat.Success)
                    {
                        brand_info = mat.Groups[1].Value;
                    }
                }
                catch
                {
                }
            }
            if (brand_info == "")
            {
                return 0;
            }
            return int.Parse(brand_info);
        }

        private string GetBrandName(string aUrl, object aDoc)
        {
            var bid = GetBrandID(aUrl, aDoc);
            if (bid == 0)
            {
                return "";
            }

            // Returns an empty string when there is no brand ID, no brand container, or no div
            // with class MdBg1 inside it.
            var aeBreadCrumb = HtmlDocumentGetElementById(aDoc, "YshpMdSearchBrandLimit");
            if (aeBreadCrumb == null)
                return "";

            var aeClassList = HtmlDocumentGetElementsByTagName(aeBreadCrumb, "div");
            int elmCount = HtmlElementCollectionCount(aeClassList);
            for (int i = 0; i < elmCount; i++)
            {
                var attrElm = HtmlElementCollectionItem(aeClassList, i);
                var clsnm = HtmlElementGetAttribute(attrElm, "className");
                if (clsnm == "MdBg1")
                {
                    // Takes the first MdBg1 div, turns its line breaks into spaces and deletes the
                    // text of every link inside it, so only the brand label text remains.
                    var resElm = HtmlElementCollectionItem(aeClassList, i);
                    var text = HtmlElementInnerText(resElm);
                    text = text.Replace("\r", "");
                    text = text.Replace("\n", " ");
                    var lkeylist = HtmlDocumentGetElementsByTagName(resElm, "a");
                    int elmCount2 = HtmlElementCollectionCount(lkeylist);
                    for (int j = 0; j < elmCount2; j++)
                    {
                        var key = HtmlElementInnerText(HtmlElementCollectionItem(lkeylist, j));
                        if (!string.IsNullOrEmpty(key))
                        {
                            text = text.Replace(key, "");
                        }
                    }
                    return text;
                }
            }
            return "";
        }

        public override string GetJanCode(string aUrl, object aDoc)
        {
            // Tries p elements with class jan, then p elements with class code, then the URL
            // itself. An empty result means no source produced a code.
            var text = GetJanCodeByClassname(aDoc, "p", "jan");
            if (string.IsNullOrEmpty(text))
            {
                text = GetJanCodeByClassname(aDoc, "p", "code");
            }
            if (string.IsNullOrEmpty(text))
            {
                text = GetJanCodeFromUrl(aUrl);
            }
            return text;
        }

        private string GetJanCodeByClassname(object node, string tagname, string classname)
        {
            // Only the first 13-digit run in each matching element is checked. If IsJanCode
            // rejects it, the search moves on to the next element rather than to a later run in
            // the same text.
            var reg = new System.Text.RegularExpressions.Regex(@"\b[0-9]{13}\b");
            object element;
            var divlist = HtmlDocumentGetElementsByTagName(node, tagname);
            int elmCount = HtmlElementCollectionCount(divlist);
            for (int i = 0; i < elmCount; i++)
            {
                element = HtmlElementCollectionItem(divlist, i);
                var clsnm = HtmlElementGetAttribute(element, "className");
                if (clsnm == classname)
                {
                    var text = HtmlElementInnerText(HtmlElementCollectionItem(divlist, i));
                    var mat = reg.Match(text);
                    if (mat.Success)
                    {
                        var jan = mat.Value;
                        if (IsJanCode(jan))
                        {
                            return jan;
                        }
                    }
                }
            }
            return "";
        }

        private string GetJanCodeFromUrl(string url)
        {
            // The URL is checked the same way: only its first 13-digit run, and only if IsJanCode
            // accepts it.
            var reg = new System.Text.RegularExpressions.Regex(@"\b[0-9]{13}\b");
            var mat = reg.Match(url);
            if (mat.Success)
            {
                var jan = mat.Value;
                if (IsJanCode(jan))
                {
                    return jan;
                }
            }
            return "";
        }

        private String GetAuctionPrice(string strprice)
        {
            // A null or empty price becomes 0. Otherwise the yen sign is trimmed from both ends
            // and commas are removed, so 1,200円 becomes 1200.
            if (string.IsNullOrEmpty(strprice))
            {
                return "0";
            }
            return strprice.Trim(new char[] { '円' }).Replace(",","");
        }

        public override bool ProcSetParam(CSearchPageInfo aInfo)
        {
            // The leaf flag from GetGenreIdFromUrl selects CategoryLeaf. Only the local path keeps
            // it, because ProcSetGParam sets Search on its own.
            if (!string.IsNullOrEmpty(aInfo.ParamGet("LY_IS_LEAF")))
            {
                aInfo.ParamSet("LY_SEARCH", "CategoryLeaf");
            }
            else
            {
                aInfo.ParamSet("LY_SEARCH", "Search");
            }
            // When ACTIVE_MALL equals this mall's ID, AnalyzeParam ran on one of this
            // marketplace's pages, so its own LY_ parameters are reused. Any other or missing
            // source goes through the neutral G_ keys.
            if (!string.IsNullOrEmpty(aInfo.ParamGet("ACTIVE_MALL")))
            {
                var fromid = aInfo.ParamGet("ACTIVE_MALL");
                if (fromid == m_mall_id)
                {
                    return ProcSetLParam(aInfo);
                }
            }
            return ProcSetGParam(aInfo);
        }

        private bool ProcSetGParam(CSearchPageInfo aInfo)
        {
            // A G_CATEGORY of "0" or "", or any number missing from the map, gives "". Index 0 then
            // searches without a category, while every other index drops out, so the keyword-only
            // search runs once.
            var buff = aInfo.ParamGet("G_CATEGORY");
            buff = GetLCategory(string.IsNullOrEmpty(buff) ? 0 : int.Parse(buff));
            if (string.IsNullOrEmpty(buff) || buff == "0")
            {
                if (m_idx > 0)
                {
                    return false;
                }
            }
            else
            {
                // This category value stops the request: the method returns false before any
                // keyword is set.
                if (buff == "ZZZ3396")
                {
                    return false;
                }
                aInfo.ParamSet("LY_CATEGORY", buff);
            }
            // Keyword priority is G_KEYWORD as an all-words search, then G_OR_KEYWORD as an
            // any-words search, then the deepest breadcrumb word as an any-words search. With none
            // of them, no request is built.
            buff = aInfo.ParamGet("G_KEYWORD");
            if (!string.IsNullOrEmpty(buff))
            {
                aInfo.ParamSet("LY_KEYWORD", buff);
                aInfo.ParamSet("LY_TYPE", "all");
            }
            else
            {
                buff = aInfo.ParamGet("G_OR_KEYWORD");
                if (!string.IsNullOrEmpty(buff))
                {
                    aInfo.ParamSet("LY_KEYWORD", buff);
                    aInfo.ParamSet("LY_TYPE", "any");
                }
                else
                {
                    buff = aInfo.ParamGet("LAST_CATWORD");
                    if (!string.IsNullOrEmpty(buff))
                    {
                        aInfo.ParamSet("LY_KEYWORD", buff);
                        aInfo.ParamSet("LY_TYPE", "any");
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            aInfo.ParamSet("LY_SEARCH", "Search");
            buff = aInfo.ParamGet("G_SORT");
            // Reverses the numbering made by GetGParams: 1 to 3 are cbids, end and bid ascending,
            // and 4 to 6 are the same fields descending. Any other value sets no sort.
            switch (buff)
            {
                case "1":
                    aInfo.ParamSet("LY_SORT", "cbids");
                    aInfo.ParamSet("LY_ORDER", "a");
                    break;
                case "2":
                    aInfo.ParamSet("LY_SORT", "end");
                    aInfo.ParamSet("LY_ORDER", "a");
                    break;
                case "3":
                    aInfo.ParamSet("LY_SORT", "bid");
                    aInfo.ParamSet("LY_ORDER", "a");
                    break;
                case "4":
                    aInfo.ParamSet("LY_SORT", "cbids");
                    aInfo.ParamSet("LY_ORDER", "d");
                    break;
                case "5":
                    aInfo.ParamSet("LY_SORT", "end");
                    aInfo.ParamSet("LY_ORDER", "d");
                    break;
                case "6":
                    aInfo.ParamSet("LY_SORT", "bid");
                    aInfo.ParamSet("LY_ORDER", "d");
                    break;
            }
            // ParamCopy passes the price bounds, flags and page along under the names the request
            // uses.
            aInfo.ParamCopy("G_MIN_PRICE", "PRICE_LOW");
            aInfo.ParamCopy("G_MAX_PRICE", "PRICE_HIGH");
            aInfo.ParamCopy("G_FLG_BUYNOW", "FLG_BUYNOW");
            aInfo.ParamCopy("G_FLG_NEW", "FLG_NEW");
            aInfo.ParamCopy("G_SUB", "ABATCH");
            aInfo.ParamCopy("G_FLG_FSHIP", "FLG_FSHIP");
            aInfo.ParamCopy("G_PAGE", "PAGE");
            return true;
        }

        private bool ProcSetLParam(CSearchPageInfo aParam)
        {
            // Only index 0 builds a request from the marketplace's own parameters, so the local
            // search runs once.
            if (m_idx > 0)
            {
                return false;
            }
            // Uses the same keyword priority as the neutral path, but reads the p, orp and
            // LAST_CATWORD keys directly.
            if (!string.IsNullOrEmpty(aParam.ParamGet("LY_P")))
            {
                aParam.ParamSet("LY_KEYWORD", aParam.ParamGet("LY_P"));
                aParam.ParamSet("LY_TYPE", "all");
            }
            else if (!string.IsNullOrEmpty(aParam.ParamGet("LY_ORP")))
            {
                aParam.ParamSet("LY_KEYWORD", aParam.ParamGet("LY_ORP"));
                aParam.ParamSet("LY_TYPE", "any");
            }
            else if (!string.IsNullOrEmpty(aParam.ParamGet("LAST_CATWORD")))
            {
                aParam.ParamSet("LY_KEYWORD", aParam.ParamGet("LAST_CATWORD"));
                aParam.ParamSet("LY_TYPE", "any");
            }
            else
            {
                return false;
            }
            string s = aParam.ParamGet("LY_AUCCAT");
            // The first of auccat, other_cat and which_cat that is set and is neither 0 nor the
            // literal other_cat becomes the category. If none qualifies, no category is sent.
            if (!string.IsNullOrEmpty(s) && s != "0" && s != "other_cat")
            {
                aParam.ParamSet("LY_CATEGORY", aParam.ParamGet("LY_AUCCAT"));
            }
            else
            {
                s = aParam.ParamGet("LY_OTHER_CAT");
                if (!string.IsNullOrEmpty(s) && s != "0" && s != "other_cat")
                {
                    aParam.ParamSet("LY_CATEGORY", aParam.ParamGet("LY_OTHER_CAT"));
                }
                else
                {
                    s = aParam.ParamGet("LY_WHICH_CAT");
                    if (!string.IsNullOrEmpty(s) && s != "0" && s != "other_cat")
                    {
                        aParam.ParamSet("LY_CATEGORY", aParam.ParamGet("LY_WHICH_CAT"));
                    }
                }
            }
            // Without a price type, both the auction price range and the bid-or-buy range are
            // carried over. With currentprice, min and max bound the current price; with
            // bidderbuyprice they bound the buy-now price; any other type sets no price.
            if (string.IsNullOrEmpty(aParam.ParamGet("LY_PRICE_TYPE")))
            {
                if (!string.IsNullOrEmpty(aParam.ParamGet("LY_AUCMINPRICE")))
                {
                    aParam.ParamSet("PRICE_LOW", aParam.ParamGet("LY_AUCMINPRICE"));
                }
                if (!string.IsNullOrEmpty(aParam.ParamGet("LY_AUCMAXPRICE")))
                {
                    aParam.ParamSet("PRICE_HIGH", aParam.ParamGet("LY_AUCMAXPRICE"));
                }
                if (!string.IsNullOrEmpty(aParam.ParamGet("LY_AUCMIN_BIDORBUY_PRICE")))
                {
                    aParam.ParamSet("LY_BUYNOW_LOW", aParam.ParamGet("LY_AUCMIN_BIDORBUY_PRICE"));
                }
                if (!string.IsNullOrEmpty(aParam.ParamGet("LY_AUCMAX_BIDORBUY_PRICE")))
                {
                    aParam.ParamSet("LY_BUYNOW_HIGH", aParam.ParamGet("LY_AUCMAX_BIDORBUY_PRICE"));
                }
            }
            else
            {
                s = aParam.ParamGet("LY_PRICE_TYPE");
                if (s == "currentprice")
                {
                    if (!string.IsNullOrEmpty(aParam.ParamGet("LY_MIN")))
                    {
                        aParam.ParamSet("PRICE_LOW", aParam.ParamGet("LY_MIN"));
                    }
                    if (!string.IsNullOrEmpty(aParam.ParamGet("LY_MAX")))
                    {
                        aParam.ParamSet("PRICE_HIGH", aParam.ParamGet("LY_MAX"));
                    }
                }
                else if (s == "bidderbuyprice")
                {
                    if (!string.IsNullOrEmpty(aParam.ParamGet("LY_MIN")))
                    {
                        aParam.ParamSet("LY_BUYNOW_LOW", aParam.ParamGet("LY_MIN"));
                    }
                    if (!string.IsNullOrEmpty(aParam.ParamGet("LY_MAX")))
                    {
                        aParam.ParamSet("LY_BUYNOW_HIGH", aParam.ParamGet("LY_MAX"));
                    }
                }
            }
            aParam.ParamCopy("LY_BUYNOW", "FLG_BUYNOW");
            // LY_ISTATUS is passed on only when it equals 1. The neighbouring flags are copied
            // whatever their value.
            if (aParam.ParamGet("LY_ISTATUS") == "1")
            {
                aParam.ParamCopy("LY_ISTATUS", "FLG_NEW");
            }
            aParam.ParamCopy("LY_ABATCH", "ABATCH");
            aParam.ParamCopy("LY_PSTAGEFREE", "FLG_FSHIP");
            // Sort field and order pass through unchanged here, unlike the numbered sort of the
            // neutral path.
            if (!string.IsNullOrEmpty(aParam.ParamGet("LY_S1")))
            {
                aParam.ParamSet("LY_SORT", aParam.ParamGet("LY_S1"));
            }
            if (!string.IsNullOrEmpty(aParam.ParamGet("LY_O1")))
            {
                aParam.ParamSet("LY_ORDER", aParam.ParamGet("LY_O1"));
            }
            aParam.ParamCopy("LY_APG", "PAGE");
            // Search options with no neutral equivalent are carried under their own LY_ names.
            aParam.ParamCopy("LY_LOC_CD", "LY_LOC_CODE");
            aParam.ParamCopy("LY_JPYPAYMENT", "LY_EZPYMT");
            aParam.ParamCopy("LY_LARGEIMG", "LY_FLG_LIMG");
            aParam.ParamCopy("LY_WRAPPINGICON", "LY_FLG_WRAP");
            aParam.ParamCopy("LY_THUMB", "LY_FLG_IMG");
            aParam.ParamCopy("LY_AFC", "LY_FLG_ATTN");
            aParam.ParamCopy("LY_GIFT_ICON", "LY_FLG_GIFT");
            return true;
        }

        public override void AnalyzeParam(string aURL, object aDoc, CSearchPageInfo aInfo)
        {
            // プロキシは処理しない
            if (m_idx != 0)
            {
                return;
            }
            // Pages from other sites are ignored and leave aInfo untouched.
            if (!IsMallPage(aURL))
            {
                return;
            }
            // The order matters, because the genre, URL and breadcrumb steps fill the LY_ keys
            // that GetGParams reads. The item name is written to G_KEYWORD first, and GetGParams
            // replaces it when the URL has a non-empty p.
            GetGenreIdFromUrl(aURL, aInfo);
            GetParamsFromURL(aURL, aInfo);
            GetPankuzuFromDoc(aDoc, aInfo);
            aInfo.ParamSet("G_KEYWORD", GetItemName(aURL, aDoc));
            GetGParams(aInfo);

            // Records the source so that ProcSetParam later chooses the local path for this mall.
            // It is set even when GetGParams returned false.
            aInfo.ParamSet("ACTIVE_MALL", m_mall_id);
        }


        // カテゴリーとして認めない語
        string[] mInvalidCategoryWords = new string[]
        {
            "メンズ","レディース","キッズ","ユニセックス","女子","男子","女の子","男の子","児童","児童全般","少女（小中学生）","少女（中高生、一般）",
            "少年（小中学生）","少年（中高生、一般）","青年（一般）","青年（中高年）","未就学","高校生","一般","各社シリーズ",
            "赤","白","目","足","箱","糸","型","丸型","乗り物","船","車",
            "関連グッズ","素材","加工品","調理品","食材",
            "オーダーメイド","セット","セット売り","トライアルセット","一式・フルセット","まとめ売り","詰め合わせ",
            "パーツ","部品","部品・パーツ","金具・パーツ","家庭","本体","周辺機器","アクセサリー","付属品・アクセサリー",
            "ハードウエア","メンテナンス用品","用紙","お祝い","お見舞い","リース","飾り","道具","内装","内装品",
            "教則アイテム","備品","設備、備品","地域限定","世界","国内","海外","ヨーロッパ","アジア","中国","タイ"
        };

        // カテゴリーとして認められるかどうかを判定する。
        private bool IsValidCategoryWord(string aWord)
        {
            // Rejects words that contain その他, end in ～, 用 or 向け, or equal a listed word after
            // trimming. For example, 犬用 fails on its ending and 一般 fails on the list, while 家電
            // passes.
            var str = aWord.Trim();
            if (str.IndexOf("その他") >= 0) return false;
            if (str.EndsWith("～")) return false;
            if (str.EndsWith("用")) return false;
            if (str.EndsWith("向け")) return false;
            if (Array.IndexOf(mInvalidCategoryWords, str) >= 0) return false;
            return true;
        }

        /// <summary>
        /// Static tables shared by every instance and built by the first constructor.
        /// </summary>
        static private System.Collections.Hashtable m_local_id_map;
        static private System.Collections.Hashtable m_global_key_map;

        // 業者番号
        private int m_idx = 0;
        /// <summary>
        /// Next index to hand out. It is shared across instances and cycled from 0 to 5 by the
        /// constructor.
        /// </summary>
        static private int m_idx_counter = 0;

    }
}
