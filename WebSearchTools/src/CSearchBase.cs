/*
 * Runs a paged web search against an XML endpoint and hands each page to an overridable Analyze
 * step, which fills the shared m_items table. A URL template with bracketed placeholders is filled
 * from a CSearchPageInfo, fetched, stripped of XML namespace prefixes and loaded into an
 * XmlDocument. Proc does this in one blocking loop. ProcSlice does it as a state machine that the
 * caller polls: INIT, OPEN, WAIT, CLOSE, PAGE. In WAIT, a WebSearchConnection fetches on a
 * thread-pool thread, and HttpGetCallback moves the state to CLOSE. Page counters (m_page per run,
 * m_globalpage_tmp/m_globalpage across runs) decide which page each URL asks for. Late-bound
 * helpers read COM HTML document objects, and virtual hooks classify pages and pull search
 * parameters from them.
 */
using System;
using System.Text;
using System.Xml;
using System.IO;
using System.Net;
using System.Drawing;
using System.Threading;
using System.Text.RegularExpressions;

namespace WebSearchTools
{
    //--------------------------------------------------------------
	public class CSearchBase : ISearchBase
	{
        /// <summary>
        /// States of the ProcSlice machine; ProcSlice returns the current one after each step, and
        /// PROC_END when a run has finished or failed.
        /// </summary>
        public enum PROC_STATUS
        {
            PROC_INIT,
            PROC_WAIT,
            PROC_OPEN,
            PROC_CLOSE,
            PROC_PAGE,
            PROC_END,
        }

        /// <summary>
        /// Result of PageCheck; the checks run in the order item, genre, search, so a page that
        /// matches several gets the first one.
        /// </summary>
        public enum PROC_PAGE_STATUS
        {
            PROC_PAGE_NONE,
            PROC_PAGE_ITEM,
            PROC_PAGE_GENRE,
            PROC_PAGE_SEARCH,
        }

        protected const int URLPARAM_MAX = 32;

        protected string m_mall_name;
        protected string m_mall_id;
        protected string m_mall_url;

        /// <summary>
        /// Dimensions of m_items: the first index has 37 slots and the second 256; the table is
        /// allocated once, in the constructor.
        /// </summary>
        private const int cITEMS_COLMAX = 37;
        private const int cITEMS_ROWMAX = 256;
        private const string cMALL_NAME = "";
        private const int BUFFER_SIZE = 1024;

        public static ManualResetEvent allDone;

        // 取得URL
        protected string m_initurl;
        /// <summary>
        /// m_initurl is the URL template with placeholders such as [PAGE], [COUNT] or parameter
        /// names in brackets; m_url is the template filled in for the current page by UrlStruct.
        /// </summary>
        protected string m_url;

        // ページ制御
        protected int m_page;
        /// <summary>
        /// Number of pages to fetch, compared against m_page in Proc and m_globalpage_tmp in
        /// ProcSlice; 0 means no limit.
        /// </summary>
        protected int m_maxpage;
        /// <summary>
        /// Substituted for [COUNT] in the URL, and the step added by PageNext when m_pagemode is
        /// false.
        /// </summary>
        protected int m_itemsperpage;
        /// <summary>
        /// True counts pages as 0, 1, 2 and so on; false counts item offsets, e.g. 0, 30, 60 with
        /// 30 items per page.
        /// </summary>
        protected bool m_pagemode;

        // 取得データ
        protected string m_buf;
        /// <summary>
        /// Encoding names passed to Encoding.GetEncoding: m_enc_url for URL-encoding parameter
        /// values, m_enc_page for decoding response bodies. The constructor does not set them, so
        /// they must hold valid names before Proc or ProcSlice runs.
        /// </summary>
        protected string m_enc_url;
        protected string m_enc_page;

        // 検索結果件数
        protected int m_searchcount_get;
        /// <summary>
        /// Returned by GetSearchNumberTotal and GetSearchNumberGet and cleared by ResetGlobalPage;
        /// this class sets them nowhere else.
        /// </summary>
        protected int m_searchcount_total;

        // 商品情報配列
        public string[,] m_items;
        /// <summary>
        /// Proc sets m_items_count to 0 before every page, while ProcSlice does so only in
        /// PROC_INIT, once per run.
        /// </summary>
        public int m_items_count;

        /// <summary>
        /// Created fresh in PROC_INIT and reused for every page of that ProcSlice run.
        /// </summary>
        protected XmlDocument m_xmldoc;
        protected PROC_STATUS m_status;
        protected MemoryStream m_requestData;
        protected byte[] m_bufferData;
        protected bool m_abort;
        /// <summary>
        /// m_globalpage is the committed page offset carried across runs and added to m_page in
        /// UrlStruct. m_globalpage_tmp advances with every PageNext and is copied into m_globalpage
        /// only by PageComplete.
        /// </summary>
        protected int m_globalpage;
        protected int m_globalpage_tmp;

        /// <summary>
        /// Returns the array object itself, so callers see later writes made by Analyze.
        /// </summary>
        public virtual string[,] prop_items
        {
            get
            {
                return m_items;
            }
        }

        public virtual int prop_items_count
        {
            get
            {
                return m_items_count;
            }
        }

        protected bool m_mall_janok = true;

        /// <summary>
        /// Replaced by each HttpGetThreadStart; HttpGetCallback compares the finished connection
        /// against it to ignore older fetches.
        /// </summary>
        private WebSearchConnection m_connect = new WebSearchConnection();

        /// <summary>
        /// BeginInvoke on this delegate runs a connection's HttpRequestGet on a thread-pool thread.
        /// </summary>
        private delegate void HttpRequestGetDelegate();

