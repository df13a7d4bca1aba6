/*
 * Adapts one auction marketplace to a shared search framework. It parses XML search responses into
 * the base class's item table, recognises the marketplace's item, genre and search pages by URL
 * and page text, and translates between marketplace-specific LR_ parameters and shared G_
 * parameters. A static counter numbers instances 0 to 5 in rotation. Only slot 0 claims mall
 * pages, reads page parameters or builds searches from local parameters; the other slots can still
 * run a shared-category search using their own column of the local id table. AnalyzeParam reads a
 * page into LR_ values, then into G_ values, and marks the mall active; ProcSetParam goes the
 * other way, choosing local or shared translation by that ACTIVE_MALL value.
 */
using System;
using System.Text;
using System.Xml;
using System.Drawing;
using System.Collections;
using System.Text.RegularExpressions;
using System.Web;

namespace WebSearchTools
{
        public class SearchProc : CSearchBase
        {
                /// <summary>
                /// Maps a shared category group number (1 to 22) to an array of local category ids,
                /// one per instance slot; GetLCategory picks the entry at this instance's m_idx, so
                /// a group with one id serves only slot 0. Static, so all instances share the table
                /// built by the first constructor.
                /// </summary>
                private static Hashtable m_local_id_map;
                /// <summary>
                /// Maps a category label, as read from a breadcrumb, to its shared group number;
                /// several labels share a group (five labels map to group 5). Used in both
                /// directions: GetGCategory and GetGParams look labels up, and the numbers feed
                /// m_local_id_map.
                /// </summary>
                private static Hashtable m_global_key_map;

                /// <summary>
                /// This instance's slot, 0 to 5, taken from m_idx_counter at construction. Slot 0
                /// does page analysis and local searches; slots above 0 only serve shared-category
                /// searches whose group has an id at their index.
                /// </summary>
                private int m_idx;
		/// <summary>
		/// Static rotation counter shared by all instances; it hands out the next slot number and
		/// wraps after 5.
		/// </summary>
		private static int m_idx_counter;

                public override string[,] prop_items { get { return m_items; } }
                public override int prop_items_count { get { return m_items_count; } }

                /// <summary>
                /// Sets the mall identity from resources, takes the next slot number and builds the
                /// static lookup tables if they are still null.
                /// </summary>
                public SearchProc()
                {
                        m_mall_name = WebSearchRakuten.Resource.MALL_NAME;
                        m_mall_url = WebSearchRakuten.Resource.URL;
                        m_mall_id = WebSearchRakuten.Resource.MALL_ID;

			// Trace: the first six instances get m_idx 0,1,2,3,4,5; after the sixth, the counter
			// reaches 6, is reset to 0, and the seventh instance gets 0 again. The first check
			// only pulls a negative counter back to 0.
			if (m_idx_counter <= 0) {
				m_idx_counter = 0;
			}
			m_idx = m_idx_counter++;
			if (m_idx_counter > 5) {
				m_idx_counter = 0;
			}

                        // The null checks make table construction happen only once per process.
                        // Hashtable.Add throws on a duplicate key, so each key may appear only
                        // once in these literals.
                        if (m_local_id_map == null) {
                                m_local_id_map = new Hashtable();
                                m_local_id_map.Add(1,new String[]{"100026"});
                                m_local_id_map.Add(2,new String[]{"211742"});
                                m_local_id_map.Add(3,new String[]{"101240"});
                                m_local_id_map.Add(4,new String[]{"200162"});
                                m_local_id_map.Add(5,new String[]{"100227","551167","100316","510901","510915"});
                                m_local_id_map.Add(6,new String[]{"101164"});
                                m_local_id_map.Add(7,new String[]{"ZZZ3396"});
                                m_local_id_map.Add(8,new String[]{"101070"});
                                m_local_id_map.Add(9,new String[]{"101114","503190"});
                                m_local_id_map.Add(10,new String[]{"100371","551177","216131","100433"});
                                m_local_id_map.Add(11,new String[]{"216129"});
                                m_local_id_map.Add(12,new String[]{"100533"});
                                m_local_id_map.Add(13,new String[]{"100938","551169","100939"});
                                m_local_id_map.Add(14,new String[]{"101213"});
                                m_local_id_map.Add(15,new String[]{"100804","100005"});
                                m_local_id_map.Add(16,new String[]{"215783"});
                                m_local_id_map.Add(17,new String[]{"101174"});
                                m_local_id_map.Add(18,new String[]{"101381"});
                                m_local_id_map.Add(19,new String[]{"101165"});
                                m_local_id_map.Add(20,new String[]{"200163"});
                                m_local_id_map.Add(21,new String[]{"ZZZ3396"});
                                m_local_id_map.Add(22,new String[]{"101438"});
                        }
                        if (m_global_key_map == null) {
                                m_global_key_map = new Hashtable();
                                m_global_key_map.Add("パソコン・周辺機器",1);
                                m_global_key_map.Add("家電・AV・カメラ",2);
                                m_global_key_map.Add("CD・DVD・楽器",3);
                                m_global_key_map.Add("本・雑誌・コミック",4);
                                m_global_key_map.Add("食品",5);
                                m_global_key_map.Add("スイーツ",5);
                                m_global_key_map.Add("水・ソフトドリンク",5);
                                m_global_key_map.Add("日本酒・焼酎",5);
                                m_global_key_map.Add("ビール・洋酒",5);
                                m_global_key_map.Add("おもちゃ・ホビー・ゲーム",6);
                                m_global_key_map.Add("スポーツ・アウトドア",8);
                                m_global_key_map.Add("車・バイク",9);
                                m_global_key_map.Add("車用品・バイク用品",9);
                                m_global_key_map.Add("レディースファッション・靴",10);
                                m_global_key_map.Add("メンズファッション・靴",10);
                                m_global_key_map.Add("バッグ・小物・ブランド雑貨",10);
                                m_global_key_map.Add("インナー・下着・ナイトウエア",10);
                                m_global_key_map.Add("ジュエリー・腕時計",11);
                                m_global_key_map.Add("キッズ・ベビー・マタニティ",12);
                                m_global_key_map.Add("ダイエット・健康",13);
                                m_global_key_map.Add("医薬品・コンタクト・介護",13);
                                m_global_key_map.Add("美容・コスメ・香水",13);
                                m_global_key_map.Add("ペット・ペットグッズ",14);
                                m_global_key_map.Add("インテリア・寝具・収納",15);
                                m_global_key_map.Add("花・ガーデン・DIY",15);
                                m_global_key_map.Add("キッチン・日用品雑貨・文具",16);
                                m_global_key_map.Add("旅行・出張・チケット",18);
                                m_global_key_map.Add("不動産・住まい",20);
                                m_global_key_map.Add("学び・サービス・保険",22);
                        }
                }

