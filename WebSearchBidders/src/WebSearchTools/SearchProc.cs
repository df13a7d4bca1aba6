/*
 * Connects an online auction mall to the CSearchBase search framework. It fills the base class's
 * item table from an XML listing, translates search parameters between global category numbers and
 * the mall's own category IDs, and reads keyword, price, sort and category hints from URLs and
 * page DOM objects. Instances number themselves 0 to 5 in creation order through a shared counter,
 * and that number decides which local category ID an instance searches with, so most instances
 * decline most searches in ProcSetParam. The two category maps are static, built by the first
 * constructor call and shared by every later instance.
 */
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.Xml;


namespace WebSearchTools
{
    public class SearchProc : CSearchBase
    {
        /// <summary>
        /// Words that IsValidCategoryWord rejects as category names. A word is rejected only on an
        /// exact match after trimming, so a longer name that merely contains one of these words is
        /// still accepted.
        /// </summary>
        private string[] mInvalidCategoryWords = new string[] {
            "メンズ",
            "レディース",
            "キッズ",
            "ユニセックス",
            "女子",
            "男子",
            "女の子",
            "男の子",
            "児童",
            "児童全般",
            "少女（小中学生）",
            "少女（中高生、一般）",
            "少年（小中学生）",
            "少年（中高生、一般）",
            "青年（一般）",
            "青年（中高年）",
            "未就学",
            "高校生",
            "一般",
            "各社シリーズ",
            "赤",
            "白",
            "目",
            "足",
            "箱",
            "糸",
            "型",
            "丸型",
            "乗り物",
            "船",
            "車",
            "関連グッズ",
            "素材",
            "加工品",
            "調理品",
            "食材",
            "オーダーメイド",
            "セット",
            "セット売り",
            "トライアルセット",
            "一式・フルセット",
            "まとめ売り",
            "詰め合わせ",
            "パーツ",
            "部品",
            "部品・パーツ",
            "金具・パーツ",
            "家庭",
            "本体",
            "周辺機器",
            "アクセサリー",
            "付属品・アクセサリー",
            "ハードウエア",
            "メンテナンス用品",
            "用紙",
            "お祝い",
            "お見舞い",
            "リース",
            "飾り",
            "道具",
            "内装",
            "内装品",
            "教則アイテム",
            "備品",
            "設備、備品",
            "地域限定",
            "世界",
            "国内",
            "海外",
            "ヨーロッパ",
            "アジア",
            "中国",
            "タイ",
            };

        /// <summary>
        /// Returns the table Analyze fills, indexed as [column, row]. Only the first
        /// prop_items_count rows were written by the most recent call to Analyze.
        /// </summary>
        public override string[,] prop_items
        {
            get
            {
                return m_items;
            }
        }

        /// <summary>
        /// Number of rows written by the last Analyze call. It is reset to 0 at the start of each
        /// call.
        /// </summary>
        public override int prop_items_count
        {
            get
            {
                return m_items_count;
            }
        }

        /// <summary>
        /// Set by GetSortInfo: 1 for a sort value of price,d, 2 for price,a, and -1 when neither
        /// was found. AnalyzeParam copies it into the page info only when it is not -1.
        /// </summary>
        private int m_sortmode_local = -1;
        // For Affiliate
        private const string AFFILIATE_ID = "YOUR_AFFILIATE_ID";
        /// <summary>
        /// Both IDs are inserted into every item URL that Analyze builds.
        /// </summary>
        private const string LINK_ID = "YOUR_LINK_ID";
        /// <summary>
        /// Maps a global category number to an array of local IDs. An instance uses only the entry
        /// at position m_idx, so key 10 is the only key that gives an ID to the instance numbered
        /// 1, and instances numbered 2 to 5 never get one.
        /// </summary>
        private static System.Collections.Hashtable m_local_id_map;
        /// <summary>
        /// Maps a category name read from the page to a global category number. Both ファッション and
        /// ブランド map to 10.
        /// </summary>
        private static System.Collections.Hashtable m_global_key_map;
        /// <summary>
        /// This instance's number, 0 to 5, taken from m_idx_counter in the constructor.
        /// </summary>
        private int m_idx;
        /// <summary>
        /// Shared by every instance and advanced once per construction, so it sets the next
        /// instance's m_idx.
        /// </summary>
        private static int m_idx_counter;

