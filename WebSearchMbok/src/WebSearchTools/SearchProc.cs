/*
 * Adapts the shared search base to one mall: it turns the generic G_* search parameters into LM_*
 * query parameters, parses the mall's XML API response into the column-per-item m_items table, and
 * recognises the mall's item, category and search URLs so parameters can be read back from a page.
 * Instances are numbered 0 to 5 in rotation through a static counter. Instance 0 does all page
 * recognition and genre lookup. Instances above 0 only run searches for the extra local category
 * ids that some global categories map to, and they wait one second first. The two lookup tables
 * are static and are filled by the first constructor call.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Xml;
using System.Threading;

namespace WebSearchTools
{
    public class SearchProc : CSearchBase
    {
        /// <summary>
        /// Maps a global category number to up to three local category id strings; the instance's
        /// m_idx picks which entry of the array it uses.
        /// </summary>
        private static Hashtable m_local_id_map;
        /// <summary>
        /// Maps a genre label read from a page to a global category number; several labels share a
        /// number, so the mapping is many-to-one.
        /// </summary>
        private static Hashtable m_global_key_map;
        /// <summary>
        /// Rotation slot of this instance, from 0 to 5; it selects the local category id in
        /// GetLCategory and decides which duties the instance performs.
        /// </summary>
        private int m_idx;
        /// <summary>
        /// Shared source of m_idx; it is read, then incremented, then reset once it passes 5.
        /// </summary>
        private static int m_idx_counter;

        /// <summary>
        /// Returns the base class's item array itself, so the caller sees the rows that Analyze has
        /// filled.
        /// </summary>
        public override string[,] prop_items
        {
            get { return m_items; }
        }

        public override int prop_items_count
        {
            get { return m_items_count; }
        }

        /// <summary>
        /// Mall name, URL and id come from the assembly's string resources, so a different resource
        /// file retargets the class.
        /// </summary>
        public SearchProc() : base()
        {
            m_mall_name = WebSearchMbok.Resource.MALL_NAME;
            m_mall_url = WebSearchMbok.Resource.URL;
            m_mall_id = WebSearchMbok.Resource.MALL_ID;
            // Trace: the first instance gets 0 and the counter becomes 1; the sixth gets 5 and the
            // counter becomes 6, which resets to 0, so the seventh gets 0 again.
            m_idx = m_idx_counter++;
            if (m_idx_counter > 5) m_idx_counter = 0;
            // The maps are built only while still null, so every later instance reuses the tables
            // built by the first one.
            if (m_local_id_map == null)
            {
                m_local_id_map = new Hashtable();
                m_local_id_map.Add(1, new string[] { "500000650" });
                m_local_id_map.Add(2, new string[] { "500000000" });
                m_local_id_map.Add(3, new string[] { "1100000001" });
                m_local_id_map.Add(4, new string[] { "1000000001", "900000223" });
                m_local_id_map.Add(5, new string[] { "1500000001" });
                m_local_id_map.Add(6, new string[] { "900000000", "900000030", "700000071" });
                m_local_id_map.Add(7, new string[] { "700000000" });
                m_local_id_map.Add(8, new string[] { "800000702" });
                m_local_id_map.Add(9, new string[] { "800000701" });
                m_local_id_map.Add(10, new string[] { "100000001", "200000001", "200000438" });
                m_local_id_map.Add(11, new string[] { "300000001", "300000171" });
                m_local_id_map.Add(12, new string[] { "400000001" });
                m_local_id_map.Add(13, new string[] { "300000172", "1400000001" });
                // ZZZ3396 acts as a marker; ProcSetGParam refuses to search when it resolves to
                // this value.
                m_local_id_map.Add(14, new string[] { "ZZZ3396" });
                m_local_id_map.Add(15, new string[] { "1200000001" });
                m_local_id_map.Add(16, new string[] { "1200000051" });
                m_local_id_map.Add(17, new string[] { "1300000001" });
                m_local_id_map.Add(18, new string[] { "600000001" });
                m_local_id_map.Add(19, new string[] { "800000001" });
                m_local_id_map.Add(20, new string[] { "ZZZ3396" });
                m_local_id_map.Add(21, new string[] { "ZZZ3396" });
                m_local_id_map.Add(22, new string[] { "ZZZ3396" });
            }

            if (m_global_key_map == null)
            {
                m_global_key_map = new Hashtable();
                m_global_key_map.Add("PC/周辺機器", 1);
                m_global_key_map.Add("家電/AV", 2);
                m_global_key_map.Add("CD/DVD/ビデオ", 3);
                m_global_key_map.Add("本/雑誌", 4);
                m_global_key_map.Add("アニメ/コミック/キャラクター", 4);
                m_global_key_map.Add("グルメ/ドリンク", 5);
                m_global_key_map.Add("おもちゃ", 6);
                m_global_key_map.Add("ゲーム本体/ソフト", 6);
                m_global_key_map.Add("トレーディングカード", 6);
                m_global_key_map.Add("コレクション", 7);
                m_global_key_map.Add("レジャー/スポーツ", 8);
                m_global_key_map.Add("自動車/バイク", 9);
                m_global_key_map.Add("ブランド", 10);
                m_global_key_map.Add("女性ファッション", 10);
                m_global_key_map.Add("男性ファッション", 10);
                m_global_key_map.Add("女性アクセ/時計", 11);
                m_global_key_map.Add("男性アクセ/時計", 11);
                m_global_key_map.Add("キッズ/ベビー", 12);
                m_global_key_map.Add("香水/コスメ/ネイル", 13);
                m_global_key_map.Add("ヘルス/ビューティー", 13);
                m_global_key_map.Add("医薬品・コンタクト・介護", 13);
                m_global_key_map.Add("美容・コスメ・香水", 13);
                m_global_key_map.Add("インテリア/ライフ", 15);
                m_global_key_map.Add("タレントグッズ", 17);
                m_global_key_map.Add("チケット/金券", 18);
                m_global_key_map.Add("趣味/カルチャー", 19);
            }
        }

        ~SearchProc()
        {

        }

        public override string GetMallName()
        {
            return m_mall_name;
        }

        /// <summary>
        /// int.Parse throws FormatException if the MALL_ID resource is not numeric.
        /// </summary>
        public override int GetMallID()
        {
            return int.Parse(m_mall_id);
        }

        public override Image GetImageIcon()
        {
            // Uses the ICON2 bitmap; the ICON resource is not read here.
            return WebSearchMbok.Resource.ICON2;
        }

        /// <summary>
        /// Example: gID 6 gives "900000000" for m_idx 0 and "900000030" for m_idx 1, but "" for
        /// m_idx 3 because the array has only three entries. A gID missing from the map, such as 0,
        /// also gives "".
        /// </summary>
        public override String GetLCategory(int gID)
        {
            if (m_local_id_map.Contains(gID))
            {
                string[] ca_id = (string[])m_local_id_map[gID];
                if (ca_id.Length > m_idx) return ca_id[m_idx];
            }
            return "";
        }

        /// <summary>
        /// Only instance 0 resolves genres. The label returned by the base GetCategoryWords must
        /// match a key exactly, otherwise the result is 0.
        /// </summary>
        public override int GetGCategory(string aUrl, object aDoc)
        {
            if (m_idx == 0)
            {
                string genre = GetCategoryWords(aUrl, aDoc);
                if (!string.IsNullOrEmpty(genre) && m_global_key_map.Contains(genre))
                {
                    return (int)m_global_key_map[genre];
                }
            }
            return 0;
        }

        /// <summary>
        /// The delay runs only after parameters were set successfully, so secondary instances that
        /// have nothing to search return at once.
        /// </summary>
        public override bool ProcSetParam(CSearchPageInfo aInfo)
        {
            bool bRet = ProcSetGParam(aInfo);
            if (bRet && m_idx > 0) Thread.Sleep(1000); //同一URLへの負荷分散
            return bRet;
        }

        private bool ProcSetLParam(CSearchPageInfo aParam)
        {
            if (m_idx > 0) return false;
            if (string.IsNullOrEmpty(aParam.ParamGet("LR_G")) && string.IsNullOrEmpty(aParam.ParamGet("LR_TZ")) &&
                string.IsNullOrEmpty(aParam.ParamGet("LR_CATEGORY")) && string.IsNullOrEmpty(aParam.ParamGet("LR_SITEM"))) return false;

            string f = aParam.ParamGet("LR_F");
            switch (f)
            {
                case "O":
                    aParam.ParamSet("LR_TYPE", f);
                    aParam.ParamCopy("LR_SITEM", "LR_KEYWORD");
                    break;
                default:
                    aParam.ParamCopy("LR_SITEM", "LR_KEYWORD");
                    break;
            }
            aParam.ParamCopy("LR_NITEM", "LR_NOR_KEYWORD");
            aParam.ParamCopy("LR_G", "LR_CATEGORY");
            aParam.ParamCopy("LR_TZ", "LR_CATEGORY");
            aParam.ParamCopy("LR_MIN", "PRICE_LOW");
            aParam.ParamCopy("LR_MAX", "PRICE_HIGH");

            f = aParam.ParamGet("LR_E");
            if (f == "1") aParam.ParamSet("FLG_BUYNOW", f);
            aParam.ParamCopy("LR_K", "FLG_NEW");
            f = aParam.ParamGet("LR_SUB");
            switch (f)
            {
                case "4": aParam.ParamSet("LR_ABATCH", "1"); break;
                case "3": aParam.ParamSet("LR_ABATCH", "2"); break;
                case "2": aParam.ParamSet("LR_ABATCH", "3"); break;
            }
            aParam.ParamCopy("LR_S", "LR_SORT");
            f = aParam.ParamGet("LR_P");
            if (string.IsNullOrEmpty(f) || f == "0") aParam.ParamSet("PAGE", "1");
            else aParam.ParamCopy("LR_P", "PAGE");            
            return true;
     }

        /// <summary>
        /// Fills the LM_* parameters from the G_* ones. A false result means this instance should
        /// not search.
        /// </summary>
        private bool ProcSetGParam(CSearchPageInfo aInfo)
        {
            string s = aInfo.ParamGet("G_CATEGORY");
            // A missing G_CATEGORY counts as no category; any other value must be numeric.
            s = GetLCategory(string.IsNullOrEmpty(s) ? 0 : int.Parse(s));
            // With no local category, instance 0 still searches by keyword alone, while higher
            // instances have nothing extra to search and stop.
            if (string.IsNullOrEmpty(s) || s == "0")
            {
                if (m_idx > 0) return false;
            }
            else
            {
                if (s == "ZZZ3396") return false;
                aInfo.ParamSet("LM_CATEGORY", s);
            }

            // A keyword is required. G_KEYWORD wins, LAST_CATWORD is the fallback, and if both are
            // empty no search is made.
            s = aInfo.ParamGet("G_KEYWORD");
            if (!string.IsNullOrEmpty(s))
            {
                aInfo.ParamSet("LM_KEYWORD", s);
            }
            else
            {
                s = aInfo.ParamGet("LAST_CATWORD");
                if (!string.IsNullOrEmpty(s))
                {
                    aInfo.ParamSet("LM_KEYWORD", s);
                }
                else
                {
                    return false;
                }
            }

            // Maps the sort choice to a sort key and an optional order flag. Cases 1/4, 2/5 and
            // 3/6 use the same key, and LM_ORDER "1" is set only for 1, 5 and 6. Any other value
            // leaves both parameters unset.
            s = aInfo.ParamGet("G_SORT");
            switch (s)
            {
                case "1":
                    aInfo.ParamSet("LM_SORT", "p");
                    aInfo.ParamSet("LM_ORDER", "1");
                    break;
                case "2":
                    aInfo.ParamSet("LM_SORT", "d");
                    break;
                case "3":
                    aInfo.ParamSet("LM_SORT", "b");
                    break;
                case "4":
                    aInfo.ParamSet("LM_SORT", "p");
                    break;
                case "5":
                    aInfo.ParamSet("LM_SORT", "d");
                    aInfo.ParamSet("LM_ORDER", "1");
                    break;
                case "6":
                    aInfo.ParamSet("LM_SORT", "b");
                    aInfo.ParamSet("LM_ORDER", "1");
                    break;
            }
            // The page number is passed through unchanged.
            aInfo.ParamCopy("G_PAGE", "PAGE");
            return true;
        }

        /// <summary>
        /// Resets paging so that the next Analyze reads the totals again. URLs are encoded as UTF-8
        /// and pages are decoded as EUC-JP, with 50 items per page.
        /// </summary>
        public override void AnalyzeInit()
        {
            m_maxpage = 0;
            m_page = 1;
            m_initurl = WebSearchMbok.Resource.URL;
            m_enc_url = "UTF-8";
            m_enc_page = "euc-jp";
            m_pagemode = true;
            m_itemsperpage = 50;
        }

        /// <summary>
        /// Returns false when the root apiResponse node is missing or the page lists no items.
        /// m_items_count is reset on every call, so the table only holds the current page.
        /// </summary>
        protected override bool Analyze(XmlDocument aDoc)
        {
            XmlNode node;
            XmlNodeList ns;
            int i, itemCount, page_no;
            bool bLast = false;

            m_items_count = 0;
            node = aDoc.SelectSingleNode("apiResponse");
            if (node == null) return false;

            // The totals are read only while m_maxpage is still 0, which means once per search
            // after AnalyzeInit. Forcing 0 up to 1 stops the block from running again when the
            // response reports no pages.
            if (m_maxpage == 0)
            {
                itemCount = XmlNodeInt(node, "results/result/itemSearchResult/itemCount");
                // Keeps the largest reported item count, so a smaller count never lowers the
                // total.
                if (itemCount > m_searchcount_total)
                {
                    m_searchcount_total = itemCount;
                }
                m_maxpage = XmlNodeInt(node, "results/result/itemSearchResult/totalPage");
                page_no = XmlNodeInt(node, "results/result/itemSearchResult/currentPage");
                // bLast can be set only on this first read, when the first page is also the last
                // one.
                if (m_maxpage == page_no) bLast = true;
                if (m_maxpage == 0) m_maxpage = 1;
            }
            
            ns = node.SelectNodes("itemList/item");
            if (ns.Count == 0) return false;
            // Each item fills one column. The row index i follows the order of the assignments,
            // giving rows 0 to 36, so adding or removing a line shifts every later row.
            foreach (XmlNode n in ns)
            {
                i = 0;

                m_items[i++, m_items_count] = m_mall_id;
                m_items[i++, m_items_count] = m_mall_name;

                m_items[i++, m_items_count] = "";     // 商品説明
                m_items[i++, m_items_count] = "";     // カテゴリ
                m_items[i++, m_items_count] = "";    // 画像商品説明

                m_items[i++, m_items_count] = XmlNodeText(n, "title");
                m_items[i++, m_items_count] = XmlNodeText(n, "price");
                m_items[i++, m_items_count] = "";   // 単位
                m_items[i++, m_items_count] = "";    // サイズ
                m_items[i++, m_items_count] = "";   // ポイント

                m_items[i++, m_items_count] = XmlNodeText(n, "url");
                m_items[i++, m_items_count] = XmlNodeText(n, "thumbnailUrl");
                m_items[i++, m_items_count] = "0";
                m_items[i++, m_items_count] = "0";
                m_items[i++, m_items_count] = "0";
                m_items[i++, m_items_count] = "0";
                m_items[i++, m_items_count] = "";    // タイムセール
                m_items[i++, m_items_count] = "false";
                m_items[i++, m_items_count] = "true";
                m_items[i++, m_items_count] = "";   // 決済方法
                m_items[i++, m_items_count] = "";    // 送料添付
                m_items[i++, m_items_count] = "";
                m_items[i++, m_items_count] = "false";
                m_items[i++, m_items_count] = "true";   // 送料無料
                m_items[i++, m_items_count] = "0";  // men
                m_items[i++, m_items_count] = "0";  // women
                m_items[i++, m_items_count] = XmlNodeText(n, "url");  // レビュー

                // 有効期限
                XmlNode ltNode = n.SelectSingleNode("limit");
                string msg;
                TimeSpan ts = new TimeSpan();
                // The unit attribute picks both the display suffix and the time span. Example:
                // limit "3" with unit "hour" gives "3時間" and a 3-hour span. Any other unit appends
                // "-" and uses a zero span. For min, hour and day, non-numeric limit text makes
                // int.Parse throw.
                switch (XmlAttrStr(ltNode, "unit"))
                {
                    case "min":
                        msg = XmlNodeText(n, "limit") + "分";
                        ts = new TimeSpan(0, 0, int.Parse(XmlNodeText(n, "limit")), 0);
                        break;
                    case "hour":
                        msg = XmlNodeText(n, "limit") + "時間";
                        ts = new TimeSpan(0, int.Parse(XmlNodeText(n, "limit")), 0, 0);
                        break;
                    case "day":
                        msg = XmlNodeText(n, "limit") + "日";
                        ts = new TimeSpan(int.Parse(XmlNodeText(n, "limit")), 0, 0, 0);
                        break;
                    default:
                        msg = XmlNodeText(n, "limit") + "-";
                        ts = new  TimeSpan(0, 0, 0, 0);
                        break;
                }

                m_items[i++, m_items_count] = msg;
                m_items[i++, m_items_count] = "0";    // 残り時間秒数
                m_items[i++, m_items_count] = "0";
                m_items[i++, m_items_count] = "0";
                m_items[i++, m_items_count] = "";   // ジャンル
                m_items[i++, m_items_count] = "false";    // 割引率%表示
                m_items[i++, m_items_count] = "";   // 最小送料
                m_items[i++, m_items_count] = "";   // >0:商品購入まで書く
                // The end time is the current local time plus the span, so with the default unit
                // it is simply now.
                m_items[i++, m_items_count] = DateTime.Now.Add(ts).ToString("yyyy/MM/dd HH:mm");  // 販売終了日時
                m_items[i++, m_items_count] = "";  // 在庫なら 0、
                m_items_count++;
                // m_searchcount_get is not reset in this method, so it counts across pages.
                m_searchcount_get++;
            }
            // When a single page holds everything, the total is replaced by the number of items
            // actually collected.
            if (bLast) m_searchcount_total = m_searchcount_get;
            return true;
        }

        /// <summary>
        /// The pattern accepts http or https with any host that ends in the mall's www host after a
        /// word boundary, for example "a.www…" but not "xwww…".
        /// </summary>
        public override bool IsMallPage(string aUrl)
        {
            if (m_idx > 0) return false;

            // The same host pattern prefixes the item, category and search checks below, each
            // adding its own path.
            Regex regex = new Regex(@"^https?://[^/]*\b(www)\.mbok\.jp/");
            Match match = regex.Match(aUrl);
            return match.Success;
        }

        protected override bool IsItemPage(string aUrl, object aDoc)
        {
            if (m_idx > 0) return false;

            Regex regex = new Regex(@"^https?://[^/]*\b(www)\.mbok\.jp/item/item_");
            Match match = regex.Match(aUrl);
            return match.Success;
        }

        protected override bool IsGenrePage(string aUrl, object aDoc)
        {
            if (m_idx > 0) return false;

            Regex regex = new Regex(@"^https?://[^/]*\b(www)\.mbok\.jp/category/categ_");
            Match match = regex.Match(aUrl);
            return match.Success;
        }

        protected override bool IsSearchPage(string aUrl, object aDoc)
        {
            if (m_idx > 0) return false;

            Regex regex = new Regex(@"^https?://[^/]*\b(www)\.mbok\.jp/_l\?");
            Match match = regex.Match(aUrl);
            return match.Success;
        }

        /// <summary>
        /// The title text comes from the first title element in the page HTML. Only a non-empty
        /// title has the fixed site-name suffix removed.
        /// </summary>
        public override string GetItemName(string aUrl, object aDoc)
        {
            if (!IsItemPage(aUrl, aDoc)) return "";

            string html = HtmlDocumentInnerHtml(aDoc);
            string sRet = IsRegMatchValue(html, @"\<title\s*?.*?\>(?<1>.*?)\</title\s*?\>");
            if (sRet != "")
            {
                sRet = sRet.Replace(" - モバオク", ""); 
            }
            return sRet;
        }

        /// <summary>
        /// The steps run in a fixed order: URL category, query parameters, breadcrumb, then the
        /// item name as G_KEYWORD. ACTIVE_MALL is set last, only after a mall page was recognised
        /// by instance 0.
        /// </summary>
        public override void AnalyzeParam(string aURL, object aDoc, CSearchPageInfo aInfo)
        {
            if (m_idx != 0) return;

            if (!IsMallPage(aURL)) return;

            GetGenreIdFromUrl(aURL, aInfo);
            GetParamsFromURL(aURL, aInfo);
            GetPankuzuFromDoc(aDoc, aInfo);
            aInfo.ParamSet("G_KEYWORD", GetItemName(aURL, aDoc));

            GetGParams(aInfo);

            aInfo.ParamSet("ACTIVE_MALL", m_mall_id);
        }

        protected override bool GetGenreIdFromUrl(string aUrl, CSearchPageInfo aInfo)
        {
            // http://www.mbok.jp/item/item_19278489.html
            Regex regex = new Regex(@"^https?://[^/]*\bwww\.mbok\.jp/item/item_([\d]+)\.");
            // Trace: item_19278489.html stores "19278489" in LM_CATEGORY, so the item number is
            // what gets stored here.
            Match match = regex.Match(aUrl);
            if (match.Success)
            {
                aInfo.ParamSet("LM_CATEGORY", match.Groups[1].Value);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Example: "…?CLOSEHOUR=100&amp;CM=5" gives LM_CLOSEHOUR "100" and LM_CM "5".
        /// </summary>
        protected override bool GetParamsFromURL(string url, CSearchPageInfo info)
        {
            // ?CLOSEHOUR=100&CM=5
            if (url.IndexOf('?') <= 0) return false;
            // IndexOf returns -1 when there is no '?' and 0 when the URL starts with one; both
            // cases stopped above.
            string pr = url.Substring(url.IndexOf('?') + 1);
            string[] tmp = pr.Split('&');
            foreach (string x in tmp)
            {
                // Pairs without a value, such as "a=", are skipped. In "a=b=c" only "b" is kept.
                // Keys are upper-cased and values are URL-decoded as Shift_JIS.
                string[] y = x.Split('=');
                if (y.Length > 1 && !string.IsNullOrEmpty(y[1]))
                {
                    info.ParamSet("LM_" + y[0].ToUpper(), System.Web.HttpUtility.UrlDecode(y[1], System.Text.Encoding.GetEncoding("shift_jis")));
                }
            }
            // Split always yields at least one element, so true here means only that a query
            // string was present.
            return tmp.Length > 0;
        }

        /// <summary>
        /// There is no breadcrumb parsing, and AnalyzeParam ignores this result.
        /// </summary>
        protected override bool GetPankuzuFromDoc(object doc, CSearchPageInfo info)
        {
            return false;
        }

        /// <summary>
        /// There is no extra global-parameter step here, and AnalyzeParam ignores this result.
        /// </summary>
        protected override bool GetGParams(CSearchPageInfo info)
        {
            return false;           
        }
    }
}