                ~SearchProc()
                {
                }

		public override String GetMallName() { return m_mall_name; }
		/// <summary>
		/// The mall id is stored as a string and parsed here on every call.
		/// </summary>
		public override int GetMallID() { return Int32.Parse(m_mall_id); }
		public override Image GetImageTitle() { return WebSearchRakuten.Resource.TITLE; }
		public override Image GetImageIcon() { return WebSearchRakuten.Resource.ICON; }

		/// <summary>
		/// Resets paging before a new search: m_maxpage 0 tells Analyze to read the total count and
		/// page count from the first response, and 50 items are requested per page with UTF-8 for
		/// both URL and page encoding.
		/// </summary>
		public override void AnalyzeInit()
		{
			m_maxpage = 0;
			m_page = 1;
			m_initurl = m_mall_url;
			m_enc_url = "UTF-8";
			m_enc_page = "UTF-8";
			m_pagemode = true;
			m_itemsperpage = 50;
		}

                /// <summary>
                /// Parses one page of the XML search response into m_items, one column per item and
                /// one row per field, counting from zero each call. Returns false when the Body
                /// node is missing or the page holds no items, and true otherwise.
                /// </summary>
                protected override bool Analyze(XmlDocument aDoc)
                {
                        XmlNode node;
                        XmlNodeList itemsList;
                        String imageflag;
                        int index;
			int searchcount;
                        String imageurl;

                        m_items_count = 0;

                        try {
                                node = aDoc.SelectSingleNode("/Response/Body");
                                if (node == null) {
                                        return false;
                                }

                                // 総商品数及び総ページ
                                if (m_maxpage == 0) {
					searchcount = this.XmlNodeInt(node,"AuctionItemSearch/count");
					if (searchcount > this.m_searchcount_total) {
						this.m_searchcount_total = searchcount;
					}
                                        m_maxpage = this.XmlNodeInt(node,"AuctionItemSearch/pageCount");
                                        if (m_maxpage == 0) {
                                                m_maxpage = 1;
                                        }
                                }

                                itemsList = node.SelectNodes("AuctionItemSearch/Items/Item");
                                if (itemsList.Count == 0) {
                                        return false;
                                }

                                // Field rows are written strictly in sequence through index, so
                                // the row order here is the layout consumers of prop_items read;
                                // inserting or removing a line shifts every later field. An
                                // exception on any item, for example an endTime not in the
                                // yyyy-MM-dd HH:mm:ss format, ends the loop through the outer
                                // catch: items already stored stay counted and the method still
                                // returns true.
                                foreach (XmlNode nitem in itemsList) {
                                        imageflag = this.XmlNodeText(nitem,"imageFlag");
                                        imageurl = "";
                                        // The image is used only when imageFlag is exactly "1",
                                        // preferring the medium URL and falling back to the small
                                        // one; otherwise the image field stays empty.
                                        if (imageflag == "1") {
                                                imageurl = this.XmlNodeText(nitem,"mediumImageUrl");
                                                if (imageurl == "") {
                                                        imageurl = this.XmlNodeText(nitem,"smallImageUrl");
                                                }
                                        }
					String shopurl = this.XmlNodeText(nitem, "itemUrl");
                                        index = 0;
                                        m_items[index++, m_items_count] = m_mall_id;
                                        m_items[index++, m_items_count] = m_mall_name;
                                        m_items[index++, m_items_count] = "";
                                        m_items[index++, m_items_count] = XmlNodeText(nitem,"shopName");
                                        m_items[index++, m_items_count] = XmlNodeText(nitem,"itemCode");
                                        m_items[index++, m_items_count] = XmlNodeText(nitem,"itemName");
                                        m_items[index++, m_items_count] = XmlNodeTextInt(nitem,"itemPrice");
                                        m_items[index++, m_items_count] = XmlNodeText(nitem,"shopName");
                                        m_items[index++, m_items_count] = XmlNodeText(nitem,"genreId");
                                        m_items[index++, m_items_count] = "";
                                        m_items[index++, m_items_count] = XmlNodeText(nitem,"affiliateUrl");
                                        m_items[index++, m_items_count] = imageurl;
                                        m_items[index++, m_items_count] = "0";
                                        m_items[index++, m_items_count] = "0";
                                        m_items[index++, m_items_count] = "0";
                                        m_items[index++, m_items_count] = "0";
					m_items[index++, m_items_count] = "";
					m_items[index++, m_items_count] = "false";
                                        // Inverted flag: blowFlag "1" stores "false", while a
                                        // missing or other value stores "true".
                                        if (!String.IsNullOrEmpty(this.XmlNodeText(nitem, "blowFlag")) && this.XmlNodeText(nitem, "blowFlag") == "1") {
                                                m_items[index++, m_items_count] = "false";
                                        } else {
                                                m_items[index++, m_items_count] = "true";
                                        }
					m_items[index++, m_items_count] = "";
					m_items[index++, m_items_count] = "";
					m_items[index++, m_items_count] = XmlNodeTextBool(nitem,"creditCardFlag","1","");
					m_items[index++, m_items_count] = XmlNodeTextBool(nitem,"postageFlag","1","");
					m_items[index++, m_items_count] = XmlNodeTextBool(nitem,"taxFlag","1","");
					m_items[index++,m_items_count] = "0";
					m_items[index++,m_items_count] = "0";
					m_items[index++,m_items_count] = shopurl;
					m_items[index++,m_items_count] = XmlNodeText(nitem,"endTime");
					m_items[index++,m_items_count] = XmlNodeText(nitem,"bidCount");
					m_items[index++,m_items_count] = "0";
					m_items[index++,m_items_count] = XmlNodeText(nitem,"minPrice");
					m_items[index++,m_items_count] = XmlNodeText(nitem,"shopName");
					String tmp = this.XmlNodeText(nitem,"shopStatusFlag");
					// A missing shopStatusFlag is treated like "1" and stores "false"; any other
					// value stores "true".
					if (String.IsNullOrEmpty(tmp) || tmp == "1") {
						m_items[index++,m_items_count] = "false";
					}
					else {
						m_items[index++,m_items_count] = "true";
					}
					m_items[index++,m_items_count] = "";
					m_items[index++,m_items_count] = "";
					// Reformats the end time, for example "2020-01-31 23:59:00" becomes
					// "2020/01/31 23:59".
					m_items[index++,m_items_count] = DateTime.ParseExact(this.XmlNodeText(nitem, "endTime"), "yyyy-MM-dd HH:mm:ss", null).ToString("yyyy/MM/dd HH:mm");
					m_items[index++,m_items_count] = "";
                                        m_items_count++;
					m_searchcount_get++;
                                }
                        }
                        catch (System.Exception) {
                        }

                        return true;
                }

