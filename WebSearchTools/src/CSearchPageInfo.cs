/*
 * Holds a search's named parameters as parallel name and value arrays with a fill count. Lookups
 * are linear scans by exact name, and new names are appended in first-set order, which is also the
 * order UrlStruct substitutes them. Alongside sit mall identity, sort mode and the page status
 * from AnalyzePage. Copy gives CSearchBase a separate working copy, so hooks can change parameters
 * without touching the caller's object.
 */
using System;

namespace WebSearchTools
{
    //--------------------------------------------------------------
	public class CSearchPageInfo
	{
        /// <summary>
        /// Capacity of the parameter arrays; setting a 65th distinct name throws
        /// IndexOutOfRangeException.
        /// </summary>
        private const int cPARAM_MAX = 64;

        public int m_MallNo;
        public int m_sortmode;
        public int m_mall_id;
        public string m_mall_name;
        /// <summary>
        /// m_pname[i] and m_pdata[i] form a pair, and only entries with i below m_pcount count.
        /// </summary>
        public string[] m_pname;
        public object[] m_pdata;
        public int m_pcount;

        public CSearchBase.PROC_PAGE_STATUS m_status;
        //--------------------------------------------------------------
		public CSearchPageInfo()
		{
			// アイテム初期化
            m_MallNo = -1;
            // -1 means no mall; GetMallID in CSearchBase returns the same by default.
            m_mall_id = -1;
            m_mall_name = "";
            m_sortmode = 0;

            // 検索条件初期化
            m_pname = new String[cPARAM_MAX];
            m_pdata = new Object[cPARAM_MAX];
            m_pcount = 0;
        }
        //--------------------------------------------------------------
        public void Copy(CSearchPageInfo aInfo)
        {
            // Copies entries only up to the source count, so the destination arrays must be at
            // least that long (always 64 here). Values are copied as references, and the
            // destination's slots beyond the count keep old contents but are ignored.
            m_mall_id = aInfo.m_mall_id;
            m_mall_name = aInfo.m_mall_name;
            m_MallNo = aInfo.m_MallNo;
            m_status = aInfo.m_status;
            m_pcount = aInfo.m_pcount;
            m_sortmode = aInfo.m_sortmode;

            // 検索条件コピー
            for (int i = 0; i < m_pcount; i++)
            {
                m_pname[i] = aInfo.m_pname[i];
                m_pdata[i] = aInfo.m_pdata[i];
            }
        }
        //--------------------------------------------------------------
        // 与えられた名前のパラメータが登録済みかどうかを調べる
        //--------------------------------------------------------------
        private int ParamFind(String aName)
        {
            for (int i = 0; i < m_pcount; i++)
            {
                // Exact, case-sensitive comparison; the first match wins.
                if (m_pname[i] == aName)
                {
                    return i;
                }
            }
            return -1;
        }
        //--------------------------------------------------------------
        // 与えられた名前のパラメータの中にあるデータを空白にする
        //--------------------------------------------------------------
        public void ParamClear(String aName)
        {
            int i = ParamFind(aName);
            if (i != -1)
            {
                // Keeps the entry and only empties its value.
                m_pdata[i] = "";
            }
        }
        //--------------------------------------------------------------
        // すべてのパラメータを空白にする
        //--------------------------------------------------------------
        public void ParamClearAll()
        {
         
            // Slots are blanked and the count reset, so later ParamSet calls start again at index
            // 0.
            for (int i = 0; i < m_pcount; i++)
            {
                m_pname[i] = "";
                m_pdata[i] = "";
            }
 
            m_pcount = 0;
        }
        public void ParamSetIfNull(String aName, object aData)
        {
            // Sets the value only when the current one reads as "", i.e. missing or empty.
            if (ParamGet(aName).ToString() == "")
            {
                ParamSet(aName, aData);
            }
        }
        //--------------------------------------------------------------
        // パラメータをセットする
        //--------------------------------------------------------------
        public void ParamSet(String aName, object aData)
        {
            int i = ParamFind(aName);
            if (i == -1)
            {
                // A new name is appended at the end; an existing name keeps its position and only
                // its value changes.
                m_pname[m_pcount] = aName;
                m_pdata[m_pcount] = aData;
                m_pcount++;
            }
            else
            {
                m_pdata[i] = aData;
            }
        }
        public void ParamCopy(string from, string to)
        {
            // The value is copied as its string form, and an empty source leaves the target
            // untouched.
            if (ParamGet(from) != "")
            {
                ParamSet(to, ParamGet(from));
            }
        }
        //--------------------------------------------------------------
        // パラメータを取得する
        //--------------------------------------------------------------
        public String ParamGet(String aName)
        {
            int i = ParamFind(aName);
            if (i == -1)
            {
                return "";
            }
            else
            {
                // Returns the stored object's ToString, e.g. an int 5000 as "5000"; a missing name
                // gives "".
                return m_pdata[i].ToString();
            }
        }
        //--------------------------------------------------------------
        public String GetKeyword()
        {
            return ParamGet("KEYWORD");
        }
        //--------------------------------------------------------------
        public void SetKeyword(String aKeyword)
        {
            ParamSet("KEYWORD", aKeyword);
        }

        public String GetJanCode()
        {
            return ParamGet("JANCODE");
        }

        public void ClearJanCode()
        {
            // Keeps the entry with "" rather than removing it, so UrlStruct substitutes an empty
            // value and then drops that "name=&" pair from the URL.
            ParamSet("JANCODE", "");
        }

        public void SetJanCode(string aCode)
        {
            ParamSet("JANCODE", aCode);
        }
        //--------------------------------------------------------------
        public string GetCategoryID()
        {
            return ParamGet("CATEGORY_ID");
        }
        //--------------------------------------------------------------
        public string GetCategoryWords()
        {
            return ParamGet("CATEGORY_WORDS");
        }
    }
}