        //--------------------------------------------------------------
		public CSearchBase()
		{
			// Defaults are page-number mode, 30 items per page and a global offset of 0. m_maxpage
			// is 0 here, which means no page limit.
			m_initurl = "";
            m_url = "";
            m_buf = "";
            m_page = 0;
            m_maxpage = 0;
            m_abort = false;
            m_pagemode = true;  // default: page number
            m_itemsperpage = 30;
            m_globalpage = 0;
            m_globalpage_tmp = 0;

            // Leaves m_status at PROC_INIT, so the first ProcSlice call starts a run.
            SearchInit();

            m_items = new string[cITEMS_COLMAX, cITEMS_ROWMAX];
            m_items_count = 0;
		}

        //--------------------------------------------------------------
        // HTMLドキュメント文字列を返す
        //--------------------------------------------------------------
        protected String HtmlDocumentInnerHtml(object aDoc)
        {
            // Every HTML helper resolves a COM type from a fixed CLSID and invokes members by name
            // through reflection, so aDoc must be a COM HTML document object. This one has no
            // catch and throws on failure, unlike the element helpers further down.
            Type objHostType = Type.GetTypeFromCLSID(new Guid("3050F4E7-98B5-11CF-BB82-00AA00BDCE0B"));
            object objElements = objHostType.InvokeMember("documentElement", System.Reflection.BindingFlags.GetProperty, null, aDoc, null);
            return objHostType.InvokeMember("innerHTML", System.Reflection.BindingFlags.GetProperty, null, objElements, null).ToString();
        }

        //--------------------------------------------------------------
        // HTMLドキュメントのテキスト要素を返す
        //--------------------------------------------------------------
        protected String HtmlDocumentInnerText(object aDoc)
        {
            // Same late-bound path as HtmlDocumentInnerHtml, reading innerText of the root
            // element; failures throw to the caller.
            Type objHostType = Type.GetTypeFromCLSID(new Guid("3050F4E7-98B5-11CF-BB82-00AA00BDCE0B"));
            object objElements = objHostType.InvokeMember("documentElement", System.Reflection.BindingFlags.GetProperty, null, aDoc, null);
            return objHostType.InvokeMember("innerText", System.Reflection.BindingFlags.GetProperty, null, objElements, null).ToString();
        }
        //--------------------------------------------------------------
        // HTMLドキュメントからIDを指定して要素を返す
        //--------------------------------------------------------------
        protected object HtmlDocumentGetElementById(object aDoc, string aId)
        {
            try
            {
                // Any exception from the late-bound call, e.g. when aDoc is not such an object,
                // gives null.
                object[] objPara = new Object[1] { aId };
                Type objHostType = Type.GetTypeFromCLSID(new Guid("3050F4E7-98B5-11CF-BB82-00AA00BDCE0B"));
                object objElement = objHostType.InvokeMember("getElementById", System.Reflection.BindingFlags.InvokeMethod, null, aDoc, objPara);
                return objElement;
            }
            catch
            {
                return null;
            }
        }
        //--------------------------------------------------------------
        // HTMLドキュメントからタグ名を指定して要素配列を返す
        //--------------------------------------------------------------
        protected object HtmlDocumentGetElementsByTagName(object aDoc, string aTagname)
        {
            try
            {
                object[] objPara = new Object[1] { aTagname };
                Type objHostType = Type.GetTypeFromCLSID(new Guid("3050F4E7-98B5-11CF-BB82-00AA00BDCE0B"));
                // The collection returned here goes to HtmlElementCollectionCount and
                // HtmlElementCollectionItem.
                object objElement = objHostType.InvokeMember("getElementsByTagName", System.Reflection.BindingFlags.InvokeMethod, null, aDoc, objPara);
                return objElement;
            }
            catch
            {
                return null;
            }
        }

        //--------------------------------------------------------------
        // 要素配列の個数を返す
        //--------------------------------------------------------------
        protected int HtmlElementCollectionCount(object aElms)
        {
            try
            {
                Type objHostType = Type.GetTypeFromCLSID(new Guid("3050F4E7-98B5-11CF-BB82-00AA00BDCE0B"));
                // Any failure, including a null aElms, gives 0, so a loop driven by this count
                // does nothing.
                return (int)objHostType.InvokeMember("length", System.Reflection.BindingFlags.GetProperty, null, aElms, null);
            }
            catch
            {
                return 0;
            }
        }

        //--------------------------------------------------------------
        // インデックスを指定して要素を返す
        //--------------------------------------------------------------
        protected object HtmlElementCollectionItem(object aElms, int aIndex)
        {
            try
            {
                object[] objPara = new Object[1] { aIndex };
                Type objHostType = Type.GetTypeFromCLSID(new Guid("3050F4E7-98B5-11CF-BB82-00AA00BDCE0B"));
                // A failed call gives null. Passing null on to the element helpers that catch then
                // yields "" rather than an exception.
                object objElement = objHostType.InvokeMember("item", System.Reflection.BindingFlags.InvokeMethod, null, aElms, objPara);
                return objElement;
            }
            catch
            {
                return null;
            }
        }

        //--------------------------------------------------------------
        // 要素の属性値を名前に対応した値を取得する
        //--------------------------------------------------------------
        protected string HtmlElementGetAttribute(object aDoc, string aAttributeName)
        {
            try
            {
                object[] objPara = new Object[1] { aAttributeName };
                Type objHostType = Type.GetTypeFromCLSID(new System.Guid("3050F4E7-98B5-11CF-BB82-00AA00BDCE0B"));
                // When the attribute is absent, InvokeMember returns null and ToString throws; the
                // catch turns that, like any other failure, into "".
                string objRet = objHostType.InvokeMember("getAttribute", System.Reflection.BindingFlags.InvokeMethod, null, aDoc, objPara).ToString();
                return objRet;
            }
            catch
            {
                return "";
            }
        }