                /// <summary>
                /// Only slot 0 ever claims a page, so the page-analysis methods run on a single
                /// instance. The host must end in a word that begins rakuten.co.jp, for http or
                /// https.
                /// </summary>
                public override bool IsMallPage(string aUrl)
		{
			if (m_idx > 0) {
				return false;
			}
                        Regex r = new Regex("^https?://[^/]*\\brakuten\\.co\\.jp/");
                        Match m = r.Match(aUrl);
                        if (! m.Success) { return false; }
                        return true;
                }

		protected override bool IsItemPage(string aUrl,Object aDoc)
		{
                        // Matches item-host URLs whose path before any query has a word boundary
                        // followed by "a".
                        Regex r = new Regex("^https?://[^/]*\\bitem\\.rakuten\\.co\\.jp/[^\\?]*\\ba");
                        if (r.IsMatch(aUrl)) {
                                return true;
                        }
                        return false;
                }

		/// <summary>
		/// A directory URL alone is not enough: the page text must also contain the auction
		/// breadcrumb start and lack the advanced-search prompt phrase, which separates auction
		/// genre listings from other directory pages.
		/// </summary>
		protected override bool IsGenrePage(string aUrl,Object aDoc)
		{
                        if (IsRegMatch(aUrl,"https?://[^/]*\\bdirectory\\.rakuten\\.co\\.jp/.+?$")) {
                                String text = HtmlDocumentInnerText(aDoc);
                                if (text.Contains("オークショントップ >") && !text.Contains("検索条件を詳しく設定することによって")) {
                                        return true;
                                }
                        }
                        return false;
                }

		protected override Boolean IsSearchPage(String aUrl, Object aDoc)
                {
                        // Same page-text test as IsGenrePage, applied to the search and directory
                        // result paths; a URL can satisfy both, and callers often test both.
                        if (IsRegMatch(aUrl,"^https?://[^/]*\\besearch.rakuten.co.jp/rms/sd/esearch/vc") || IsRegMatch(aUrl,"^https?://[^/]*\\bdirectory.rakuten.co.jp/rms/sd/directory/vc")) {
                                String text = HtmlDocumentInnerText(aDoc);
                                if (text.Contains("オークショントップ >") && !text.Contains("検索条件を詳しく設定することによって")) {
                                        return true;
                                }
                        }
                        return false;
                }