        // コンストラクタ
        public SearchProc()
        {
            // スーパークラスの初期化
            m_mall_name = WebSearchBidders.Resource.MALL_NAME;
            m_mall_url = WebSearchBidders.Resource.URL;
            m_mall_id = WebSearchBidders.Resource.MALL_ID;

            // Trace from 0: the first instance gets m_idx 0 and the counter becomes 1. The sixth
            // gets 5, the counter becomes 6, and the check below resets it to 0, so the seventh
            // instance gets 0 again.
            if (m_idx_counter <= 0)
            {
                m_idx_counter = 0;
            }
            m_idx = m_idx_counter++;
            if (m_idx_counter > 5)
            {
                m_idx_counter = 0;
            }

            // Only the first constructor builds this map; later instances reuse it. Hashtable.Add
            // throws on a duplicate key, so the map must not be filled twice.
            if (m_local_id_map == null)
            {
                // For Affiliate
                m_local_id_map = new System.Collections.Hashtable();
                m_local_id_map.Add(1, new string[] {"7"});
                m_local_id_map.Add(2, new string[] {"8"});
                m_local_id_map.Add(3, new string[] {"2"});
                m_local_id_map.Add(4, new string[] {"212"});
                m_local_id_map.Add(5, new string[] {"909"});
                m_local_id_map.Add(6, new string[] {"1019"});
                m_local_id_map.Add(7, new string[] {"6"});
                m_local_id_map.Add(8, new string[] {"5"});
                m_local_id_map.Add(9, new string[] {"508"});
                // The only key with two IDs. The instance numbered 0 gets 3 and the instance
                // numbered 1 gets 4.
                m_local_id_map.Add(10, new string[] {"3", "4"});
                m_local_id_map.Add(11, new string[] {"27"});
                m_local_id_map.Add(12, new string[] {"10"});
                m_local_id_map.Add(13, new string[] {"921"});
                m_local_id_map.Add(14, new string[] {"931"});
                m_local_id_map.Add(15, new string[] {"9"});
                m_local_id_map.Add(16, new string[] {"11"});
                m_local_id_map.Add(17, new string[] {"1"});
                m_local_id_map.Add(18, new string[] {"211"});
                m_local_id_map.Add(19, new string[] {"28"});
                // Keys 20 to 22 map to ZZZ3396. ProcSetParam declines any search that resolves to
                // this value.
                m_local_id_map.Add(20, new string[] {"ZZZ3396"});
                m_local_id_map.Add(21, new string[] {"ZZZ3396"});
                m_local_id_map.Add(22, new string[] {"ZZZ3396"});
            }

            if (m_global_key_map == null)
            {
              m_global_key_map = new System.Collections.Hashtable();
              m_global_key_map.Add("コンピュータ", 1);
              m_global_key_map.Add("家電・AV・カメラ", 2);
              m_global_key_map.Add("音楽・映画・DVD", 3);
              m_global_key_map.Add("本・雑誌・コミック", 4);
              m_global_key_map.Add("グルメ・ドリンク", 5);
              m_global_key_map.Add("おもちゃ・ゲーム", 6);
              m_global_key_map.Add("アンティーク・コレクション", 7);
              m_global_key_map.Add("スポーツ・アウトドア", 8);
              m_global_key_map.Add("自動車・バイク", 9);
              m_global_key_map.Add("ファッション", 10);
              // Shares number 10 with ファッション. Hashtable keys must be unique, but values may
              // repeat.
              m_global_key_map.Add("ブランド", 10);
              m_global_key_map.Add("アクセサリー・時計", 11);
              m_global_key_map.Add("キッズ・ベビー", 12);
              m_global_key_map.Add("ヘルス・ビューティー", 13);
              m_global_key_map.Add("ペット・いきもの", 14);
              m_global_key_map.Add("住まい・インテリア・花", 15);
              m_global_key_map.Add("ビジネス・事務・店舗用品・文房具", 16);
              m_global_key_map.Add("タレント・キャラクターグッズ", 17);
              m_global_key_map.Add("チケット・金券", 18);
              m_global_key_map.Add("ホビー・カルチャー", 19);
            }
        }

        // デストラクタ
        ~SearchProc()
        {
        }

        // モール名
        public override string GetMallName()
        {

            return m_mall_name;
        }

        // モールＮＯ
        public override int GetMallID()
        {

            // int.Parse throws if the MALL_ID resource text is not an integer.
            return int.Parse(m_mall_id);
        }

        // タイトルイメージ
        public override System.Drawing.Image GetImageTitle()
        {
            return WebSearchBidders.Resource.TITLE;
        }

        // アイコンイメージ
        public override System.Drawing.Image GetImageIcon()
        {
            return WebSearchBidders.Resource.ICON;
        }

        // 初期化：解析前の隠し処理
        //  ブラウザープラグインで動作する時にブラウザーに記録されたURLは使用せず
        //  初期値を使用するようにする
        public override void AnalyzeInit()
        {
            // Resetting the page count to 0 makes the next Analyze call recompute it from the
            // result total.
            m_maxpage = 0;
            m_page = 1;
            m_initurl = WebSearchBidders.Resource.URL;
            m_enc_url = "UTF-8";
            m_enc_page = "UTF-8";
            m_mall_janok = false;
            m_pagemode = true;
            // Analyze divides the total result count by this value to get the page count.
            m_itemsperpage = 50;
        }

