using System.Threading;
using System.Web;
using WebSearchGlobal;

namespace AuctionFinderBar
{
	/// <summary>
	/// 利用ログ送信クラス。イベントごとに1件のGETリクエストをベンダーのAPIへ送る。
	/// </summary>
	internal class SFSendLog
	{
		public void RegisterUrl(string url)
		{
			Send("url", "url", url);
		}

		public void RegisterOption(string name, string value)
		{
			Send("option", "name", name, "value", value);
		}

		public void RegisterKeyword(string keyword, string genre)
		{
			Send("keyword", "keyword", keyword, "genre", genre);
		}

		public void RegisterRanking(string rank, string word)
		{
			Send("ranking", "rank", rank, "word", word);
		}

		public void RegisterProduct(string keyword, string genre, string mallId, string mallName, string productName,
			string price, string itemUrl, string imageUrl, string end, string bids, string bidderBuy, string reserved,
			string id, string storeName, string itemlistUrl, string ratingUrl)
		{
			Send("product", "keyword", keyword, "genre", genre, "mallId", mallId, "mallName", mallName,
				"productName", productName, "price", price, "itemUrl", itemUrl, "imageUrl", imageUrl, "end", end,
				"bids", bids, "bidderBuy", bidderBuy, "reserved", reserved, "id", id, "storeName", storeName,
				"itemlistUrl", itemlistUrl, "ratingUrl", ratingUrl);
		}

		/// <summary>
		/// 名前と値の組を URL エンコードして送る。送信はスレッドプールで行い、失敗は無視する。
		/// </summary>
		private void Send(string action, params string[] fields)
		{
			ThreadPool.QueueUserWorkItem(delegate
			{
				string url = Defines.cAPI_BASE_URL + "?page=Log&action=" + action + "&serial=" + new InfoTools().LoadPluginID();
				for (int i = 0; i + 1 < fields.Length; i += 2)
				{
					url += "&" + fields[i] + "=" + HttpUtility.UrlEncode(fields[i + 1]);
				}
				InfoTools.HttpRequestGet(url, "UTF-8");
			});
		}
	}
}