		public override String GetItemName(String aUrl,Object aDoc)
                {
                        String value;

                        // Only item pages yield a name, so non-item pages give "" and AnalyzeParam
                        // stores that as the initial G_KEYWORD.
                        if (! IsItemPage(aUrl,aDoc)) { return ""; }
                        String source = HtmlDocumentInnerHtml(aDoc);
                        // The title text has the marketplace tag stripped, then everything from
                        // its last full-width colon on, if it has one, is removed.
                        value = IsRegMatchValue(source,"\\<title\\s*?.*?\\>(?<1>.*?)\\</title\\s*?\\>");
                        if (value != "") {
                                value = value.Replace("【楽天オークション】","");
                                // Example: "A：B：C" becomes "A：B", and a title with no full-width
                                // colon is kept whole.
                                int colon = value.LastIndexOf("：");
                                if (colon >= 0) { value = value.Remove(colon); }
                        }
                        return value;
                }

		public override String GetKeywordExclude(String aUrl,Object aDoc)
		{
			Regex r;
			Match m;
			String value = "";
			
			// On search or genre pages only, reads the nitem query value and decodes it as EUC-JP;
			// appending "&" lets the lazy pattern stop at the end of the URL when nitem is the
			// last parameter. A decoding failure leaves "".
			if (this.IsSearchPage(aUrl, aDoc) || this.IsGenrePage(aUrl,aDoc)) {
				try {
					r = new Regex("[\\?&]nitem=(?<1>.*?)&");
					m = r.Match(aUrl + "&");
					if (m.Success) {
						value = m.Groups[1].Value;
						value = HttpUtility.UrlDecode(value,Encoding.GetEncoding("euc-jp"));
					}
				}
				catch (Exception) {
				}
			}
			return value;
		}

		/// <summary>
		/// Reads the max query parameter as an integer on search or genre pages; other pages keep
		/// the initial "0" and give 0, as does an empty match.
		/// </summary>
		public override int GetPriceHigh(String aUrl,Object aDoc)
		{
			String value = "0";

			String url = aUrl + "&";
			if (this.IsSearchPage(aUrl, aDoc) || this.IsGenrePage(aUrl,aDoc)) {
				value = this.IsRegMatchValue(url,"[\\?&]max=(?<1>.*?)&");
			}
			if (value == "") { return 0; }
			return Int32.Parse(value);
		}

		/// <summary>
		/// Same as GetPriceHigh but for the min parameter.
		/// </summary>
		public override int GetPriceLow(String aUrl,Object aDoc)
		{
			String value = "0";

			String url = aUrl + "&";
			if (this.IsSearchPage(aUrl, aDoc) || this.IsGenrePage(aUrl,aDoc)) {
				value = this.IsRegMatchValue(url,"[\\?&]min=(?<1>.*?)&");
			}
			if (value == "") { return 0; }
			return Int32.Parse(value);
		}

                /// <summary>
                /// Derives a category id from the page kind. Later checks overwrite earlier ones,
                /// so an item page's genre_id wins over a URL-derived value. Any exception is
                /// swallowed and the value found so far is returned.
                /// </summary>
                public override String GetCategoryID(String aUrl,Object aDoc)
                {
                        Regex r;
			Match m;
			String value = "";

                        try {
				if (IsSearchPage(aUrl,aDoc)) {
					// On search pages the g value must be followed by "?" or "&"; the appended "&"
					// covers g as the last parameter.
					r = new Regex("[\\?&]g=(?<1>\\w+?)[\\?&]");
					m = r.Match(aUrl + "&");
					if (m.Success) {
						value = m.Groups[1].Value;
					}
				}
				// Genre pages try four sources in order, each only while nothing has been found:
				// the s1tz path segment, then tz=, then g=, then the first run of six digits
				// anywhere in the URL. Example: ".../rms/sd/directory/vc/s1tz123456/" yields
				// "123456" from the first pattern.
				if (IsGenrePage(aUrl,aDoc)) {
					r = new Regex("^https?://[^/]*\\bdirectory\\.rakuten\\.co\\.jp/rms/sd/directory/vc/s1tz(?<1>\\w*?)/");
					m = r.Match(aUrl);
					if (m.Success) {
						value = m.Groups[1].Value;
					}
					if (value == "") {
						r = new Regex("&tz=(?<1>\\w*?)&");
						m = r.Match(aUrl + "&");
						if (m.Success) {
							value = m.Groups[1].Value;
						}
					}
					if (value == "") {
						r = new Regex("[\\?&]g=(?<1>\\w*?)&");
						m = r.Match(aUrl + "&");
						if (m.Success) {
							value = m.Groups[1].Value;
						}
					}
					if (value == "") {
						r = new Regex("(?<1>[0-9]{6})");
						m = r.Match(aUrl);
						if (m.Success) {
							value = m.Groups[1].Value;
						}
					}
				}
                                if (IsItemPage(aUrl,aDoc)) {
                                        // The whole run of word characters after "genre_id=" is captured.
                                        r = new Regex("&genre_id=(?<1>\\w+)");
                                        m = r.Match(HtmlDocumentInnerHtml(aDoc));
                                        if (m.Success) {
                                                value = m.Groups[1].Value;
                                        }
                                }
                        }
                        catch (System.Exception) {
                        }

                        return value;
                }