        protected override bool Analyze(XmlDocument aDoc)
        {
            // The row count restarts on every page, so a new page overwrites the previous page's
            // rows from row 0 onward.
            m_items_count = 0;
            XmlNode nodeListingInfo = aDoc.SelectSingleNode("/ListingInfo");

            // The page count is computed only on the first page after AnalyzeInit.
            // m_searchcount_total never decreases, because it keeps the largest total seen so far.
            if (m_maxpage == 0)
            {
                // TotalCount   トータル件数
                // ItemsPerPage 表示件数
                // m_maxpage 総ページ数
                int nTotalCount = XmlNodeInt(nodeListingInfo, "TotalCount");
                if (nTotalCount > m_searchcount_total)
                {
                    m_searchcount_total = nTotalCount;
                }

                // The division rounds up: 100 results at 50 per page give 2 pages, 101 give 3, and
                // 0 results give 0, which the check below turns into 1.
                m_maxpage = (m_searchcount_total + m_itemsperpage - 1) / m_itemsperpage;
                if(m_maxpage == 0)
                {
                    m_maxpage = 1;
                }
            }

            // Returns false when the XML has no ListingInfo root or no ItemInfo children. In both
            // cases m_items_count stays 0.
            if (nodeListingInfo == null)
            {
                return false;
            }

            XmlNodeList nodeItems = nodeListingInfo.SelectNodes("ItemInfo");
            if (nodeItems.Count == 0)
            {
                return false;
            }
            int index;
            // Each ItemInfo becomes one row. The order of the assignments below sets the column
            // index, so inserting or removing one assignment shifts every later column.
            foreach (XmlNode nodeItem in nodeItems)
            {
                index = 0;
                // The first two columns are the same for every row: the mall ID and mall name
                // loaded from the resources.
                m_items[index++, m_items_count] = m_mall_id;
                m_items[index++, m_items_count] = m_mall_name;

                //DATATABLE_IX_EXHID             出品者ＩＤ
                m_items[index++, m_items_count] = XmlNodeText(nodeItem, "ExhibitorId");
                //DATATABLE_IX_EXHNAME           出品者ハンドル
                m_items[index++, m_items_count] = XmlNodeText(nodeItem, "TradeMark");
                //DATATABLE_IX_ITEMID            商品ＩＤ
                m_items[index++, m_items_count] = XmlNodeText(nodeItem, "ItemNo");
                //DATATABLE_IX_ITEMNAME          商品名
                m_items[index++, m_items_count] = XmlNodeText(nodeItem, "ItemName");
                //DATATABLE_IX_PRICE             価格
                m_items[index++, m_items_count] = Regex.Replace(XmlNodeText(nodeItem, "CurrentPrice"), "[^0-9].*$", "");

                //DATATABLE_IX_SHOP             店舗名
                if (string.IsNullOrEmpty(XmlNodeText(nodeItem, "TradeMark")))
                {
                    // The shop name uses TradeMark, and falls back to ExhibitorId when TradeMark
                    // is missing or empty.
                    m_items[index++, m_items_count] = XmlNodeText(nodeItem, "ExhibitorId");
                }
                else
                {
                    m_items[index++, m_items_count] = XmlNodeText(nodeItem, "TradeMark");
                }
                //DATATABLE_IX_LCATEGORY         商品カテゴリＩＤ
                m_items[index++, m_items_count] = XmlNodeText(nodeItem, "CategoryId");
                //DATATABLE_IX_LCATEGORY_NAME    カテゴリ名
                m_items[index++, m_items_count] = XmlNodeText(nodeItem, "CategoryPath");


                //DATATABLE_IX_ITEMURL           商品URL
                m_items[index++, m_items_count] = "http://www.bidders.co.jp/aff/" + AFFILIATE_ID + "/" + LINK_ID + "/WS/pitem_GK" + XmlNodeText(nodeItem, "ItemNo");
                //DATATABLE_IX_ITEMTHUMB         商品サムネール
                m_items[index++, m_items_count] = XmlNodeText(nodeItem, "ImageUrl");
                //DATATABLE_IX_SHOPURL           店舗URL
                m_items[index++, m_items_count] = "";
                //DATATABLE_IX_LATESTPOINT       店舗評価
                m_items[index++, m_items_count] = "0.0";
                //DATATABLE_IX_LATESTREVIEWCNT   転記評価数
                m_items[index++, m_items_count] = "0";
                //DATATABLE_IX_LATESTPOINT_FULL  最終７日間評価
                m_items[index++, m_items_count] = "0";
                //DATATABLE_IX_LATESTREVIEWCNT_FULL      最終７日間評価数
                m_items[index++, m_items_count] = "";
                //DATATABLE_IX_REVIEWCOUNT       累積評価数
                m_items[index++, m_items_count] = "false";
                //DATATABLE_IX_BPAGENEXT         有効ページング
                m_items[index++, m_items_count] = "true";

                //DATATABLE_IX_JANCODE           JANCODE
                m_items[index++, m_items_count] = XmlNodeText(nodeItem, "JanCode");

                //DATATABLE_IX_ISBNCODE           ISBNCODE
                m_items[index++, m_items_count] = "";

                //% DATATABLE_IX_NUMOFSCORE      各種コード
                m_items[index++, m_items_count] = "true";
                //% DATATABLE_IX_NUMOFSCORE      各種コード
                m_items[index++, m_items_count] = "false";
                //% DATATABLE_IX_NUMOFSCORE      各種コード
                m_items[index++, m_items_count] = "true";
                //% DATATABLE_IX_NUMOFSCORE      各種コード
                m_items[index++, m_items_count] = "0";
                //% DATATABLE_IX_NUMOFSCORE      各種コード
                m_items[index++, m_items_count] = "0";

                //#define DATATABLE_IX_ITEMLINK       34      // 商品個別ページ

                m_items[index++, m_items_count] = "http://www.bidders.co.jp/pitem/" + XmlNodeText(nodeItem, "ItemNo");
                //@endtime // 終了日時
                m_items[index++, m_items_count] = XmlNodeText(nodeItem, "EndDate");
                //@bid_num // 入札数
                m_items[index++, m_items_count] = XmlNodeText(nodeItem, "BidNum");
                //@final_price // 落札価格
                if (XmlNodeText(nodeItem, "AuctionType") == "FL")
                {//確定金額
                    // A final price is recorded only for auction type FL. The regex drops
                    // everything from the first non-digit onward, so 1200円 becomes 1200. Every
                    // other auction type gets 0.
                    m_items[index++, m_items_count] = Regex.Replace(XmlNodeText(nodeItem, "CurrentPrice"), "[^0-9].*$", "");

                }
                else
                {
                    m_items[index++, m_items_count] = "0";
                }

                //@repayment Repayment 返品可否	返品可否	ヤフー用項目
                m_items[index++, m_items_count] = "0";
                // @exh_code // 出品者コード
                m_items[index++, m_items_count] = XmlNodeText(nodeItem, "ExhibitorId");
                // @is_tel_exist // TEL SITE有無
                m_items[index++, m_items_count] = "false";
                // @disp_siteid // サイトID
                m_items[index++, m_items_count] = "";
                // @user_href // 出品者ページURL/入札者ページURL
                m_items[index++, m_items_count] = "http://www.bidders.co.jp/eval/user/" + XmlNodeText(nodeItem, "ExhibitorId");

                // @active_time // 出品時間or入札時間	入札時間を表示する場合は出品時間から計算してください。
                // A date that does not match leaves the column empty.
                m_items[index++, m_items_count] = EndTimeText(XmlNodeText(nodeItem, "EndDate"), "M/d H:m");
                // @delete_flg // 商品削除フラグ	0:有効   1:削除
                m_items[index++, m_items_count] = "";

                // Both counters advance only after every column of the row has been written.
                m_items_count++;
                // Nothing in this class resets this counter, so it counts items across every
                // analyzed page.
                m_searchcount_get++;
            }
            // Reached only when at least one ItemInfo was copied.
            return true;
        }