        //--------------------------------------------------------------
        // 要素のテキストを返す
        //--------------------------------------------------------------
        protected String HtmlElementInnerText(object aElm)
        {
            try
            {
                Type objHostType = Type.GetTypeFromCLSID(new Guid("3050F4E7-98B5-11CF-BB82-00AA00BDCE0B"));
                // A null element or a failed call gives "".
                return objHostType.InvokeMember("innerText", System.Reflection.BindingFlags.GetProperty, null, aElm, null).ToString();
            }
            catch
            {
                return "";
            }
        }

        //--------------------------------------------------------------
        // 要素のHTMLを返す
        //--------------------------------------------------------------
        protected String HtmlElementInnerHTML(object aElm)
        {
            try
            {
                Type objHostType = Type.GetTypeFromCLSID(new Guid("3050F4E7-98B5-11CF-BB82-00AA00BDCE0B"));
                return objHostType.InvokeMember("innerHTML", System.Reflection.BindingFlags.GetProperty, null, aElm, null).ToString();
            }
            catch
            {
                return "";
            }
        }

        //--------------------------------------------------------------
        // XML構造内のエスケープ文字を変換する
        //--------------------------------------------------------------
        protected String DecodeXmlEscape(String aText)
        {
            string aDest = aText;
            // Order matters: "&amp;" is replaced after the others. Otherwise "&amp;lt;" would
            // first become "&lt;" and then turn wrongly into "<". This still double-decodes input
            // that is already decoded.
            aDest = aDest.Replace("&quot;", "\"");
            aDest = aDest.Replace("&apos;", "'");
            aDest = aDest.Replace("&gt;", ">");
            aDest = aDest.Replace("&lt;", "<");
            aDest = aDest.Replace("&amp;", "&");
            // "&nbsp;" is replaced after "&amp;", so "&amp;nbsp;" also ends up as a single space.
            aDest = aDest.Replace("&nbsp;", " ");
            // XmlConvert.DecodeName turns _xHHHH_ escape sequences into characters, e.g.
            // "A_x0020_B" into "A B"; other text passes unchanged.
            aDest = XmlConvert.DecodeName(aDest);
            return aDest;
        }
        //--------------------------------------------------------------
        // XMLノードの属性を取得する
        //--------------------------------------------------------------
        protected int XmlAttrInt(XmlNode aNode, String aName)
        {
            // Only a null node is tolerated. A missing attribute makes Attributes[aName] null and
            // throws, and non-numeric text throws FormatException from Int32.Parse.
            if (aNode == null)
            {
                return 0;
            }
            String aData;
            int ret = 0;
            aData = aNode.Attributes[aName].InnerText;
            if (aData != "")
            {
                ret = Int32.Parse(aData);
            }
            return ret;
        }

        //--------------------------------------------------------------
        // XML属性文字列を取得する
        //--------------------------------------------------------------
        protected String XmlAttrStr(XmlNode aNode, String aName)
        {
            // A null node gives ""; a missing attribute throws.
            if (aNode == null)
            {
                return "";
            }
            return aNode.Attributes[aName].InnerText;
        }

        //--------------------------------------------------------------
        // グローバルカウンター初期化
        //--------------------------------------------------------------
        public void ResetGlobalPage()
        {
            // Clears the cross-run page offsets and result counts. Without this, the next run
            // continues from the last committed offset, and ProcSlice ends at once once
            // m_globalpage_tmp has reached m_maxpage.
            m_globalpage = 0;
            m_globalpage_tmp = 0;
            m_searchcount_total = 0;
            m_searchcount_get = 0;
        }

        //--------------------------------------------------------------
        // Xmlから取得文字列を取得結果に変換した文字列を返す
        //--------------------------------------------------------------
        protected String XmlNodeText(XmlNode aNode, String aName)
        {
            // aName is an XPath relative to aNode. The first match is entity-decoded; no match
            // gives "".
            if (aNode == null)
            {
                return "";
            }
            XmlNode xn;
            string tmp = "";
            xn = aNode.SelectSingleNode(aName);
            if (xn != null)
            {
                tmp = DecodeXmlEscape(xn.InnerText);
            }
            return tmp;
        }

        //--------------------------------------------------------------
        // Xmlから文字列を取得結果に変換した文字列を返す
        //   整数値になる場合は、いったん整数に置き換える
        //--------------------------------------------------------------
        protected String XmlNodeTextInt(XmlNode aNode, String aName)
        {
            // Parsing and reformatting normalises the number, e.g. "007" becomes "7". A null node,
            // a missing node or empty text gives "0"; non-integer text such as "12.5" throws
            // FormatException.
            if (aNode == null)
            {
                return "0";
            }
            XmlNode xn;
            int ret;
            string tmp = "0";
            xn = aNode.SelectSingleNode(aName);
            if (xn != null)
            {
                if (xn.InnerText == "")
                {
                    tmp = "0";
                }
                else
                {
                    ret = Int32.Parse(xn.InnerText);
                    tmp = ret.ToString();
                }
            }
            return tmp;
        }
        /// <summary>
        /// Like XmlNodeTextInt, but a null node, a missing node, empty text and a zero value all
        /// give "". For example, "000" parses to 0 and returns "".
        /// </summary>
        protected String XmlNodeTextIntZN(XmlNode aNode, String aName)
        {
            if (aNode == null)
            {
                return "";
            }
            XmlNode xn;
            int ret;
            string tmp = "";
            xn = aNode.SelectSingleNode(aName);
            if (xn != null)
            {
                if (xn.InnerText != "")
                {
                    ret = Int32.Parse(xn.InnerText);
                    tmp = ret.ToString();
                    if (tmp == "0")
                    {
                        tmp = "";
                    }
                }
            }
            return tmp;
        }