                /// <summary>
                /// Extracts the breadcrumb that follows the first "トップ &gt;" in the page text up to
                /// the next "&lt;" or line break, and joins its crumbs with spaces. When there are
                /// several crumbs the first is skipped; crumbs containing the keyword marker or
                /// equal to the shop-top label are dropped.
                /// </summary>
                public override String GetCategoryWords(String aUrl,Object aDoc)
                {
                        Regex r;
                        Match m;

                        String words = "";
                        String text;

			r = new Regex("トップ\\s*>\\s*(?<1>[^\\<\\r\\n]*)");
			m = r.Match(HtmlDocumentInnerText(aDoc));
			if (m.Success) {
				text = m.Groups[1].Value;
				String[] list = text.Split(new Char[]{'>'});
				// Example: captured text "A > B > C" splits into three parts; starting at 1 gives
				// "B C". With a single part "A", the loop starts at 0 and gives "A".
				int start = (list.Length > 1) ? 1 : 0;
				for (int i = start; i < list.Length; i++) {
					String w = list[i].Trim();
					if (w.IndexOf("キーワード") == -1 && w != "ショップトップ") {
						words = words + " " + w;
					}
				}
				// If every later crumb was dropped, falls back to the first crumb, but still
				// discards it when it is a keyword or shop-top crumb.
				if (words == "") {
					words = list[0].Trim();
					if (words.IndexOf("キーワード") != -1 || words == "ショップトップ") {
						words = "";
					}
				}
				// Middle dots and full-width or corner brackets become spaces and the result is
				// trimmed, so a label like "X・Y" comes out as "X Y".
				words = words.Replace("・"," ");
				words = words.Replace("（"," ");
				words = words.Replace("）"," ");
				words = words.Replace("「"," ");
				words = words.Replace("」"," ");
				words = words.Trim();
			}

			return words;
		}
                
                /// <summary>
                /// Returns this slot's local category id for a shared group number, or "" when the
                /// group is unknown (including 0) or has no id at this slot's index. Example: group
                /// 10 gives "100371" for slot 0 and "100433" for slot 3, while group 5 has nothing
                /// for slot 5.
                /// </summary>
                public override String GetLCategory(int gID)
                {
                        if (m_local_id_map.Contains(gID)) {
                                string[] ids = (String[])m_local_id_map[gID];
                                if (ids.Length > m_idx) {
                                        return ids[m_idx];
                                }
                        }
                        return "";
                }

                public override int GetGCategory(String aUrl,Object aDoc)
                {
			// Only slot 0 reports a shared category. Other slots return 0, meaning no category.
			// GetCategoryWords turns the labels' middle dots into spaces; they are put back for
			// the lookup.
			if (m_idx == 0) {
				// A breadcrumb word such as "X Y" is looked up as "X・Y"; a label whose brackets
				// were turned into spaces will not map back.
				String name = GetCategoryWords(aUrl,aDoc).Replace(" ","・");
				if (! String.IsNullOrEmpty(name) && m_global_key_map.Contains(name)) {
					return (int)m_global_key_map[name];
				}
			}
                        return 0;
                }

		/// <summary>
		/// Looks for a JAN code only on item pages, in three stages, each only if nothing has been
		/// found yet. First the value of any input named item_number, then a 13-digit word in the
		/// URL, then a 13-digit word inside any anchor href. Within a stage the loop runs through
		/// every match, so the last candidate passing IsJanCode wins. Any exception returns what
		/// has been found so far.
		/// </summary>
		public override String GetJanCode(String aUrl,Object aDoc)
		{
			Regex r,r1;
			Match m,m1;
			String value = "";


			if (! IsItemPage(aUrl,aDoc)) { return ""; }
			try {
				r = new Regex("\\<input\\s+?.*?name\\s*?=\\s*?['\"](?<1>.*?)['\"]\\s*?.*?value\\s*?=\\s*?['\"](?<2>.*?)['\"]",RegexOptions.IgnoreCase);
				m = r.Match(HtmlDocumentInnerHtml(aDoc));
				while (m.Success) {
					if (m.Groups[1].Value == "item_number") {
						String jancode = m.Groups[2].Value;
						if (IsJanCode(jancode)) {
							value = jancode;
						}
					}
					m = m.NextMatch();
				}
				if (value == "") {
					r = new Regex("\\b(?<1>[0-9]{13})\\b");
					m = r.Match(aUrl);
					if (m.Success) {
						String jancode = m.Groups[1].Value;
						if (IsJanCode(jancode)) {
							value = jancode;
						}
					}
				}
				if (value == "") {
					r = new Regex("\\<a\\s+?.*?href\\s*?=\\s*?['\"](?<1>.*?)['\"]",RegexOptions.IgnoreCase);
					m = r.Match(HtmlDocumentInnerHtml(aDoc));
					while (m.Success) {
						r1 = new Regex("\\b(?<1>[0-9]{13})\\b");
						m1 = r1.Match(m.Groups[1].Value);
						if (m1.Success) {
							String jancode = m1.Groups[1].Value;
							if (IsJanCode(jancode)) {
								value = jancode;
							}
						}
						m = m.NextMatch();
					}
				}
			}
			catch (System.Exception) {
			}
			return value;
		}