        //#####################################################################################
        // モールトップページ判定
        // 引　数：aUrl   検索するWEBページのアドレス
        // 返り値：true   該当
        public override bool IsMallPage(string aUrl)
        {
            // Returns false for every URL.
            return false;
        }

        // 商品ページ判定
        // 引　数：aUrl   検索するWEBページのアドレス
        //         aDoc   SHDocVw.IWebBrowser2_DocumentCompleteEvent.pDispatchの値
        // 返り値：true   該当
        protected override bool IsItemPage(string aUrl, object aDoc)
        {
            // This implementation reports no page as an item page, so GetItemName never takes its
            // meta/title path here.
            return false;
        }

        // ジャンルページ判定
        // 引　数：aUrl   検索するWEBページのアドレス
        //         aDoc   SHDocVw.IWebBrowser2_DocumentCompleteEvent.pDispatchの値
        // 返り値：true   該当
        protected override bool IsGenrePage(string aUrl, object aDoc)
        {
            // Reports no page as a genre page.
            return false;
        }

        // サーチページ判定
        // 引　数：aUrl   検索するWEBページのアドレス
        //         aDoc   SHDocVw.IWebBrowser2_DocumentCompleteEvent.pDispatchの値
        // 返り値：true   該当
        protected override bool IsSearchPage(string aUrl, object aDoc)
        {
            // Reports no page as a search page. Every URL-parameter branch that checks this method
            // therefore keeps its default value in this class.
            return false;
        }

