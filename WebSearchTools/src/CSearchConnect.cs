/*
 * Holds one HTTP GET. Set m_url and m_enc_page, then call HttpRequestGet; CSearchBase does this on
 * a thread-pool thread. The body arrives in m_buf, and m_status records how far the request got.
 * RequestState is a plain holder that allocates a 1024-byte read buffer and an empty string
 * builder.
 */
using System.Text;
using System.IO;
using System.Net;
using System.Threading;

namespace WebSearchTools
{
    public class WebSearchConnection
    {
        /// <summary>
        /// 0 while starting, 1 once a response arrives, 2 after the body is read, and -1 on any
        /// exception.
        /// </summary>
        public int m_status;
        public string m_url;
        public Encoding m_enc_page;
        public string m_buf;

        //--------------------------------------------------------------
        public void HttpRequestGet()
        {
            // Reset first so a reused object shows no earlier result.
            m_buf = "";
            m_status = 0;

            try
            {

                WebRequest wr;
                // The timeout set below is 15000 ms, so GetResponse gives up after 15 seconds and
                // the catch sets -1.
                wr = WebRequest.Create(m_url);
                //２０１１／３／２３ 楽天検索のタイムアウトエラー防止用追加
                wr.Timeout = 15000;

                // The response is closed even when reading its body fails.
                using (WebResponse resp = wr.GetResponse())
                {
                    m_status = 1;
                    Stream st = resp.GetResponseStream();
                    StreamReader sr = new StreamReader(st, m_enc_page);
                    m_buf = sr.ReadToEnd();
                    sr.Close();
                    m_status = 2;
                }
            }
            catch
            {
                // m_buf is assigned only after ReadToEnd completes, so on failure it stays "",
                // which CSearchBase treats as the end of the run.
                m_status = -1;
            }

        }
    }
    /// <summary>
    /// 非同期処理に必要な情報を1つにまとめたクラス
    /// </summary>
    public class RequestState
    {
        /// <summary> 非同期通信で送る文字列のバッファ </summary>
        public System.Text.StringBuilder requestData;
        /// <summary> 非同期通信で受け取るデータのバッファ </summary>
        public byte[] BufferRead;
        /// <summary> 要求を発信するWebリクエストオブジェクト </summary>
        public System.Net.HttpWebRequest request;
        /// <summary> データ取得用Responseオブジェクト </summary>
        public System.Net.HttpWebResponse response;
        /// <summary> 応答先のストリーム </summary>
        public System.IO.Stream streamResponse;
        /// <summary> バッファ・サイズ </summary>
        private const int BUFFER_SIZE = 1024;
 
 
        /// <summary> コンストラクタです。 </summary>
        public RequestState() {
            // Allocates the read buffer and string builder; the response fields start unset.
            BufferRead = new byte[BUFFER_SIZE ];
            requestData = new StringBuilder("");
            request = null;
            streamResponse = null;
        }
    }

}