		/// <summary>
		/// Maps the o parameter, or s when o is absent, to a sort order: "1" gives 1, "2" gives 2,
		/// and anything else 0.
		/// </summary>
		public override int GetSortOrder(String aUrl,Object aDoc)
		{
			int srt;
			String value;

			srt = 0;
			value = "";
			value = GetParameter(aUrl,"o");
			if (value == "") {
				value = GetParameter(aUrl,"s");
			}
			if (value == "1") {
				srt = 1;
			}
			if (value == "2") {
				srt = 2;
			}
			return srt;
		}

		/// <summary>
		/// When the page analysis last marked this mall as active, the local LR_ parameters are
		/// used directly; otherwise the shared G_ parameters are translated.
		/// </summary>
		public override Boolean ProcSetParam(CSearchPageInfo aInfo)
		{
			if (!String.IsNullOrEmpty(aInfo.ParamGet("ACTIVE_MALL"))) {
				String mall = aInfo.ParamGet("ACTIVE_MALL");
				if (mall == m_mall_id) {
					return ProcSetLParam(aInfo);
				}
			}
			return ProcSetGParam(aInfo);
		}

		/// <summary>
		/// Builds a search from local parameters on slot 0 only, and requires at least one of a
		/// genre, tz, category or keyword. Returns true once the LR_ values have been copied into
		/// the keys the search uses.
		/// </summary>
		private Boolean ProcSetLParam(CSearchPageInfo aParam)
		{
			if (m_idx > 0) {
				return false;
			}
			if (String.IsNullOrEmpty(aParam.ParamGet("LR_G")) && String.IsNullOrEmpty(aParam.ParamGet("LR_TZ")) && String.IsNullOrEmpty(aParam.ParamGet("LR_CATEGORY")) && String.IsNullOrEmpty(aParam.ParamGet("LR_SITEM"))) {
				return false;
			}
			String value = aParam.ParamGet("LR_F");
			// Mode "O" additionally marks an OR search through LR_TYPE; in every mode the keyword
			// text is copied.
			switch (value) {
				case "O":
					aParam.ParamSet("LR_TYPE","1");
					aParam.ParamCopy("LR_SITEM","LR_KEYWORD");
					break;
				default:
					aParam.ParamCopy("LR_SITEM","LR_KEYWORD");
					break;
			}
			aParam.ParamCopy("LR_NITEM","LR_NOR_KEYWORD");

			aParam.ParamCopy("LR_G","LR_CATEGORY");
			aParam.ParamCopy("LR_TZ","LR_CATEGORY");
			aParam.ParamCopy("LR_MIN","PRICE_LOW");
			aParam.ParamCopy("LR_MAX","PRICE_HIGH");

			value = aParam.ParamGet("LR_E");
			if (value == "1") {
				aParam.ParamSet("FLG_BUYNOW",value);
			}
			aParam.ParamCopy("LR_K","FLG_NEW");
			value = aParam.ParamGet("LR_SUB");
			// Maps LR_SUB 4, 3 and 2 to LR_ABATCH 1, 2 and 3; other values set nothing.
			switch (value) {
				case "4":
					aParam.ParamSet("LR_ABATCH","1");
					break;
				case "3":
					aParam.ParamSet("LR_ABATCH","2");
					break;
				case "2":
					aParam.ParamSet("LR_ABATCH","3");
					break;
			}
			aParam.ParamCopy("LR_S","LR_SORT");
			value = aParam.ParamGet("LR_P");
			// An absent or zero page number becomes page 1.
			if (String.IsNullOrEmpty(value) || value == "0") {
				aParam.ParamSet("PAGE","1");
			}
			else {
				aParam.ParamCopy("LR_P","PAGE");
			}
			return true;
		}

		/// <summary>
		/// Translates shared G_ parameters into local search parameters for this slot. Returns
		/// false when there is no category or keyword at all, when a slot above 0 has no local id
		/// for the category, or when the id is ZZZ3396, as groups 7 and 21 map to. Slot 0 may
		/// search without a category.
		/// </summary>
		private Boolean ProcSetGParam(CSearchPageInfo aInfo)
		{
			if (String.IsNullOrEmpty(aInfo.ParamGet("G_CATEGORY")) && String.IsNullOrEmpty(aInfo.ParamGet("G_KEYWORD")) && String.IsNullOrEmpty(aInfo.ParamGet("G_OR_KEYWORD"))) {
				return false;
			}
			String value = aInfo.ParamGet("G_CATEGORY");
			// An empty G_CATEGORY, for example with a keyword-only search, counts as no category.
			value = GetLCategory(String.IsNullOrEmpty(value) ? 0 : Int32.Parse(value));
			if (String.IsNullOrEmpty(value) || value == "0") {
				if (m_idx > 0) {
					return false;
				}
			}
			else {
				if (value == "ZZZ3396") {
					return false;
				}
				aInfo.ParamSet("LR_CATEGORY",value);
			}

			// An AND keyword takes precedence; the OR keyword is used only when G_KEYWORD is
			// empty, and then LR_TYPE "1" is set as well.
			value = aInfo.ParamGet("G_KEYWORD");
			if (!String.IsNullOrEmpty(value)) {
				aInfo.ParamSet("LR_KEYWORD",value);
			}
			else {
				value = aInfo.ParamGet("G_OR_KEYWORD");
				if (!String.IsNullOrEmpty(value)) {
					aInfo.ParamSet("LR_OR_KEYWORD",value);
					aInfo.ParamSet("LR_TYPE","1");
				}
			}
			aInfo.ParamCopy("G_NOR_KEYWORD","LR_NOR_KEYWORD");
			value = aInfo.ParamGet("G_SORT");
			// Shared sort codes 1 to 6 become price, end time and bid count orders, ascending with
			// "+" and descending with "-"; other codes set no sort.
			switch (value) {
				case "1":
					aInfo.ParamSet("LR_SORT","+itemPrice");
					break;
				case "2":
					aInfo.ParamSet("LR_SORT","-itemPrice");
					break;
				case "3":
					aInfo.ParamSet("LR_SORT","-endTime");
					break;
				case "4":
					aInfo.ParamSet("LR_SORT","+endTime");
					break;
				case "5":
					aInfo.ParamSet("LR_SORT","-bidCount");
					break;
				case "6":
					aInfo.ParamSet("LR_SORT","+bidCount");
					break;
			}
			aInfo.ParamCopy("G_MIN_PRICE","PRICE_LOW");
			aInfo.ParamCopy("G_MAX_PRICE","PRICE_HIGH");
			value = aInfo.ParamGet("G_FLG_BUYNOW");
			if (value == "1") {
				aInfo.ParamSet("FLG_BUYNOW",value);
			}
			value = aInfo.ParamGet("G_FLG_NEW");
			// A shared new-item flag of "1" is stored as "2", while the buy-now flag keeps its
			// value "1".
			if (value == "1") {
				aInfo.ParamSet("FLG_NEW","2");
			}
			value = aInfo.ParamGet("G_SUB");
			if (value == "2") {
				aInfo.ParamSet("ABATCH","1");
			}
			aInfo.ParamCopy("G_PAGE","PAGE");
			return true;
		}

