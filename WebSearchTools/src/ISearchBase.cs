/*
 * Contract for a mall search engine as used by CSearchBase. It covers run control (a blocking
 * Proc, a polled ProcSlice with ProcStop, SearchInit and ResetGlobalPage), the item table, page
 * classification and search-parameter extraction from a browsed page, and mall identity and
 * images.
 */
using System.Drawing;

namespace WebSearchTools
{
    //--------------------------------------------------------------
    public interface ISearchBase
    {
        /// <summary>
        /// The same array object that receives results, so a caller sees later writes.
        /// </summary>
        string[,] prop_items
        {
            get;
        }
        int prop_items_count
        {
            get;
        }
        //--------------------------------------------------------------
        // 集約リスト取得
        //--------------------------------------------------------------
        bool Proc(CSearchPageInfo aParam);

        //--------------------------------------------------------------
        // 検索処理状態初期化
        //--------------------------------------------------------------
        void SearchInit();
        //--------------------------------------------------------------
        // 非同期スライスProc処理
        //--------------------------------------------------------------
        CSearchBase.PROC_STATUS ProcSlice(CSearchPageInfo aParam);
        //--------------------------------------------------------------
        // 非同期処理停止
        //--------------------------------------------------------------
        bool ProcStop();
        //--------------------------------------------------------------
        // ページの種類を判定する
        //--------------------------------------------------------------
        CSearchBase.PROC_PAGE_STATUS PageCheck(string aUrl, object aDoc);

        // 検索条件及びMallページ解析
        CSearchBase.PROC_PAGE_STATUS AnalyzePage(string aURL, object aDoc, CSearchPageInfo aInfo);
        //--------------------------------------------------------------
        string GetMallName();

        /// <summary>
        /// -1 is the base implementation's value when no mall is set.
        /// </summary>
        int GetMallID();
        //--------------------------------------------------------------
        bool IsMallPage(string aUrl);
        //--------------------------------------------------------------
        // 検索結果件数を返す * 楽天検索API専用 *
        //--------------------------------------------------------------
        int GetSearchNumberTotal();
        /// <summary>
        /// Both counts are cleared by ResetGlobalPage; the base class reads them but does not set
        /// them.
        /// </summary>
        int GetSearchNumberGet();
        //--------------------------------------------------------------
        // Mallタイトル取得
        //--------------------------------------------------------------
        Image GetImageTitle();
        //--------------------------------------------------------------
        // Mallアイコン画像取得
        //--------------------------------------------------------------
        Image GetImageIcon();

        // 検索キーワード取得
        string GetItemName(string aUrl, object aDoc);

        /// <summary>
        /// Extraction hooks such as this one get the page URL and a COM HTML document; AnalyzePage
        /// calls them through AnalyzeParam to fill a CSearchPageInfo.
        /// </summary>
        string GetKeywordExclude(string aUrl, object aDoc);
        // Hi価格取得
        int GetPriceHigh(string aUrl, object aDoc);
        // Low価格取得
        int GetPriceLow(string aUrl, object aDoc);
        // カテゴリID取得
        string GetCategoryID(string aUrl, object aDoc);
        // カテゴリ文字列取得
        string GetCategoryWords(string aUrl, object aDoc);

        // カテゴリ文字列取得
        string GetLCategory(int gID);

        /// <summary>
        /// Returns 0 in the base implementation.
        /// </summary>
        int GetGCategory(string aUrl, object aDoc);

        /// <summary>
        /// The base implementation returns "".
        /// </summary>
        string GetJanCode(string aUrl, object aDoc);

        //--------------------------------------------------------------
        // グローバルカウンター初期化
        //--------------------------------------------------------------
        void ResetGlobalPage();
    }

}