        //--------------------------------------------------------------
        // Xmlから文字列を取得結果に変換した文字列を返す
        //   整数値に変換して返す
        //--------------------------------------------------------------
        protected int XmlNodeInt(XmlNode aNode, String aName)
        {
            // Empty or missing text gives 0; non-integer text throws.
            if (aNode == null)
            {
                return 0;
            }
            XmlNode xn;
            int ret = 0;
            xn = aNode.SelectSingleNode(aName);
            if (xn != null && xn.InnerText != "")
            {
                ret = Int32.Parse(xn.InnerText);
            }
            return ret;
        }

        //--------------------------------------------------------------
        // 年のない終了日時を "yyyy/MM/dd HH:mm" にして返す
        //--------------------------------------------------------------
        protected String EndTimeText(String aText, String aFormat)
        {
            // The text has no year: a date more than half a year before now is next year's. Text
            // that does not match aFormat gives "".
            DateTime dt;
            if (!DateTime.TryParseExact(aText, aFormat, null, System.Globalization.DateTimeStyles.None, out dt))
            {
                return "";
            }
            // With no year in the format, TryParseExact gives the current year. A result more than
            // six months before now is moved forward one year.
            if (dt < DateTime.Now.AddMonths(-6))
            {
                dt = dt.AddYears(1);
            }
            return dt.ToString("yyyy/MM/dd HH:mm");
        }
        //--------------------------------------------------------------
        // Xmlから文字列を取得結果に変換した文字列を返す
        //    単精度浮動小数点数に変換してから返す
        //--------------------------------------------------------------
        protected String XmlNodeTextSingle(XmlNode aNode, String aName)
        {
            // Single.Parse and ToString use the current culture, e.g. "1.50" becomes "1.5". Empty
            // or missing text gives "0", and unparsable text throws.
            if (aNode == null)
            {
                return "0";
            }
            XmlNode xn;
            Single ret;
            string tmp = "0";
            xn = aNode.SelectSingleNode(aName);
            if (xn != null)
            {
                if (xn.InnerText == "")
                {
                    tmp = "0";
                }
                else
                {
                    ret = Single.Parse(xn.InnerText);
                    tmp = ret.ToString();
                }
            }
            return tmp;
        }
        //--------------------------------------------------------------
        // Xmlから文字列を取得結果に変換した文字列を返す
        //    真偽値文字列に変換して返す
        //--------------------------------------------------------------
        protected String XmlNodeTextBool(XmlNode aNode, String aName, String aTrueVal, String aFalseVal)
        {
            // A null node gives "", and a missing child gives "false".
            if (aNode == null)
            {
                return "";
            }

            XmlNode xn;
            string tmp = "false";
            xn = aNode.SelectSingleNode(aName);
            if (xn != null)
            {
                // aTrueVal wins when it is non-empty: only an exact match gives "true". Otherwise
                // a non-empty aFalseVal gives "false" only on an exact match and "true" for
                // anything else. When both are empty, the result stays "false".
                if ( aTrueVal != "")
                {
                    if (xn.InnerText == aTrueVal)
                    {
                        tmp = "true";
                    }
                    else
                    {
                        tmp = "false";
                    }
                }
                else if (aFalseVal != "")
                {
                    if (xn.InnerText == aFalseVal)
                    {
                        tmp = "false";
                    }
                    else
                    {
                        tmp = "true";
                    }
                }
            }
            return tmp;
        }