		/// <summary>
		/// Returns a query parameter decoded as UTF-8, or "" when absent. The name is placed into
		/// the pattern unescaped, and the appended "&amp;" ends the last parameter.
		/// </summary>
		private String GetParameter(String aUrl,String aParam)
		{
			String url;
			String value;
			System.Text.Encoding enc = System.Text.Encoding.UTF8;
			
			value = "";
			url = aUrl + "&";
			value = IsRegMatchValue(url,"[&?]" + aParam + "=(?<1>.*?)&");
			if (value == "") { return ""; }
			value = HttpUtility.UrlDecode(value,enc);
			return value;
		}

                /// <summary>
                /// Takes the digits of an s13tz path segment on directory URLs as the local
                /// category. Example: ".../directory/abc/s13tz123456/" sets LR_CATEGORY to
                /// "123456".
                /// </summary>
                protected override bool GetGenreIdFromUrl(String aUrl,CSearchPageInfo aInfo)
                {
                        Regex r = new Regex("^https?://[^/]*\\bdirectory\\.rakuten\\.co\\.jp/[\\w\\W]*\\bdirectory/[\\w\\W]*/s13tz(\\d+)/?");
                        Match m = r.Match(aUrl);
                        if (m.Success) {
				aInfo.ParamSet("LR_CATEGORY",m.Groups[1].Value);
                                return true;
                        }
                        return false;
                }

                /// <summary>
                /// Copies every non-empty query parameter into info as "LR_" plus its upper-cased
                /// name, decoded as EUC-JP; for example "sitem=abc" becomes LR_SITEM. Only the text
                /// between the first and second "=" is kept as the value. Returns false when there
                /// is no "?" after the first character, and true otherwise, since Split always
                /// yields at least one element.
                /// </summary>
                protected override bool	GetParamsFromURL(String url,CSearchPageInfo info)
                {
                        if (url.IndexOf('?') <= 0) { return false; }
                        String query = url.Substring(url.IndexOf('?')+1);
			String[] querylist;
			String[] param;

			querylist = query.Split(new Char[]{'&'});
			foreach (String s in querylist) {
				param = s.Split(new Char[]{'='});
				// 入力チャート"LR_"が必要です
				if (param.Length > 1 && !String.IsNullOrEmpty(param[1])) {
					info.ParamSet("LR_" + param[0].ToUpper(),HttpUtility.UrlDecode(param[1],Encoding.GetEncoding("euc-jp")));
				}
			}
                        return querylist.Length > 0;
                }