        // 価格取得：現在の商品名（検索ページのみ）
        // 引　数：aUrl   検索するWEBページのアドレス
        //         aDoc   SHDocVw.IWebBrowser2_DocumentCompleteEvent.pDispatchの値
        // 返り値：商品名（検索ページ以外のときは””）
        public override string GetItemName(string aUrl, object aDoc)
        {
            // On a search page the keyword is taken from spec_keyword, then from keyword, then
            // from the URL path, with each step tried only if the previous one gave an empty
            // result. Commas become spaces and & becomes ＆; for example, a decoded a,b gives a b.
            string resName;
            // Appending & lets the lazy (.*?)& pattern also capture the last parameter. For
            // example, ?keyword=abc becomes ?keyword=abc&, which captures abc.
            String str = this.ConvertAlternativeUrl(aUrl) + "&";
            resName = "";
            if (this.IsSearchPage(aUrl, aDoc))
            {
                try
                {
                    Regex re = new Regex(@"[\?&]spec_keyword=(?<1>.*?)&");
                    Match m = re.Match(str);
                    if (m.Success == true)
                    {
                        resName = m.Groups[1].Value;
                        // Percent escapes are decoded as Shift_JIS, not UTF-8.
                        resName = HttpUtility.UrlDecode(resName, Encoding.GetEncoding("shift-jis"));
                    }
                    if (resName == "")
                    {
                        re = new Regex(@"[\?&]keyword=(?<1>.*?)&");
                        m = re.Match(str);
                        if (m.Success == true)
                        {
                            resName = m.Groups[1].Value;
                            resName = HttpUtility.UrlDecode(resName, Encoding.GetEncoding("shift-jis"));
                        }
                    }
                    if (resName == "")
                    {
                        resName = GetKeywordFromUrl(aUrl);
                    }
                    if (resName != "")
                    {
                        resName = resName.Replace(",", " ");
                        resName = resName.Replace("&", "＆");
                        return this.IgnoreCharacters(resName);

                    }
                    else
                    {
                        return "";
                    }
                }
                catch
                {
                }
            }

            // On an item page the name comes from the meta description, and falls back to the page
            // title when no description is found.
            if (this.IsItemPage(aUrl, aDoc))
            {
                try
                {
                    string strTmp = "";
                    object el;              // 調査用TAGオブジェクト
                    object els;             // 調査用TAGオブジェクト
                    els = this.HtmlDocumentGetElementsByTagName(aDoc, "meta");
                    int nelsCount = this.HtmlElementCollectionCount(els);   // 調査用TAGの数
                    for (int i = 0; i < nelsCount; i++)
                    {
                        el = this.HtmlElementCollectionItem(els, i);
                        if (HtmlElementGetAttribute(el, "name") == "description")
                        {
                            strTmp = HtmlElementGetAttribute(el, "content");
                            break;
                        }
                    }

                    if (string.IsNullOrEmpty(strTmp))
                    {
                        els = this.HtmlDocumentGetElementsByTagName(aDoc, "title");
                        if (this.HtmlElementCollectionCount(els) > 0)
                        {
                            // titleから商品名を切り取ります
                            // description の方が綺麗だけど
                            el = this.HtmlElementCollectionItem(els, 0);
                            string str2 = this.HtmlElementInnerText(el);
                            // .* is greedy, so the match stops at the last space: "A B C" gives "A
                            // B". A title with no space is used whole.
                            Regex re = new Regex("(.*) ");
                            Match m = re.Match(str2);
                            if (m.Success == true)
                            {
                                strTmp = m.Groups[1].Value;
                            }
                            else
                            {
                                strTmp = str2;
                            }
                        }
                    }
                    return this.IgnoreCharacters(strTmp);
                }
                catch
                {
                }
            }
            // Reached when neither page type is detected, or when a branch threw. In either case
            // resName holds whatever had been found before that point.
            return this.IgnoreCharacters(resName);
        }

        // 価格取得：高い値段（検索ページのみ）
        // 引　数：aUrl   検索するWEBページのアドレス
        //         aDoc   SHDocVw.IWebBrowser2_DocumentCompleteEvent.pDispatchの値
        // 返り値：高い値段（検索ページ以外のときは0）
        public override int GetPriceHigh(string aUrl, object aDoc)
        {
            string value;
            // Reads the chigh parameter. The value defaults to "0", and an empty match returns 0.
            // A non-empty value reaches int.Parse outside the try block, so it must be a decimal
            // integer for the call to succeed.
            String str = this.ConvertAlternativeUrl(aUrl) + "&";
            value = "0";
            if (IsSearchPage(aUrl, aDoc))
            {
                try
                {
                    Regex re = new Regex(@"[\?&]chigh=(?<1>.*?)&");
                    Match m = re.Match(str);
                    if (m.Success == true)
                    {
                        value = m.Groups[1].Value;
                    }
                }
                catch
                {
                }
            }
            if (value == "")
            {
                return 0;
            }
            else
            {
                return int.Parse(value);
            }
        }

