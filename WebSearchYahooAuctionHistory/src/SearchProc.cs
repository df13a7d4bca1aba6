/*
 * Runs one slot of a search against an auction-history source. The constructor gives each instance
 * a rotating slot number from 0 to 5 and fills two shared lookup tables on first use. ProcSetParam
 * turns the caller's global category and keyword into this source's CATEGORY and KEYWORD
 * parameters, and Analyze parses each XML response page into the inherited item table. A global
 * category can map to two local IDs, and the slot number picks which one an instance sends, so
 * instances with different slots cover each ID between them. AnalyzeInit has to run before the
 * first Analyze, because its zeroed page count is what makes Analyze read the result totals.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Xml;
using System.Web;

namespace WebSearchTools
{
    public class SearchProc : CSearchBase
    {
        /// <summary>
        /// Shared by all instances: global category number → array of local category IDs. The array
        /// position is the slot (m_idx) that uses that ID.
        /// </summary>
        private static Hashtable m_local_id_map;
        /// <summary>
        /// Shared category name → global number table used by GetGCategory. Several names share a
        /// number (3, 4 and 15), and those are the numbers whose local entries hold two IDs.
        /// </summary>
        private static Hashtable m_global_key_map;
        /// <summary>
        /// Slot of this instance, from 0 to 5, fixed at construction; it picks the local ID and
        /// gates the slot-0-only behaviour.
        /// </summary>
        private int m_idx;
        /// <summary>
        /// Next slot to hand out; being static, it counts across all instances.
        /// </summary>
        private static int m_idx_counter;

        /// <summary>
        /// Returns the inherited table itself, so callers see rows filled by Analyze in place.
        /// </summary>
        public override string[,] prop_items { get { return m_items; } }
        public override int prop_items_count { get { return m_items_count; } }

        public SearchProc()
        {
            m_mall_name = WebSearchYahooAuctionHistory.Resource.MALL_NAME;
            m_mall_url = WebSearchYahooAuctionHistory.Resource.URL;
            m_mall_id = WebSearchYahooAuctionHistory.Resource.MALL_ID;

            if (m_idx_counter <= 0)
            {
                m_idx_counter = 0;
            }
            // Hands out 0,1,…,5 and then wraps. The sixth instance takes slot 5, the counter
            // reaches 6 > 5 and resets, so the seventh instance gets slot 0 again.
            m_idx = m_idx_counter++;
            if (m_idx_counter > 5)
            {
                m_idx_counter = 0;
            }

            //AuctionIDマップ初期化
            if (m_local_id_map == null)
            {
                // Built only on the first construction; later instances reuse the same table.
                m_local_id_map = new Hashtable();
                m_local_id_map.Add(1, new string[] { "23336" });
                m_local_id_map.Add(2, new string[] { "23632" });
                m_local_id_map.Add(3, new string[] { "22152", "21964" });
                m_local_id_map.Add(4, new string[] { "21600", "20060" });
                m_local_id_map.Add(5, new string[] { "23976" });
                m_local_id_map.Add(6, new string[] { "25464" });
                m_local_id_map.Add(7, new string[] { "20000" });
                m_local_id_map.Add(8, new string[] { "24698" });
                m_local_id_map.Add(9, new string[] { "26318" });
                m_local_id_map.Add(10, new string[] { "23000" });
                m_local_id_map.Add(11, new string[] { "23140" });
                m_local_id_map.Add(12, new string[] { "24202" });
                m_local_id_map.Add(13, new string[] { "42177" });
                m_local_id_map.Add(14, new string[] { "2084055844" });
                m_local_id_map.Add(15, new string[] { "24198", "26086" });
                m_local_id_map.Add(16, new string[] { "22896" });
                m_local_id_map.Add(17, new string[] { "2084032594" });
                m_local_id_map.Add(18, new string[] { "2084043920" });
                m_local_id_map.Add(19, new string[] { "24242" });
                m_local_id_map.Add(20, new string[] { "2084060731" });
                m_local_id_map.Add(21, new string[] { "2084217893" });
                m_local_id_map.Add(22, new string[] { "26084" });
            }

            //カテゴリマップ初期化
            if (m_global_key_map == null)
            {
                // Also built only once; each name key appears a single time, so the Add calls do
                // not collide.
                m_global_key_map = new Hashtable();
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

        ~SearchProc()
        {
        }

        public override string GetMallName()
        {
            return m_mall_name;
        }

        public override int GetMallID()
        {
            // The MALL_ID resource must hold a decimal integer, or int.Parse throws.
            return int.Parse(m_mall_id);
        }

        public override Image GetImageIcon()
        {
            return WebSearchYahooAuctionHistory.Resource.ICON2;
        }

        public override string GetLCategory(int gID)
        {
            // Returns an ID only when the slot fits the array. For gID 3, slot 0 gets the first ID
            // and slot 1 the second, while for gID 1 slot 1 gets "". Unknown numbers, including 0,
            // also give "".
            if (m_local_id_map.Contains(gID))
            {
                string[] sr = (string[])m_local_id_map[gID];
                if (sr.Length > m_idx)
                {
                    return sr[m_idx];
                }
            }
            return "";
        }

        public override int GetGCategory(string aUrl, object aDoc)
        {
            // Only slot 0 reports a global category, so pages are not classified once per slot.
            if (m_idx == 0)
            {
                string str = GetCategoryWords(aUrl, aDoc);
                if (!string.IsNullOrEmpty(str))
                {
                    if (m_global_key_map.Contains(str))
                    {
                        // A name with no table entry, or empty words, falls through to 0.
                        return (int)(m_global_key_map[str]);
                    }
                }
            }
            return 0;
        }

        public override bool ProcSetParam(CSearchPageInfo aParam)
        {
            string str = aParam.ParamGet("G_CATEGORY");
            // A missing G_CATEGORY counts as no category; any other value must be a number.
            str = GetLCategory(string.IsNullOrEmpty(str) ? 0 : int.Parse(str));
            // An empty result means no category. Slot 0 still searches by keyword only, but higher
            // slots stop here, so with G_CATEGORY 1 only slot 0 runs, and with 3 both slots 0 and
            // 1 run.
            if (string.IsNullOrEmpty(str) || str == "0")
            {//カテゴリなし
                if (m_idx > 0)
                {//カテゴリなし
                    return false;
                }
            }
            else if (str == "ZZZ3396")
            {
                // This particular local value rejects the search instead of being sent as
                // CATEGORY.
                return false;
            }
            else
            {//カテゴリあり
                aParam.ParamSet("CATEGORY", str);
            }

            // The keyword comes from G_KEYWORD, or failing that from LAST_CATWORD; with neither,
            // the slot does not search at all, even when a category was set.
            str = aParam.ParamGet("G_KEYWORD");
            if (!string.IsNullOrEmpty(str))
            {
                aParam.ParamSet("KEYWORD", str);
            }
            else
            {
                str = aParam.ParamGet("LAST_CATWORD");
                if (!string.IsNullOrEmpty(str))
                {
                    aParam.ParamSet("KEYWORD", str);
                }
                else
                {
                    return false;
                }
            }
            // The pause happens only on the accepted path, after both parameters are set.
            System.Threading.Thread.Sleep(150); //0.15秒待つ
            return true;
        }

        public override void AnalyzeInit()
        {
            // A zero m_maxpage marks that no page has been parsed yet; Analyze fills it from the
            // first response.
            m_maxpage = 0;
            m_page = 1;
            m_initurl = WebSearchYahooAuctionHistory.Resource.URL;
            m_enc_url = "UTF-8";
            m_enc_page = "euc-jp";
            m_pagemode = true;
            m_itemsperpage = 50;
        }

        protected override bool Analyze(XmlDocument aDoc)
        {
            // The count is per page: each call overwrites item columns starting from 0.
            m_items_count = 0;
            XmlNode rootNode = aDoc.SelectSingleNode("apiResponse");
            // Any response without an apiResponse root counts as a failed page.
            if (rootNode == null) return false;

            if (m_maxpage == 0)
            {//一回目のアクセスなら件数とページ数を取得
                int cnt = XmlNodeInt(rootNode, "results/result/itemSearchResult/itemCount");
                // The total only grows, so a smaller count from a later search does not lower it.
                if (cnt > m_searchcount_total) m_searchcount_total = cnt;
                m_maxpage = XmlNodeInt(rootNode, "results/result/itemSearchResult/totalPage");
                // A missing or zero totalPage becomes 1, which also keeps this block from running
                // again on later pages.
                if (m_maxpage == 0) m_maxpage = 1;
            }

            XmlNodeList nodeList = rootNode.SelectNodes("itemList/item");
            // A page with no items ends the parse as a failure even if totals were read.
            if (nodeList.Count == 0) return false;

            int idx;
            foreach (XmlNode item in nodeList)
            {
                // Each item fills one column of 37 rows, and the row position is the field.
                // Inserting or removing a line shifts every later field, for example title sits in
                // row 5 and price in row 6.
                idx = 0;
                m_items[idx++, m_items_count] = m_mall_id;
                m_items[idx++, m_items_count] = m_mall_name;
                m_items[idx++, m_items_count] = "";
                m_items[idx++, m_items_count] = "";
                m_items[idx++, m_items_count] = "";
                m_items[idx++, m_items_count] = XmlNodeText(item, "title");
                m_items[idx++, m_items_count] = XmlNodeText(item, "price");
                m_items[idx++, m_items_count] = "";
                m_items[idx++, m_items_count] = "";
                m_items[idx++, m_items_count] = "";
                // The item URL is URL-encoded so it can travel as a single query value inside the
                // viewer link.
                m_items[idx++, m_items_count] = "http://aucfan.com/aucview?uri=" + HttpUtility.UrlEncode(XmlNodeText(item, "url")) + "&mode=ya";
                m_items[idx++, m_items_count] = XmlNodeText(item, "thumbnailUrl");
                m_items[idx++, m_items_count] = "0";
                m_items[idx++, m_items_count] = "0";
                m_items[idx++, m_items_count] = "0";
                m_items[idx++, m_items_count] = "0";
                m_items[idx++, m_items_count] = "";
                m_items[idx++, m_items_count] = "false";
                m_items[idx++, m_items_count] = "true";
                m_items[idx++, m_items_count] = "";
                m_items[idx++, m_items_count] = "";
                m_items[idx++, m_items_count] = "";
                m_items[idx++, m_items_count] = "false";
                m_items[idx++, m_items_count] = "true";
                m_items[idx++, m_items_count] = "0";
                m_items[idx++, m_items_count] = "0";
                // Row 26 keeps the raw item URL next to the wrapped link in row 10.
                m_items[idx++, m_items_count] = XmlNodeText(item, "url");
                m_items[idx++, m_items_count] = XmlNodeText(item, "bidDate");
                m_items[idx++, m_items_count] = XmlNodeText(item, "bid");
                m_items[idx++, m_items_count] = "0";
                m_items[idx++, m_items_count] = "0";
                m_items[idx++, m_items_count] = "";
                m_items[idx++, m_items_count] = "false";
                m_items[idx++, m_items_count] = "";
                m_items[idx++, m_items_count] = "";
                // Stamps local time when the page was parsed, in the default string format.
                m_items[idx++, m_items_count] = DateTime.Now.ToString();
                // The bid date is stored twice, in row 27 and again in row 36.
                m_items[idx++, m_items_count] = XmlNodeText(item, "bidDate");
                m_items_count++;
                // m_searchcount_get counts items across pages, unlike m_items_count, which
                // restarts on each page.
                m_searchcount_get++;
            }

            return true;
        }

        //以降、使わないメソッド群
        public override bool IsMallPage(string aUrl)
        {
            // None of these page checks recognizes a URL; results come only through Analyze.
            return false;
        }

        protected override bool IsItemPage(string aUrl, object aDoc)
        {
            return false;
        }

        protected override bool IsGenrePage(string aUrl, object aDoc)
        {
            return false;
        }

        protected override bool IsSearchPage(string aUrl, object aDoc)
        {
            return false;
        }

        public override string GetItemName(string aUrl, object aDoc)
        {
            return "";
        }
    }
}