                /// <summary>
                /// Reads the auction breadcrumb line from the page text and records its first
                /// category label and cleaned last label. Returns true only when the first crumb
                /// after the top is not a search-results crumb.
                /// </summary>
                protected override bool GetPankuzuFromDoc(Object doc,CSearchPageInfo info)
		{
			Regex r = new Regex("[^\\n\\r]*(オークショントップ[^\\n\\r]*>[^\\n\\r]*)[\\n\\r]");
			Match m = r.Match(HtmlDocumentInnerText(doc));
			if (m.Success) {
				String text = m.Groups[1].Value;				
				String[] list;
				int len;

				// Example: "top > A > B" sets LR_FIRST_CATWORD "A" and LAST_CATWORD from "B"; "top
				// > A > B > results" takes the crumb before the results one, "B". The back-link
				// text is stripped from a last crumb before cleaning.
				list = text.Split(new Char[]{'>'});
				len = list.Length;
				if (len > 0 && !list[1].Contains("検索結果")) {
					info.ParamSet("LR_FIRST_CATWORD",list[1].Trim());
					if (list[len-1].Contains("検索結果")) {
						if (len > 2) {
							info.ParamSet("LAST_CATWORD",IgnoreCharacters(list[len-2]));
						}
					}
					else if (len > 1) {
						info.ParamSet("LAST_CATWORD",IgnoreCharacters(list[len-1].Replace("<<前のページへ戻る","")));
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Converts the LR_ values gathered by AnalyzeParam into shared G_ values. Any non-numeric
		/// LR_E, LR_K, LR_SUB, LR_TR or LR_P throws, and the method then returns false, keeping the
		/// G_ values set before the failure.
		/// </summary>
		protected override bool GetGParams(CSearchPageInfo info)
		{
		 	try {
				String value = info.ParamGet("LR_SITEM");
				if (!String.IsNullOrEmpty(value)) {
					String mode = info.ParamGet("LR_F");
					switch (mode) {
						case "O":
							info.ParamSet("G_OR_KEYWORD",value);
							break;
						default:
							info.ParamSet("G_KEYWORD",value);
							break;
					}
				}
				if (!String.IsNullOrEmpty(info.ParamGet("LR_NITEM"))) {
					info.ParamSet("G_NOR_KEYWORD",info.ParamGet("LR_NITEM"));
				}
				// The first breadcrumb label gives the shared category through m_global_key_map;
				// an unknown or missing label sets "0".
				value = info.ParamGet("LR_FIRST_CATWORD");
				if (!String.IsNullOrEmpty(value) && m_global_key_map.Contains(value)) {
					info.ParamSet("G_CATEGORY",m_global_key_map[value]);
				}
				else {
					info.ParamSet("G_CATEGORY","0");
				}
				if (!String.IsNullOrEmpty(info.ParamGet("LR_MIN"))) {
					info.ParamSet("G_MIN_PRICE",info.ParamGet("LR_MIN"));
				}
				if (!String.IsNullOrEmpty(info.ParamGet("LR_MAX"))) {
					info.ParamSet("G_MAX_PRICE",info.ParamGet("LR_MAX"));
				}
				if (!String.IsNullOrEmpty(info.ParamGet("LR_E"))) {
					// Only LR_E 22 sets G_STATUS, LR_K 1 the new-item flag, LR_TR 2 the
					// free-shipping flag, and LR_SUB 2 or 3 and 4 the G_ABATCH values 1 and 2.
					int value2 = Int32.Parse(info.ParamGet("LR_E"));
					if (value2 == 22) {
						info.ParamSet("G_STATUS","1");
					}
				}
				if (!String.IsNullOrEmpty(info.ParamGet("LR_K"))) {
					int value2 = Int32.Parse(info.ParamGet("LR_K"));
					if (value2 == 1) {
						info.ParamSet("G_FLG_NEW","1");
					}
				}
				if (!String.IsNullOrEmpty(info.ParamGet("LR_SUB"))) {
					int value2 = Int32.Parse(info.ParamGet("LR_SUB"));
					if (value2 == 2 || value2 == 3) {
						info.ParamSet("G_ABATCH","1");
					}
					else if (value2 == 4) {
						info.ParamSet("G_ABATCH","2");
					}
				}
				if (!String.IsNullOrEmpty(info.ParamGet("LR_TR"))) {
					int value2 = Int32.Parse(info.ParamGet("LR_TR"));
					if (value2 == 2) {
						info.ParamSet("G_FLG_FSHIP","1");
					}
				}
				if (!String.IsNullOrEmpty(info.ParamGet("LR_S"))) {
					value = info.ParamGet("LR_S");
					// Local sort codes map to shared ones: 1 and 6 unchanged, 2 to 4, 3 to 5, 4 to
					// 2 and 5 to 3; other codes set nothing.
					switch (value) {
						case "1":
						case "6":
							info.ParamSet("G_SORT",value);
							break;
						case "2":
							info.ParamSet("G_SORT","4");
							break;
						case "3":
							info.ParamSet("G_SORT","5");
							break;
						case "4":
							info.ParamSet("G_SORT","2");
							break;
						case "5":
							info.ParamSet("G_SORT","3");
							break;
					}
				}
				if (!String.IsNullOrEmpty(info.ParamGet("LR_P"))) {
					int value2 = Int32.Parse(info.ParamGet("LR_P"));
					info.ParamSet("G_PAGE",value2);
				}
			}
			catch {
				return false;
			}
                        return true;

		}

		/// <summary>
		/// Reads a mall page into parameters on slot 0 only. Order matters: the URL and breadcrumb
		/// steps fill the LR_ values that GetGParams reads, and the item name is stored as
		/// G_KEYWORD before GetGParams so that a search keyword from LR_SITEM replaces it.
		/// ACTIVE_MALL is set last, and ProcSetParam then uses the local parameters.
		/// </summary>
		public override void AnalyzeParam(String aURL,Object aDoc,CSearchPageInfo aInfo)
		{
			if (m_idx != 0) {
				return;
			}
			if (! IsMallPage(aURL)) { return; }
			GetGenreIdFromUrl(aURL,aInfo);
			GetParamsFromURL(aURL,aInfo);
			GetPankuzuFromDoc(aDoc,aInfo);
			aInfo.ParamSet("G_KEYWORD",GetItemName(aURL,aDoc));
			GetGParams(aInfo);
			aInfo.ParamSet("ACTIVE_MALL",m_mall_id);
		}
	}
}