        // 価格取得：安い値段（検索ページのみ）
        // 引　数：aUrl   検索するWEBページのアドレス
        //         aDoc   SHDocVw.IWebBrowser2_DocumentCompleteEvent.pDispatchの値
        // 返り値：安い値段（検索ページ以外のときは0）
        public override int GetPriceLow(string aUrl, object aDoc)
        {
            string value;
            // Same steps as GetPriceHigh, but for the clow parameter.
            String str = this.ConvertAlternativeUrl(aUrl) + "&";
            value = "0";
            if (this.IsSearchPage(aUrl, aDoc))
            {
                try
                {
                    Regex re = new Regex(@"[\?&]clow=(?<1>.*?)&");
                    Match m = re.Match(str);
                    if (m.Success == true)
                    {
                        value = m.Groups[1].Value;
                    }
                }
                catch
                {
                }
            }
            if (value == "")
            {
                return 0;
            }
            else
            {
                return int.Parse(value);
            }
        }

        // 価格取得：価格順序（検索ページのみ）
        // 引　数：aUrl   検索するWEBページのアドレス
        //         aDoc   SHDocVw.IWebBrowser2_DocumentCompleteEvent.pDispatchの値
        // 返り値：価格順序情報（該当なしは””）
        private string GetSortInfo(string aUrl, object aDoc)
        {
            string resName;
            // Returns the raw sort text even when it is not one of the two known values. In that
            // case m_sortmode_local is left unchanged.
            String str = this.ConvertAlternativeUrl(aUrl) + "&";
            resName = "";
            if (this.IsSearchPage(aUrl, aDoc))
            {
                try
                {
                    Regex re = new Regex(@"[\?&]sort=(?<1>.*?)&");
                    Match m = re.Match(str);
                    if (m.Success == true)
                    {
                        resName = m.Groups[1].Value;
                        // The comparison ignores case, so Price,D is treated the same as price,d.
                        switch (resName.ToLower())
                        {
                            case "price,d":
                                m_sortmode_local = 1;
                                break;
                            case "price,a":
                                m_sortmode_local = 2;
                                break;
                        }
                    }
                }
                catch { }
            }
            return resName;
        }

        // 検索文字列をURLから取得
        // 引　数：aUrl   検索するWEBページのアドレス
        // 返り値：検索文字列（該当なしは””）
        private string GetKeywordFromUrl(string aUrl)
        {
            //http://www.bidders.co.jp/shist/item/ctdylt1uqawszd5z5x2hkscp3697/20141125_USB_A_USB_A?&sel=0&page=1
            Regex re = new Regex(@"^https?://[^/]*\bbidders\.co\.jp/shist.*/([^/]+)\?");
            // Matches a URL on the mall's host whose path contains shist, and takes the last path
            // segment before a '?'. That segment is decoded as Shift_JIS. A URL with no '?' after
            // that segment gives an empty string.
            Match m = re.Match(aUrl);
            if (m.Success == true)
            {
                return HttpUtility.UrlDecode(m.Groups[1].Value, Encoding.GetEncoding("shift-jis"));
            }
            else
            {
                return "";
            }
        }

        // ジャンルIDをURLから取得
        private string GetGenreIdFromUrl(string aUrl)
        {
            // Matches a path segment that begins with list, followed by a segment that starts with
            // digits. For example, /list/123 gives 123, and /list/123abc also gives 123.
            Regex re = new Regex(@"^https?://[^/]*\bbidders\.co\.jp/list[^/]*/([0-9]+)");
            Match m = re.Match(aUrl);
            if (m.Success == true)
            {
                return m.Groups[1].Value;
            }
            else
            {
                return "";
            }
        }

        // 検索文字列
        // 引　数：aUrl   検索するWEBページのアドレス
        //         aDoc   SHDocVw.IWebBrowser2_DocumentCompleteEvent.pDispatchの値
        //                (文章を分析する場合はこの変数より文章を取得)
        // 返り値：カテゴリーID（該当なしは””）
        //#define WC_KEYLEN                   128     // キーワード
        public override string GetCategoryID(string aUrl, object aDoc)
        {
            // On a search page the categ_id parameter wins. Otherwise the genre ID is taken from
            // the URL path. Any exception falls through to returning the value found so far, which
            // may be empty.
            string value;
            String str = this.ConvertAlternativeUrl(aUrl) + "&";
            value = "";
            try
            {
                if (IsSearchPage(aUrl, aDoc))
                {
                    Regex re = new Regex(@"[\?&]categ_id=(?<1>.*?)&");
                    Match m = re.Match(str);
                    if (m.Success == true)
                    {
                        value = m.Groups[1].Value;
                    }
                    if (value != "")
                    {
                        return value;
                    }
                }
                value = GetGenreIdFromUrl(aUrl);
                if (value != "")
                {
                    return value;
                }
            }
            catch
            {
            }
            return value;
        }