        //--------------------------------------------------------------
        protected String HttpRequestGet(String aUrl, Encoding aEnc)
        {
            // Synchronous fetch. Any exception gives "", which Proc treats as the end of the
            // search, and an empty body looks the same.
            try
            {
                WebRequest wr;
                wr = WebRequest.Create(aUrl);

                // The response is closed even when reading its body fails.
                using (WebResponse resp = wr.GetResponse())
                {
                    Stream st = resp.GetResponseStream();
                    StreamReader sr = new StreamReader(st, aEnc);
                    String ret;
                    ret = sr.ReadToEnd();
                    sr.Close();

                    return ret;
                }
            }
            catch
            {
                return "";
            }
        }
        protected string IgnoreCharacters(string aText)
        {
            // Entities are decoded first, so an encoded "&amp;" becomes "&" and is then turned
            // into a space too.
            string aDest = DecodeXmlEscape(aText);

            aDest = aDest.Replace("　", " ");
            aDest = aDest.Replace("・", " ");
            aDest = aDest.Replace("･", " ");
            aDest = aDest.Replace("＆", " ");
            aDest = aDest.Replace("&", " ");
            aDest = aDest.Replace("｜", " ");
            aDest = aDest.Replace("|", " ");

            aDest = aDest.Replace("／", " ");
            aDest = aDest.Replace("/", " ");

            aDest = aDest.Replace("「", " ");
            aDest = aDest.Replace("」", " ");
            aDest = aDest.Replace("（", " ");
            aDest = aDest.Replace("）", " ");

            aDest = aDest.Replace("【", " ");
            aDest = aDest.Replace("】", " ");
            aDest = aDest.Replace("、", " ");

            // Runs of spaces are kept and only the ends are trimmed; e.g. "【新品】A／B" becomes "新品 A
            // B".
            aDest = aDest.Trim();
            return aDest;
        }
        //--------------------------------------------------------------
        // ページを一つ進める
        //--------------------------------------------------------------
        protected void PageNext()
        {
            // ページモード判定
            if (m_pagemode)
            {
                // In page mode both counters step by one; in item mode they step by
                // m_itemsperpage, e.g. 0, 30, 60.
                m_page++;
                m_globalpage_tmp++;
            }
            else
            {
                m_page = m_page + m_itemsperpage;
                m_globalpage_tmp = m_globalpage_tmp + m_itemsperpage;
             }
        }
        protected void PageComplete()
        {
            // Commits the pages fetched so far. Since SearchInit resets m_page to 0, the next
            // run's URL starts at this offset.
            m_globalpage = m_globalpage_tmp;
        }
        //--------------------------------------------------------------
        protected void IgnoreNS()
        {
            // ネームスペース除去処理
            String aBuf;

            // Removes prefixed declarations such as xmlns:a="…" and xsi:…="…", then default
            // xmlns="…" declarations.
            aBuf = Regex.Replace(m_buf, "\\s+(xmlns|xsi):.*?\\s*=\\s*[\\'|\\\"].*?[\\'|\\\"]", "");
            aBuf = Regex.Replace(aBuf, "\\s+(xmlns|xsi)\\s*=[\\'|\\\"].*?[\\'|\\\"]", "");
            // Group 1 captures the name after "xmlns:" or "xsi:", which the loop treats as a
            // prefix to strip.
            Regex regText = new Regex("\\s+(xmlns|xsi):(?<1>.*?)\\s*=", RegexOptions.IgnoreCase);

 
            // Matches are taken from the original buffer, whose declarations are still present.
            // Each declared prefix followed by ':' is then removed from element and attribute
            // names in the cleaned text; text and attribute values keep it. The prefix is used as
            // a regex pattern as it stands.
            for (Match objMatch = regText.Match(m_buf); objMatch.Success; objMatch = objMatch.NextMatch())
            {
                string prefix = objMatch.Groups[1].Value + ":";
                // For example, <a:root xmlns:a="u"><a:item/></a:root> ends up as
                // <root><item/></root>.
                aBuf = Regex.Replace(aBuf, "(?<=</?)" + prefix + "|(?<=\\s)" + prefix + "(?=[\\w.-]+\\s*=)", "");
            }
            // With prefixes gone, LoadXml sees plain names, so XPath queries in Analyze need no
            // namespace manager.
            m_buf = aBuf;
        }
        protected bool IsJanCode(string aCode)
        {
            // Checks a 13-digit EAN/JAN code: exactly 13 ASCII digits plus a valid check digit. A
            // null code throws from IsMatch.
            Regex r = new Regex(@"^[0-9]{13}$");

            if (!r.IsMatch(aCode))
            {
                return false;
            }
            int sc;
            int sum = 0;
            // Digits at even indexes weigh 1 and those at odd indexes weigh 3. For
            // "4901234567894", the sum is 24 + 3*34 = 126 and (10000-126)%10 = 4, which matches
            // the last digit.
            for (int i = 0; i < 12; i++)
            {
                sc = int.Parse(aCode.Substring(i, 1));
                if (i % 2 == 0)
                {
                    sum = sum + sc;
                }
                else
                {
                    sum = sum + (3 * sc);
                }
            }
            // The large constant keeps the left side positive, so % never yields a negative value.
            // The sum is at most 6*9 + 3*6*9 = 216.
            int checkDigit = (10000 - sum) % 10;
            if (int.Parse(aCode.Substring(12, 1)) != checkDigit)
            {
                return false;
            }
            return true;
        }
        //--------------------------------------------------------------
        // 正規化
        // 文字列と正規表現からマッチ判定する
        //--------------------------------------------------------------
        protected bool IsRegMatch(String aBuf, String aReg)
        {
            // The pattern is compiled on each call, case-insensitive and multiline, so ^ and $
            // match at line breaks in the text.
            Regex r = new Regex(aReg, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            Match m = r.Match(aBuf);
            return m.Success;
        }

        //--------------------------------------------------------------
        // 文字列と正規表現からマッチ文字列を返す
        //--------------------------------------------------------------
        protected string IsRegMatchValue(String aBuf, String aReg)
        {
            // Returns the text of capture group 1, or "" when there is no match; a match whose
            // group is empty also returns "".
            Regex r = new Regex(aReg, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            Match m = r.Match(aBuf);
            if (m.Success)
            {
                return m.Groups[1].Value;
            }
            else
            {
                return "";
            }
        }


        public void SearchInit()
        {
            // Resets only per-run state (status, buffer, abort flag, m_page). Global offsets,
            // counts and the item table are kept.
            m_status = PROC_STATUS.PROC_INIT;
            m_buf = "";

            m_abort = false;
            m_page = 0;
         }

        //--------------------------------------------------------------
        // 検索処理実行
        //    aParam 検索条件 
		//--------------------------------------------------------------
		public bool Proc(CSearchPageInfo aParam)
		{
            // Blocking loop over pages. It returns false when UrlStruct fails, a fetch comes back
            // empty or Analyze returns false, and those paths skip SearchInit. LoadXml errors are
            // not caught here and reach the caller. Proc never calls PageComplete and does not
            // check m_abort.
            m_buf = "";
            Encoding enc;
            XmlDocument aXmlDoc = new XmlDocument();

            m_status = PROC_STATUS.PROC_INIT;
            AnalyzeInit();

            // ページ毎ループ
            enc = Encoding.GetEncoding(m_enc_page);
            // m_maxpage is compared with m_page in the same units PageNext uses. With m_maxpage 3
            // in page mode, pages 0, 1 and 2 are fetched; in item mode with 30 per page, m_page
            // jumps to 30 and the loop ends after one page. With m_maxpage 0, only a false return
            // ends it.
            while ((m_page < m_maxpage) || (m_maxpage == 0))
            {
                // 取得URL組み立て
                if (UrlStruct(aParam) == false)
                {
                    return false;
                }                

                // 取得データリクエスト
                m_buf = HttpRequestGet(m_url, enc);
                if (m_buf == "")
                {
                    return false;
                }

                IgnoreNS();

                // Malformed text throws XmlException to the caller of Proc.
                aXmlDoc.LoadXml(m_buf);

                // 商品情報配列クリア
                m_items_count = 0;

                //  fromXml
                if (Analyze(aXmlDoc) == false)
                {
                    return false;
                }

                // ページ送り処理
                PageNext();

            }

            // Reached only when m_maxpage > 0 and every page succeeded; m_page goes back to 0.
            SearchInit();

            return true;
		}
        //--------------------------------------------------------------
        // パラメータを設定する
        //--------------------------------------------------------------
        private string UrlParamSet(string aUrl, string aName, string aData, Encoding aEnc)
        {
            // HttpUtility.UrlEncode in the given encoding turns spaces into '+' and other bytes
            // into %XX. Every "[NAME]" occurrence is replaced, e.g. KEYWORD "a b" turns
            // "q=[KEYWORD]" into "q=a+b".
            string pkwd;
            pkwd = System.Web.HttpUtility.UrlEncode(aData, aEnc);
            return aUrl.Replace("[" + aName + "]", pkwd);
        }

        //--------------------------------------------------------------
        // 取得先URL文字列生成
        //--------------------------------------------------------------
        protected bool UrlStruct(CSearchPageInfo aParam)
        {
            Encoding enc;

            int pg;
            int cnt;
            CSearchPageInfo aInfo;
            aInfo = new CSearchPageInfo();
            // Works on a copy, so ProcSetParam can change or add parameters without touching the
            // caller's object.
            aInfo.Copy(aParam);

            if (ProcSetParam(aInfo) == false)
            {
                return false;
            }
            m_url = m_initurl;
            enc = Encoding.GetEncoding(m_enc_url);

            // E.g. a committed offset of 2 plus m_page 1 requests page 3; in item mode both values
            // are item offsets.
            pg = m_globalpage + m_page;
            m_url = UrlParamSet(m_url, "PAGE", pg.ToString(), enc);
            m_url = UrlParamSet(m_url, "COUNT", m_itemsperpage.ToString(), enc);

            for (cnt = 0; cnt < aInfo.m_pcount; cnt++)
            {
                m_url = UrlParamSet(m_url, aInfo.m_pname[cnt], aInfo.m_pdata[cnt].ToString(), enc);
            }
            // The trailing "&" lets the last parameter match the same patterns as the others, and
            // it stays at the end of the URL.
            m_url += "&";
            // Placeholders that no parameter filled, e.g. "g=[GENRE]&", become "g=&".
            m_url = Regex.Replace(m_url, @"=\[\w+?\]&", "=&");
            // Removes every "name=&" pair, including values set to "". Example: "?p=0&q=x&g=&"
            // becomes "?p=0&q=x&".
            m_url = Regex.Replace(m_url, @"(?<1>[^\?&]*?=&)", "");

            return true;
        }
        //--------------------------------------------------------------
        // 非同期スライス検索
        //--------------------------------------------------------------
        public PROC_STATUS ProcSlice(CSearchPageInfo aParam)
        {
            // Each call advances at most one state and returns the state reached. The caller keeps
            // calling until PROC_END, and in PROC_WAIT the calls just return PROC_WAIT until the
            // fetch finishes.
            bool isXmlParseResult = true;

            // all pages
            if (m_globalpage_tmp >= m_maxpage && m_maxpage > 0)
            {
                SearchInit();
                return PROC_STATUS.PROC_END;
            }

            // ProcStop sets the flag from another thread, and it is seen at the start of the next
            // call. The pages finished so far are committed. A fetch still running is dropped by
            // HttpGetCallback because the status is no longer PROC_WAIT.
            if (m_abort == true)
            {
                m_abort = false;
                SearchInit();
                PageComplete();
                return PROC_STATUS.PROC_END;
            }

            try
            {

                // PROC_WAIT has no case, so the status is returned unchanged until HttpGetCallback
                // sets PROC_CLOSE.
                switch (m_status)
                {
                    //--------------------------------------------------------------
                    // 初期化
                    //--------------------------------------------------------------
                    case PROC_STATUS.PROC_INIT:

                        // 取得変数初期化
                        m_buf = "";
                        m_abort = false;
                        m_items_count = 0;
                        m_xmldoc = new XmlDocument();
                            AnalyzeInit();

                        // 次QUERY
                        m_status = PROC_STATUS.PROC_OPEN;
                        break;
                    //--------------------------------------------------------------
                    // クエリ作成
                    //--------------------------------------------------------------
                    case PROC_STATUS.PROC_OPEN:
                        // リクエスト作成
                        if (UrlStruct(aParam) == false)
                        {
                            // A false from UrlStruct (ProcSetParam rejecting the parameters) ends
                            // the run and commits the offsets.
                            SearchInit();
                            PageComplete();
                            return PROC_STATUS.PROC_END;
                        }
                        // 次WAIT
                        m_status = PROC_STATUS.PROC_WAIT;
                        // Returns at once. The fetch runs on the thread pool, and its callback
                        // moves the status from PROC_WAIT to PROC_CLOSE.
                        HttpGetThreadStart(m_url, m_enc_page);
                        break;
                    //--------------------------------------------------------------
                    // クエリ完了監視
                    //--------------------------------------------------------------
                    case PROC_STATUS.PROC_CLOSE:
                        // 次PAGE
                        m_status = PROC_STATUS.PROC_PAGE;
                        // The fetched text is processed on the next call, not in this one.
                        break;
                    //--------------------------------------------------------------
                    // ページ取り込み
                    //--------------------------------------------------------------
                    case PROC_STATUS.PROC_PAGE:

                        // もしデータがなかったら終了
                        if (m_buf.Length == 0)
                        {
                            // An empty buffer, from a failed fetch or an empty body, ends the run
                            // and commits the offsets.
                            SearchInit();
                            PageComplete();
                            return PROC_STATUS.PROC_END;
                        }
                        IgnoreNS();
                        isXmlParseResult = true;
                        try
                        {
                            // Unlike Proc, parse errors are caught here and end the run.
                            m_xmldoc.LoadXml(m_buf);
                        }
                        catch
                        {
                            isXmlParseResult = false;
                        }
                        if (isXmlParseResult == false)
                        {
                            SearchInit();
                            // On a parse or Analyze failure, the committed offset jumps to
                            // m_maxpage without PageComplete, so a following run's URL starts
                            // there; m_globalpage_tmp is left as it is.
                            m_globalpage = m_maxpage;
                            return PROC_STATUS.PROC_END;
                        }

                        if (Analyze(m_xmldoc) == false)
                        {
                            SearchInit();
                            m_globalpage = m_maxpage;
                            return PROC_STATUS.PROC_END;
                        }

                        // ページ送り処理
                        PageNext();

                        // After PageNext, m_page is at least 1 in page mode, so with m_maxpage > 0
                        // each run fetches one page and ends. Example: with m_maxpage 3, three
                        // runs fetch global pages 0, 1 and 2, and the fourth call to start a run
                        // hits the limit check. With m_maxpage 0, the run keeps going.
                        if ((m_globalpage_tmp < m_maxpage && m_page == 0) || m_maxpage == 0)
                        {
                            m_status = PROC_STATUS.PROC_OPEN;
                        }
                        else
                        {
                            SearchInit();
                            PageComplete();
                            return PROC_STATUS.PROC_END;
                        }
                        break;
                }

            }
            catch (Exception)
            {
                // Any exception from a step ends the run without committing the offsets.
                SearchInit();
                return PROC_STATUS.PROC_END;
            }
            return m_status;
        }
        //--------------------------------------------------------------
        // ページ情報を返す
        //--------------------------------------------------------------
        public CSearchBase.PROC_PAGE_STATUS PageCheck(string aUrl, object aDoc)
        {
            // MALLに所属しているかを調べる
            if (IsMallPage(aUrl) == false)
            {
                // Non-mall URLs skip the page checks. Below, item pages take priority over genre
                // pages, and genre pages over search pages.
                return PROC_PAGE_STATUS.PROC_PAGE_NONE;
            }

            // 商品ページ判定
            if (IsItemPage(aUrl, aDoc) == true)
            {
                return PROC_PAGE_STATUS.PROC_PAGE_ITEM;
            }

            // ジャンルページ判定
            if (IsGenrePage(aUrl, aDoc) == true)
            {
                return PROC_PAGE_STATUS.PROC_PAGE_GENRE;
            }

            // 検索ページ判定
            if (IsSearchPage(aUrl, aDoc) == true)
            {
                return PROC_PAGE_STATUS.PROC_PAGE_SEARCH;
            }

            return PROC_PAGE_STATUS.PROC_PAGE_NONE;
        }

        public int GetSearchNumberTotal()
        {
           return m_searchcount_total;
        }

        //--------------------------------------------------------------
        // 検索結果件数を返す * 楽天検索API専用 *
        //--------------------------------------------------------------
        public int GetSearchNumberGet()
        {
            return m_searchcount_get;
        }

        //--------------------------------------------------------------
        // 任意のサイトのURL文字列から検索パラメータを取得する
        //--------------------------------------------------------------
        protected virtual bool GetParamsFromURL(string url, CSearchPageInfo info)
        {
            return false;  //各サイト毎の実装を想定
        }

        //--------------------------------------------------------------
        // 検索パラメータ取得
        //--------------------------------------------------------------
        public CSearchBase.PROC_PAGE_STATUS AnalyzePage(string aURL, object aDoc, CSearchPageInfo aInfo)
        {
            CSearchBase.PROC_PAGE_STATUS status = PROC_PAGE_STATUS.PROC_PAGE_NONE;

            // Cleared first, so a caller gets an empty parameter list even when the result is
            // PROC_PAGE_NONE.
            aInfo.ParamClearAll();

            // ページ判定
            status = PageCheck(aURL, aDoc);
            
            if (status != PROC_PAGE_STATUS.PROC_PAGE_NONE)
            {
                // Mall情報取得
                aInfo.m_mall_id = GetMallID();
                aInfo.m_mall_name = GetMallName();
                aInfo.m_status = status;
                // 検索パラメータ取得
                AnalyzeParam(aURL, aDoc, aInfo);
            }
            return status;
        }
        /// <summary>
        /// KEYWORD, EXCLUDE, CATEGORY_ID and CATEGORY_WORDS are always stored, possibly as "". The
        /// prices are stored only when positive, so 0 adds no entry, and the sort order goes into
        /// m_sortmode rather than the list.
        /// </summary>
        public virtual void AnalyzeParam(string aURL, object aDoc, CSearchPageInfo aInfo)
        {

            // デフォルト設定
            aInfo.ParamSet("KEYWORD", GetItemName(aURL, aDoc));
            aInfo.ParamSet("EXCLUDE", GetKeywordExclude(aURL, aDoc));
            int price;
            price = GetPriceHigh(aURL, aDoc);
            if (price > 0)
            {
                aInfo.ParamSet("PRICE_HIGH", price);
            }
            price = GetPriceLow(aURL, aDoc);
            if (price > 0)
            {
                aInfo.ParamSet("PRICE_LOW", price);
            }
            aInfo.ParamSet("CATEGORY_ID", GetCategoryID(aURL, aDoc));
            aInfo.ParamSet("CATEGORY_WORDS", GetCategoryWords(aURL, aDoc));
            aInfo.m_sortmode = GetSortOrder(aURL, aDoc);
        }

        /// <summary>
        /// Called by UrlStruct on a copy of the parameters before each page. Returning false ends
        /// the search: Proc returns false and ProcSlice returns PROC_END.
        /// </summary>
        public virtual bool ProcSetParam(CSearchPageInfo aParam)
        {
            return true;
        }
        //--------------------------------------------------------------
		public virtual string GetMallName()
		{
            return "";
		}
        //--------------------------------------------------------------
        public virtual int GetMallID()
        {
            // -1 matches the "no mall" default of CSearchPageInfo.m_mall_id.
            return -1;
		}
        //--------------------------------------------------------------
        public virtual Image GetImageTitle()
        {
            return null;
        }
        //--------------------------------------------------------------
        public virtual Image GetImageIcon()
        {
            return null;
        }
        //--------------------------------------------------------------
        public virtual void AnalyzeInit()
        {
        }
        //--------------------------------------------------------------
        // コンテンツ行アクセス
        //--------------------------------------------------------------
		protected virtual bool Analyze(XmlDocument aDoc)
		{
			// The base returns false, so without an override Proc returns false after the first
			// fetch and ProcSlice ends the run.
			return false;
		}
        
        //--------------------------------------------------------------
        public virtual bool IsMallPage(string aUrl)
        {
            return false;
        }
        //--------------------------------------------------------------
        protected virtual bool IsItemPage(string aUrl, object aDoc)
        {
            return false;
        }
        //--------------------------------------------------------------
        protected virtual bool IsGenrePage(string aUrl, object aDoc)
        {
            return false;
        }
        protected virtual bool IsSearchPage(string aUrl, object aDoc)
        {
            return false;
        }
        //--------------------------------------------------------------
        public virtual string GetItemName(string aUrl, object aDoc)
        {
            return "";
        }
        //--------------------------------------------------------------
        public virtual string GetKeywordExclude(string aUrl, object aDoc)
        {
            return "";
        }
        //--------------------------------------------------------------
        public virtual int GetPriceHigh(string aUrl, object aDoc)
        {
            return 0;
        }
        //--------------------------------------------------------------
        public virtual int GetPriceLow(string aUrl, object aDoc)
        {
            return 0;
        }
        //--------------------------------------------------------------
        public virtual string GetCategoryID(string aUrl, object aDoc)
        {
            return "";
        }
        //--------------------------------------------------------------
        public virtual string GetCategoryWords(string aUrl, object aDoc)
        {
            return "";
        }
        //--------------------------------------------------------------
        public virtual string GetLCategory(int gID)
        {
            //IDカテゴリをString型のカテゴリ名称に変換する
            return "";
        }

        public virtual int GetGCategory(string aUrl, object aDoc)
        {
            return 0;
        }

        //--------------------------------------------------------------
        protected virtual bool GetPankuzuFromDoc(Object doc, CSearchPageInfo info)
        {
            return false;
        }
        //--------------------------------------------------------------
        protected virtual bool GetGenreIdFromUrl(string aUrl, CSearchPageInfo aInfo)
        {
            return false;
        }
        //--------------------------------------------------------------
        protected virtual bool GetGParams(CSearchPageInfo info)
        {
            return false;
        }
        //--------------------------------------------------------------
        // JANコードを取得する
        //--------------------------------------------------------------
        public virtual string GetJanCode(string aUrl, object aDoc)
        {
            return "";
        }
        //--------------------------------------------------------------
        // 並び替え方法を取得する
        //--------------------------------------------------------------
        public virtual int GetSortOrder(string aUrl, object aDoc)
		{
			return 0;
		}
        //--------------------------------------------------------------
        public bool ProcStop()
        {
            // Only sets a flag, which ProcSlice checks at its next call; Proc does not look at it.
            m_abort = true;
            return true;
        }
        //--------------------------------------------------------------
        // 非同期取得完了
        //--------------------------------------------------------------
        private void HttpGetCallback(IAsyncResult ar)
        {
            // Runs on a thread-pool thread. m_buf and m_status are written without locking and
            // read by the thread polling ProcSlice. EndInvoke is never called. Only the latest
            // fetch of a run still waiting counts: one that ends after a stop is dropped.
            if (ar.AsyncState != m_connect || m_status != PROC_STATUS.PROC_WAIT)
            {
                return;
            }
            // m_buf is written before the status changes, so the next ProcSlice call moves to
            // PROC_PAGE with the text already in place.
            m_buf = m_connect.m_buf;
            m_status = PROC_STATUS.PROC_CLOSE;
        }
        //--------------------------------------------------------------
        // 非同期取得開始
        //--------------------------------------------------------------
        public bool HttpGetThreadStart(string aUrl, string aEnc)
        {
            // Each fetch has its own connection, so one that is still running after a stop
            // writes only to its own.
            m_connect = new WebSearchConnection();
            HttpRequestGetDelegate dlg = new HttpRequestGetDelegate(m_connect.HttpRequestGet);
            // An unknown encoding name throws here, before any thread starts.
            m_connect.m_enc_page = Encoding.GetEncoding(aEnc);
            m_connect.m_url = aUrl;
            // Set before BeginInvoke, so even a callback that finishes at once finds PROC_WAIT.
            m_status = PROC_STATUS.PROC_WAIT;
            // The connection goes in as AsyncState, and HttpGetCallback checks it against
            // m_connect.
            dlg.BeginInvoke(new AsyncCallback(HttpGetCallback), m_connect);
            return true;
        }
    }
}
