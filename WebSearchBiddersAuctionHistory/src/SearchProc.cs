/*
 * Wraps an auction-history search API for one mall. Each constructor call takes a rotating slot
 * number, and the first call fills two shared static tables: global category number to local
 * category ids, and Japanese category title to global number. ProcSetParam turns the generic
 * G_CATEGORY and G_KEYWORD parameters into CATEGORY and KEYWORD, or refuses the request, and
 * AnalyzeInit sets paging and encodings before Analyze copies each item of an apiResponse XML page
 * into the m_items grid. The URL and page-type checks all answer false.
 */
using System;
using System.Xml;
using System.Drawing;
using WebSearchBiddersAuctionHistory;

namespace WebSearchTools
{
	public class SearchProc : CSearchBase
	{
		/// <summary>
		/// Maps a global category number to local ids, and the slot number m_idx picks one of them.
		/// Key 10 holds two ids, so slot 0 gets "3", slot 1 gets "4" and higher slots get none.
		/// </summary>
		static System.Collections.Hashtable	m_local_id_map = null;
		static System.Collections.Hashtable	m_global_key_map = null;
		/// <summary>
		/// This instance's slot, from 0 to 5. Only slot 0 resolves global categories or searches
		/// without a category.
		/// </summary>
		int		m_idx = 0;
		static int m_idx_counter = 0;
		public override string [,] prop_items { get { return m_items; } }
		public override int prop_items_count { get { return m_items_count; } }
		public SearchProc()
		{
			m_mall_name = Resource.MALL_NAME;
			m_mall_url = Resource.URL;
			m_mall_id = Resource.MALL_ID;
			// Slots rotate: with the counter at 5 this instance gets slot 5, the counter becomes 6
			// and resets to 0, so the next instance gets slot 0 again.
			if ( m_idx_counter<=0) m_idx_counter=0;
			m_idx = m_idx_counter++;
			if ( m_idx_counter>5 )
				m_idx_counter=0;
			// Both tables are static and built only by the first constructor, so every instance
			// shares them.
			if ( m_local_id_map==null ) {
				m_local_id_map = new System.Collections.Hashtable();
				m_local_id_map.Add( 1, new string [] { "7" } );
				m_local_id_map.Add( 2, new string [] { "8" } );
				m_local_id_map.Add( 3, new string [] { "2" } );
				m_local_id_map.Add( 4, new string [] { "212" } );
				m_local_id_map.Add( 5, new string [] { "909" } );
				m_local_id_map.Add( 6, new string [] { "1019" } );
				m_local_id_map.Add( 7, new string [] { "6" } );
				m_local_id_map.Add( 8, new string [] { "5" } );
				m_local_id_map.Add( 9, new string [] { "508" } );
				m_local_id_map.Add( 10, new string [] { "3", "4" } );
				m_local_id_map.Add( 11, new string [] { "27" } );
				m_local_id_map.Add( 12, new string [] { "10" } );
				m_local_id_map.Add( 13, new string [] { "921" } );
				m_local_id_map.Add( 14, new string [] { "931" } );
				m_local_id_map.Add( 15, new string [] { "9" } );
				m_local_id_map.Add( 16, new string [] { "11" } );
				m_local_id_map.Add( 17, new string [] { "1" } );
				m_local_id_map.Add( 18, new string [] { "211" } );
				m_local_id_map.Add( 19, new string [] { "28" } );
				m_local_id_map.Add( 20, new string [] { "ZZZ3396" } );
				m_local_id_map.Add( 21, new string [] { "ZZZ3396" } );
				m_local_id_map.Add( 22, new string [] { "ZZZ3396" } );
			}
			if ( m_global_key_map == null ) {
				m_global_key_map = new System.Collections.Hashtable();
				// Keys must match the category title exactly; GetGCategory does no trimming or
				// partial match.
				m_global_key_map.Add("コンピュータ", 1 );
				m_global_key_map.Add("家電・AV・カメラ", 2 );
				m_global_key_map.Add("音楽・映画・DVD", 3 );
				m_global_key_map.Add("本・雑誌・コミック", 4 );
				m_global_key_map.Add("グルメ・ドリンク", 5 );
				m_global_key_map.Add("おもちゃ・ゲーム", 6 );
				m_global_key_map.Add("アンティーク・コレクション", 7 );
				m_global_key_map.Add("スポーツ・アウトドア", 8 );
				m_global_key_map.Add("自動車・バイク", 9 );
				// Two titles share number 10, so either one leads to the local ids "3" or "4".
				m_global_key_map.Add( "ファッション", 10 );
				m_global_key_map.Add( "ブランド", 10 );
				m_global_key_map.Add("アクセサリー・時計", 11 );
				m_global_key_map.Add("キッズ・ベビー", 12 );
				m_global_key_map.Add("ヘルス・ビューティー", 13 );
				m_global_key_map.Add("ペット・いきもの", 14 );
				m_global_key_map.Add("住まい・インテリア・花", 15 );
				m_global_key_map.Add("ビジネス・事務・店舗用品・文房具", 16 );
				m_global_key_map.Add("タレント・キャラクターグッズ", 17 );
				m_global_key_map.Add("チケット・金券", 18 );
				m_global_key_map.Add("ホビー・カルチャー", 19 );
			}
		}
		~SearchProc()
		{
		}
		public override string GetMallName()
		{
			return( m_mall_name );
		}
		public override int GetMallID()
		{
			// int.Parse throws if the mall id resource is not numeric.
			return(int.Parse( m_mall_id ));
		}
		public override Image GetImageIcon()
		{
			return(Resource.ICON2 );
		}
		public override string GetLCategory(int gID)
		{
			// An unknown gID, or a slot past the end of the id array, gives "". For example, gID
			// 10 with slot 2 has only two ids and returns "".
			if ( m_local_id_map.Contains(gID) ) {
				string []	map = m_local_id_map[gID] as string [];
				if ( map.Length>m_idx ) {
					return(map[m_idx]);
				}
			}
			return( "");
		}
		public override int GetGCategory(string aUrl, Object aDoc)
		{
			// Only slot 0 resolves a title; every other slot returns 0.
			if ( m_idx==0 ) {
				string	title = GetCategoryWords( aUrl, aDoc );
				if ( !string.IsNullOrEmpty(title) ) {
					if ( m_global_key_map.Contains(title) ) {
						return( (int)m_global_key_map[title] );
					}
				}
			}
			return(0);
		}
		public override bool ProcSetParam(CSearchPageInfo aParam)
		{
			string	lcat = aParam.ParamGet( "G_CATEGORY" );
			// An empty G_CATEGORY counts as no category; any other value must parse as an int.
			lcat = GetLCategory( string.IsNullOrEmpty(lcat) ? 0 : int.Parse(lcat));
			// With no local category, slot 0 goes on to search without one and other slots refuse.
			// Global numbers 20 to 22 map to ZZZ3396, which is always refused.
			if ( string.IsNullOrEmpty(lcat) || lcat=="0" ) {
				if ( m_idx>0 )
					return(false);
			} else {
				if ( lcat=="ZZZ3396" )
					return(false);
				aParam.ParamSet( "CATEGORY", lcat );
			}
			// G_KEYWORD wins over LAST_CATWORD. With neither present no request is made, even when
			// a category is set.
			string	keyword = aParam.ParamGet( "G_KEYWORD" );
			if ( !string.IsNullOrEmpty( keyword ) ) {
				aParam.ParamSet( "KEYWORD", keyword );
			} else {
				keyword = aParam.ParamGet( "LAST_CATWORD" );
				if ( !string.IsNullOrEmpty(keyword) ) {
					aParam.ParamSet( "KEYWORD", keyword );
				} else {
					return(false);
				}
			}
			// Every accepted parameter set pauses 150 ms before returning.
			System.Threading.Thread.Sleep(150);
			return( true );
		}
		public override void	AnalyzeInit()
		{
			// A zero m_maxpage makes Analyze read the totals from the first response it parses.
			m_maxpage = 0;
			m_page = 1;
			m_initurl = Resource.URL;
			m_enc_url = "UTF-8";
			// Requests are encoded as UTF-8 and response pages decoded as EUC-JP.
			m_enc_page = "euc-jp";
			m_pagemode = true;
			m_itemsperpage = 50;
		}
		protected override bool	Analyze( XmlDocument aDoc )
		{
			m_items_count = 0;
			XmlNode		guide = aDoc.SelectSingleNode( "apiResponse");
			if ( guide==null ) 
				return(false);
			// 指定したクエリがマッチしたページ数
			if ( m_maxpage==0 ) {
				// The total keeps the largest item count seen, so later responses never lower it.
				int		count = XmlNodeInt( guide, "results/result/itemSearchResult/itemCount" );
				if ( count>m_searchcount_total )
					m_searchcount_total = count;
				m_maxpage = XmlNodeInt( guide, "results/result/itemSearchResult/totalPage" );
				// A missing or zero totalPage still counts as one page.
				if ( m_maxpage==0 )
					m_maxpage = 1;
			}
			// Items are read relative to the apiResponse node. An empty list returns false with
			// m_items_count already reset to 0.
			XmlNodeList	itemList = guide.SelectNodes("itemList/item");
			if ( itemList.Count==0 )
				return(false);
			foreach ( XmlNode item in itemList) {
				// Each item fills one column of m_items, and idx walks the rows 0 to 36 in the
				// order the numbered comments give.
				int		idx=0;
				//0 MALL_ID
				m_items[idx++,m_items_count] = m_mall_id;
				//1 MALL_NAME
				m_items[idx++,m_items_count] = m_mall_name;
				//2 GENRE_ID
				m_items[idx++,m_items_count] = "";
				//3 GENRE_NAME
				m_items[idx++,m_items_count] = "";
				//4 CATEGORY_NAME
				m_items[idx++,m_items_count] = "";
				//5 ITEM_NAME
				m_items[idx++,m_items_count] = XmlNodeText( item, "title" );
				//6 PRICE
				m_items[idx++,m_items_count] = XmlNodeText( item, "price" );
				//7 POST_PRICE
				m_items[idx++,m_items_count] = "";
				//8 STOCK_STATUS
				m_items[idx++,m_items_count] = "";
				//9 STOCK_NUM
				m_items[idx++,m_items_count] = "";
				//10 URL
				m_items[idx++,m_items_count] = XmlNodeText( item, "url" );
				//11 IMG_URL
				m_items[idx++,m_items_count] = XmlNodeText( item, "thumbnailUrl" );
				//12 REVIEW_NUM
				m_items[idx++,m_items_count] = "0";
				//13 REVIEW_AVE
				m_items[idx++,m_items_count] = "0";
				//14 COUNT_ALL
				m_items[idx++,m_items_count] = "0";
				//15 COUNT_WEEK
				m_items[idx++,m_items_count] = "0";
				//16 CATEGORY_COUNT
				m_items[idx++,m_items_count] = "";
				//17 AVERAGE_PRICE
				m_items[idx++,m_items_count] = "false";
				//18 SALE_POINT_FLAG
				m_items[idx++,m_items_count] = "true";
				//19 SELLER_COUNT
				m_items[idx++,m_items_count] = "";
				//20 SELLER_AVERAGE_PRICE
				m_items[idx++,m_items_count] = "";
				//21 SELLER_AVERAGE_POST_PRICE
				m_items[idx++,m_items_count] = "";
				//22 A_SELLER_FLAG
				m_items[idx++,m_items_count] = "false";
				//23 SALE_SELLER_POINT_FLAG
				m_items[idx++,m_items_count] = "true";
				//24 GET_POINT
				m_items[idx++,m_items_count] = "0";
				//25 SELLER_GET_POINT
				m_items[idx++,m_items_count] = "0";
				//26 REf_URL
				m_items[idx++,m_items_count] = XmlNodeText( item, "url" );
				//27 ORDER_DATE
				m_items[idx++,m_items_count] = XmlNodeText( item, "bidDate" );
				//28 ORDER_PRICE
				m_items[idx++,m_items_count] = XmlNodeText( item, "bid" );
				//29 ORDER_QUANTITY
				m_items[idx++,m_items_count] = "0";
				//30 ORDER_POINT
				m_items[idx++,m_items_count] = "0";
				//31 START_FIXED_PRICE_FLAG
				m_items[idx++,m_items_count] = "";
				//32 SELLER_ALLON_FLAG
				m_items[idx++,m_items_count] = "false";
				//33 ID MALL
				m_items[idx++,m_items_count] = "";
				//34 Seller ID
				m_items[idx++,m_items_count] = "";
				//35
				m_items[idx++,m_items_count] = System.DateTime.Now.ToString();
				//36
				m_items[idx++,m_items_count] = XmlNodeText( item, "bidDate" );
				// The column index and m_searchcount_get advance once per item; nothing here
				// checks m_items capacity.
				m_items_count++;
				m_searchcount_get++;
			}
			return(true);
		}
		//URLからページの種類を判別
		public override bool IsMallPage( string aUrl )
		{
			// No URL is taken as this mall's page, so page-based handling never applies to this
			// source.
			return( false );
		}
		protected override bool IsItemPage( string aUrl, Object aDoc )
		{
			return( false );
		}
		protected override bool IsGenrePage( string aUrl, Object aDoc )
		{
			return( false );
		}
		protected override bool IsSearchPage( string aUrl, Object aDoc )
		{
			return( false );
		}
		//商品名を返す
		public override string GetItemName( string aUrl, Object aDoc )
		{
			// Item names come only from Analyze; this lookup always yields "".
			return( "" );
		}
	}
}