        // カテゴリー（ジャンル名）取得
        // 引　数：aUrl   検索するWEBページのアドレス
        //         aDoc   SHDocVw.IWebBrowser2_DocumentCompleteEvent.pDispatchの値
        //                (文章を分析する場合はこの変数より文章を取得)
        // 返り値：カテゴリー名（該当なしは””）
        //#define WC_CATWORD_LEN              32      // ジャンル名
        public override string GetCategoryWords(string aUrl, object aDoc)
        {
            string resName;
            // The category name is looked for in h2 elements whose class is categ.
            resName = IgnoreCharacters(GetCategoryWordsByClassname(aDoc, "h2", "categ"));
            return resName;
        }

        // カテゴリー（ジャンル名）取得
        // 引　数：node タグ名classname検索するオブジェクト
        //         tagname   検索するタグ名
        //         classname クラス名
        // 返り値：カテゴリー名（該当なしは””）
        //#define WC_CATWORD_LEN              32      // ジャンル名
        private string GetCategoryWordsByClassname(object node, string tagname, string classname)
        {
            object el;
            string weblc;
            object els;
            weblc = "";
            // Every matching h2 is scanned, and a valid word found in a later h2 overwrites one
            // found earlier. weblc stays empty when no link text passes IsValidCategoryWord.
            els = this.HtmlDocumentGetElementsByTagName(node, tagname);
            int elsCount = this.HtmlElementCollectionCount(els);   // 調査用TAGの数
            for (int i = 0; i < elsCount; i++)
            {
                el = this.HtmlElementCollectionItem(els, i);
                if (this.HtmlElementGetAttribute(el, "className") == classname)
                {
                    // 終端から順に検索、最初に見つかったカテゴリを有効とする
                    object els2;
                    els2 = this.HtmlDocumentGetElementsByTagName(el, "a");
                    int nelsCount = this.HtmlElementCollectionCount(els2);   // 調査用TAGの数
                    // Walks the links from the last one down to index 1, so the first link is
                    // never used. Example: for links トップ, ファッション, メンズ, the word メンズ is rejected by
                    // the word list, so ファッション is taken.
                    for (int j = nelsCount - 1; j >= 1; j--)
                    {
                        string tmpCategoryWords;
                        tmpCategoryWords = this.HtmlElementInnerText(
                            this.HtmlElementCollectionItem(els2, j)).Trim();
                        if (IsValidCategoryWord(tmpCategoryWords) == true)
                        {
                            weblc = tmpCategoryWords;
                            break;
                        }
                    }
                }
            }

            return weblc;
        }

        // カテゴリーＩＤ
        // 引　数：gID グローバルカテゴリーＩＤ
        // 返り値：モール内の(ローカル)カテゴリーＩＤ（該当なしは””）
        public override string GetLCategory(int gID)
        {
            // Example: gID 10 gives 3 on instance 0, 4 on instance 1, and an empty string on
            // instances 2 to 5. An unknown gID always gives an empty string.
            if (m_local_id_map.Contains(gID))
            {
                string[] resName = (string[])m_local_id_map[gID];
                if (resName.Length > m_idx)
                {
                    return resName[m_idx];
                }
            }
            return "";
        }

        // グローバルカテゴリーＩＤ
        // 引　数：aDoc  SHDocVw.IWebBrowser2_DocumentCompleteEvent.pDispatchの値
        //         (文章を分析する場合はこの変数より文章を取得)
        // 返り値：該当なしは0
        public override int GetGCategory(string aUrl, object aDoc)
        {
          // Only instance 0 maps the page's category name to a global number. For example, ブランド
          // gives 10. A missing or unknown name gives 0.
          if (m_idx == 0)
          {
            string name = GetCategoryWords(aUrl, aDoc);
            if (!string.IsNullOrEmpty(name) && m_global_key_map.Contains(name))
            {
              return (int)m_global_key_map[name];
            }
          }
          // 取得出来なかったら Default
          return 0;
        }

        // JANCODE 取得
        // 引　数：aDoc  SHDocVw.IWebBrowser2_DocumentCompleteEvent.pDispatchの値
        //         (文章を分析する場合はこの変数より文章を取得)
        // 返り値：該当なしは””
        public override string GetJanCode(string aUrl, object aDoc)
        {
            // This class finds no JAN code on pages and always returns an empty string.
            return "";
        }

        // JANCODE 取得
        // 引　数：node      検索するオブジェクト
        //         tagname   検索するタグ名
        //         classname クラス名
        // 返り値：該当なしは””
        private string GetJanCodeByClassname(object node, string tagname, string classname)
        {
            return "";
        }

