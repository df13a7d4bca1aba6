using System;
using System.Text;
using System.Collections;
using System.Xml;
using System.Diagnostics;
using WebSearchTools;

namespace WebSearchRakutenAuctionHistory {
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resource {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WebSearchRakutenAuctionHistory.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap ICON {
            get {
                object obj = ResourceManager.GetObject("ICON", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ICON2 {
            get {
                object obj = ResourceManager.GetObject("ICON2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string MALL_ID {
            get {
                return ResourceManager.GetString("MALL_ID", resourceCulture);
            }
        }

        internal static string MALL_NAME {
            get {
                return ResourceManager.GetString("MALL_NAME", resourceCulture);
            }
        }

        internal static string URL {
            get {
                return ResourceManager.GetString("URL", resourceCulture);
            }
        }
    }
}

namespace WebSearchTools {
    public class SearchProc : WebSearchTools.CSearchBase {
        static Hashtable m_local_id_map = null;
        static Hashtable m_global_key_map = null;
        int m_idx;
        static int m_idx_counter;

        public override string[,] prop_items {
            get {
                return m_items;
            }
        }

        public override int prop_items_count {
            get {
                return m_items_count;
            }
        }

        public SearchProc()
        {
            m_mall_name = WebSearchRakutenAuctionHistory.Resource.MALL_NAME;
            m_mall_url = WebSearchRakutenAuctionHistory.Resource.URL;
            m_mall_id = WebSearchRakutenAuctionHistory.Resource.MALL_ID;

            {
                if (m_idx_counter <= 0)
                {
                    m_idx_counter = 0;
                }
                m_idx = m_idx_counter++;
                if (m_idx_counter > 5)
                {
                    m_idx_counter = 0;
                }
            }
            {
                if (m_local_id_map == null)
                {
                    m_local_id_map = new Hashtable();
                    m_local_id_map.Add(1, new string[] {"13100026"});
                    m_local_id_map.Add(2, new string[] {"13211742"});
                    m_local_id_map.Add(3, new string[] {"13101240"});
                    m_local_id_map.Add(4, new string[] {"13200162"});
                    m_local_id_map.Add(5, new string[] {"13100227","13551167","13100316","13510901","13510915"});
                    m_local_id_map.Add(6, new string[] {"13101164"});
                    m_local_id_map.Add(7, new string[] {"ZZZ3396"});
                    m_local_id_map.Add(8, new string[] {"13101070"});
                    m_local_id_map.Add(9, new string[] {"13101114","13503190"});
                    m_local_id_map.Add(10, new string[] {"13100371","13551177","13216131","13100433"});
                    m_local_id_map.Add(11, new string[] {"13216129"});
                    m_local_id_map.Add(12, new string[] {"13100533"});
                    m_local_id_map.Add(13, new string[] {"13100938","13551169","13100939"});
                    m_local_id_map.Add(14, new string[] {"13101213"});
                    m_local_id_map.Add(15, new string[] {"13100804","13100005"});
                    m_local_id_map.Add(16, new string[] {"13215783"});
                    m_local_id_map.Add(17, new string[] {"13101174"});
                    m_local_id_map.Add(18, new string[] {"13101381"});
                    m_local_id_map.Add(19, new string[] {"13101165"});
                    m_local_id_map.Add(20, new string[] {"13200163"});
                    m_local_id_map.Add(21, new string[] {"ZZZ3396"});
                    m_local_id_map.Add(22, new string[] {"13101438"});
                }

                if (m_global_key_map == null)
                {
                    m_global_key_map = new Hashtable();
                    m_global_key_map.Add("パソコン・周辺機器", 1);
                    m_global_key_map.Add("家電・AV・カメラ", 2);
                    m_global_key_map.Add("CD・DVD・楽器", 3);
                    m_global_key_map.Add("本・雑誌・コミック", 4);
                    m_global_key_map.Add("食品", 5);
                    m_global_key_map.Add("スイーツ",5);
                    m_global_key_map.Add("水・ソフトドリンク",5);
                    m_global_key_map.Add("日本酒・焼酎",5);
                    m_global_key_map.Add("ビール・洋酒",5);
                    m_global_key_map.Add("おもちゃ・ホビー・ゲーム", 6);
                    m_global_key_map.Add("スポーツ・アウトドア", 8);
                    m_global_key_map.Add("車・バイク", 9);
                    m_global_key_map.Add("車用品・バイク用品",9);
                    m_global_key_map.Add("レディースファッション・靴", 10);
                    m_global_key_map.Add("メンズファッション・靴",10);
                    m_global_key_map.Add("バッグ・小物・ブランド雑貨", 10);
                    m_global_key_map.Add("インナー・下着・ナイトウエア", 10);
                    m_global_key_map.Add("ジュエリー・腕時計", 11);
                    m_global_key_map.Add("キッズ・ベビー・マタニティ", 12);
                    m_global_key_map.Add("ダイエット・健康", 13);
                    m_global_key_map.Add("医薬品・コンタクト・介護",13);
                    m_global_key_map.Add("美容・コスメ・香水",13);
                    m_global_key_map.Add("ペット・ペットグッズ", 14);
                    m_global_key_map.Add("インテリア・寝具・収納", 15);
                    m_global_key_map.Add("花・ガーデン・DIY",15);
                    m_global_key_map.Add("キッチン・日用品雑貨・文具", 16);
                    m_global_key_map.Add("旅行・出張・チケット", 18);
                    m_global_key_map.Add("不動産・住まい", 20);
                    m_global_key_map.Add("学び・サービス・保険", 22);
                }
            }
        }

        ~SearchProc()
        {
        }

        // override
        public override string GetMallName()
        {
            return m_mall_name;
        }

        public override int GetMallID()
        {
            return Int32.Parse(m_mall_id);
        }

        public override System.Drawing.Image GetImageIcon()
        {
            return WebSearchRakutenAuctionHistory.Resource.ICON2;
        }

        public override string GetLCategory(int gID)
        {
            if (m_local_id_map.Contains(gID))
            {
                var strs = (string[])m_local_id_map[gID];
                if (strs.Length > m_idx)
                {
                    return strs[m_idx];
                }
            }
            return "";
        }

        public override int GetGCategory(string aUrl, object aDoc)
        {
            if (m_idx == 0)
            {
                string cat = GetCategoryWords(aUrl, aDoc);
                if (!string.IsNullOrEmpty(cat) && m_global_key_map.Contains(cat))
                {
                    return (int)m_global_key_map[cat];
                }
            }
            return 0;
        }

        public override bool ProcSetParam(CSearchPageInfo aParam)
        {
            string cat = aParam.ParamGet("G_CATEGORY");
            cat = GetLCategory(string.IsNullOrEmpty(cat) ? 0 : Int32.Parse(cat));
            if (string.IsNullOrEmpty(cat) || cat == "0")
            {
                if (m_idx > 0)
                {
                    return false;
                }
            }
            else
            {
                if (cat == "ZZZ3396")
                {
                    return false;
                }
                aParam.ParamSet("CATEGORY",cat);
            }

            // set keyword
            string keyword = aParam.ParamGet("G_KEYWORD");
            if (!string.IsNullOrEmpty(keyword))
            {
                aParam.ParamSet("KEYWORD", keyword);
            }
            else
            {
                keyword = aParam.ParamGet("LAST_CATWORD");
                if (!string.IsNullOrEmpty(keyword))
                {
                    aParam.ParamSet("KEYWORD", keyword);
                }
                else
                {
                    return false;
                }
            }
            System.Threading.Thread.Sleep(150);
            return true;
        }

        public override void AnalyzeInit()
        {
            m_maxpage = 0; // max
            m_page = 1;
            m_initurl = WebSearchRakutenAuctionHistory.Resource.URL;
            m_enc_url = "UTF-8";
            m_enc_page = "euc-jp";
            m_pagemode = true;
            m_itemsperpage = 50;
        }


        protected override bool Analyze(XmlDocument aDoc)
        {
            m_items_count = 0;
            XmlNode root = aDoc.SelectSingleNode("apiResponse");
            if (root == null)
            {
                return false;
            }
            if (m_maxpage == 0)
            {
                var count = XmlNodeInt(root, "results/result/itemSearchResult/itemCount");
                if (count > m_searchcount_total)
                {
                    m_searchcount_total= count;
                }
                m_maxpage = XmlNodeInt(root, "results/result/itemSearchResult/totalPage");
                if (m_maxpage == 0) m_maxpage = 1;
            }
            XmlNodeList itemlist = root.SelectNodes("itemList/item");
            if (itemlist.Count <= 0)
            {
                return false;
            }
            foreach (XmlNode node in itemlist)
            {
                int i = 0;
                m_items[i++, m_items_count] = m_mall_id; // mall id
                m_items[i++, m_items_count] = m_mall_name; // mall name
                m_items[i++, m_items_count] = ""; // item code
                m_items[i++, m_items_count] = ""; // manu
                m_items[i++, m_items_count] = ""; // ad-content
                m_items[i++, m_items_count] = XmlNodeText(node, "title"); // title
                m_items[i++, m_items_count] = XmlNodeText(node, "price"); // price
                m_items[i++, m_items_count] = ""; // delivery price
                m_items[i++, m_items_count] = ""; // meta desc
                m_items[i++, m_items_count] = ""; // meta kw
                m_items[i++, m_items_count] = XmlNodeText(node, "url"); // url
                m_items[i++, m_items_count] = XmlNodeText(node, "thumbnailUrl"); // img url
                m_items[i++, m_items_count] = "0"; // point_spec
                m_items[i++, m_items_count] = "0"; // point_member
                m_items[i++, m_items_count] = "0"; // point_limit
                m_items[i++, m_items_count] = "0"; // point_other
                m_items[i++, m_items_count] = ""; // campagine
                m_items[i++, m_items_count] = "false"; // soldout
                m_items[i++, m_items_count] = "true"; // stock
                m_items[i++, m_items_count] = ""; // sales_tb
                m_items[i++, m_items_count] = ""; // rate
                m_items[i++, m_items_count] = ""; // review_count
                m_items[i++, m_items_count] = "false"; // mobile
                m_items[i++, m_items_count] = "true"; // coupon
                m_items[i++, m_items_count] = 0.ToString(); // mall_category1
                m_items[i++, m_items_count] = 0.ToString(); // mall_category2
                m_items[i++, m_items_count] = XmlNodeText(node, "url"); // param_url
                m_items[i++, m_items_count] = XmlNodeText(node, "bidDate"); // end_date
                m_items[i++, m_items_count] = XmlNodeText(node, "bid"); // bid_count
                m_items[i++, m_items_count] = 0.ToString(); // allow_bidding
                m_items[i++, m_items_count] = 0.ToString(); // ship_delivery
                m_items[i++, m_items_count] = ""; // hide_price
                m_items[i++, m_items_count] = "false"; // allow_bundle
                m_items[i++, m_items_count] = ""; // sort_no
                m_items[i++, m_items_count] = "";
                m_items[i++, m_items_count] = DateTime.Now.ToString(); // date_search_last
                m_items[i++, m_items_count] = XmlNodeText(node, "bidDate"); // date_item_last
                m_items_count ++;
                ++m_searchcount_get;
            }
            return true;
        }

        // override
        public override bool IsMallPage(string aUrl)
        {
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