        // モール独自のIDをURLから求めるため、エスケープされている文字を元に戻す
        // 引　数：url  モール独自のコードを含むURL
        // 返り値：修正されたURL
        private string ConvertAlternativeUrl(string url)
        {
            // A URL with no _I is returned unchanged. Otherwise _I becomes =, _H becomes &, _G
            // becomes _, and - becomes %. _G is handled after _I and _H so that the underscore it
            // produces is not read as part of another escape.
            string result = url;
            if (url.IndexOf("_I") == -1)
            {
                return url;
            }
            result = result.Replace("_I", "=");
            result = result.Replace("_H", "&");
            result = result.Replace("_G", "_");
            result = result.Replace("-", "%");

            // The last path segment is turned into a query string so the [?&]name= patterns can
            // match it. Example: .../s/keyword_Iabc_Hsort_Iprice,d becomes
            // .../s/?keyword=abc&sort=price,d.
            int lastIndex = result.LastIndexOf("/");
            if (lastIndex == -1)
            {
                return result;
            }
            result = result.Substring(0, lastIndex) + "/?" + result.Substring(lastIndex + 1);
            return result;
        }

        /// <summary>
        /// Translates global parameters into this mall's parameters. It returns false when this
        /// instance should not search.
        /// </summary>
        public override bool ProcSetParam(CSearchPageInfo aParam)
        {
            string strParamValue;
            strParamValue = aParam.ParamGet("G_CATEGORY");
            // A missing G_CATEGORY counts as no category; any other value must be numeric.
            strParamValue = this.GetLCategory(string.IsNullOrEmpty(strParamValue) ? 0 : int.Parse(strParamValue));
            // No local ID was found. Only instance 0 continues, and it searches without a
            // category. For example, an empty G_CATEGORY looks up key 0, which is not in the map.
            if (string.IsNullOrEmpty(strParamValue) || strParamValue == "0")
            {
                if (m_idx > 0)
                {
                    return false;
                }
            }
            else
            {
                // An instance whose ID resolves to ZZZ3396 declines the search.
                if (strParamValue == "ZZZ3396")
                {
                    return false;
                }
                aParam.ParamSet("CATEGORY", strParamValue);
            }

            // The keyword comes from G_KEYWORD, and falls back to LAST_CATWORD. With neither set,
            // the search is declined even if a category was set.
            strParamValue = aParam.ParamGet("G_KEYWORD");
            if (!string.IsNullOrEmpty(strParamValue))
            {
                aParam.ParamSet("KEYWORD", strParamValue);

            }
            else
            {
                strParamValue = aParam.ParamGet("LAST_CATWORD");
                if (!string.IsNullOrEmpty(strParamValue))
                {
                    aParam.ParamSet("KEYWORD", strParamValue);
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Fills the page info from the current URL and document, in the reverse direction of
        /// ProcSetParam.
        /// </summary>
        public override void AnalyzeParam(string aURL, object aDoc, CSearchPageInfo aInfo)
        {

            // キーワード
            aInfo.ParamSet("KEYWORD", GetItemName(aURL, aDoc));
            int nTmp;
            // 価格：上限
            nTmp = this.GetPriceHigh(aURL, aDoc);
            // Only positive bounds are stored, because GetPriceHigh and GetPriceLow use 0 to mean
            // that no bound was found.
            if (nTmp > 0)
            {
                aInfo.ParamSet("PRICE_HIGH", nTmp);
            }
            // 価格：下限
            nTmp = this.GetPriceLow(aURL, aDoc);
            if (nTmp > 0)
            {
                aInfo.ParamSet("PRICE_LOW", nTmp);
            }

            // カテゴリId
            aInfo.ParamSet("G_CATEGORY", this.GetGCategory(aURL, aDoc));

            // The reset must come before GetSortInfo. Without it, a sort mode from an earlier page
            // would be copied again.
            m_sortmode_local = -1;

            // ソート条件
            aInfo.ParamSet("SORT_OPT", GetSortInfo(aURL, aDoc));
            if (m_sortmode_local != -1)
            {
                aInfo.m_sortmode = m_sortmode_local;
            }
        }
        // 検索結果一覧の負荷を減らす為 登録するカテゴリーワードへの絞り込み
        private bool IsValidCategoryWord(string aWord)
        {
            // Rejects any word that contains その他, any word ending in ～, 用 or 向け, and any exact
            // match in mInvalidCategoryWords. For example, 男性用 and その他の家電 are both rejected.
            string str = aWord.Trim();
            if (str.IndexOf("その他") >= 0)
            {
                return false;
            }
            if (str.EndsWith("～"))
            {
                return false;
            }
            if (str.EndsWith("用"))
            {
                return false;
            }
            if (str.EndsWith("向け"))
            {
                return false;
            }
            if (Array.IndexOf(this.mInvalidCategoryWords, str) >= 0)
            {
                return false;
            }

            return true;
        }
    }
}
