/*
 * A user control that shows a keyword box, a search button and a message label, and passes every
 * search back to the owning Toolbar. The constructor builds the designer controls, stores the
 * Toolbar and puts the panel in its empty-keyword state. The owner then switches states with
 * SetSearchView, SetKeyword or SetErrorMessage, which all share label1 and the visibility of the
 * box, the button and labelBreak. Pressing Enter in the box or clicking the button first stores
 * the box text with SetSearchKeyword and then calls Search with the same text.
 */
namespace AuctionFinderBar
{
    using System;
    using System.Windows.Forms;
    using System.Web;
    using System.Text.RegularExpressions;

    /// <summary>
    /// 検索画面のパネルユーザーコントロール
    /// </summary>
    public partial class SFMessagePanel : UserControl
    {
        /// <summary>
        /// The owning toolbar, set once in the constructor. It receives focus notifications and all
        /// search requests from this panel.
        /// </summary>
        private Toolbar mSF;
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="ShoppingFinder">ShoppingFinder</param>
        public SFMessagePanel(Toolbar ShoppingFinder)
        {
            // 最初に必ず、プロパティの初期化
            InitializeComponent();

            //  ボタンにマウスのカーソルを置いた時に出されるニュアンスコメント機能付きツールチップ.
            // 検索ボタン
            toolTipPanel.SetToolTip(this.ButtonSearch, "キーワードで商品を検索します");
            
            // フィールドのセット
            this.mSF = ShoppingFinder;
            // This handler is wired here rather than in InitializeComponent, so focus entering the
            // box is reported to the Toolbar.
            textSearchbox.GotFocus += new EventHandler(this.textSearchbox_GotFocus);
            // label1の改行位置がずれる件を解決
            this.flowLayoutPanel1.SetFlowBreak(this.labelBreak, true);
            // This must follow InitializeComponent because it writes label1; the empty keyword
            // selects the prompt message.
            SetKeyword("");
        }

        /// <summary>
        /// 検索結果画面を表示した時に実行する
        /// </summary>
        /// <param name="keyword">キーワード</param>
        /// <param name="jancode">バーコード</param>
        public void SetSearchView(string keyword, string jancode)
        {
            // 表示する
            this.textSearchbox.Visible = true;
            // 使用可能にする
            this.textSearchbox.Enabled = true;
            // This restores the search button that SetErrorMessage hides; SetKeyword does not make
            // the box or button visible again.
            this.ButtonSearch.Visible = true;
            this.ButtonSearch.Enabled = true;
            this.labelBreak.Visible = true;
            label1.Text = "キーワードを記入して商品を検索して下さい。";
            
            // テキストボックスにキーワードを配置する
            this.textSearchbox.Text = keyword.Trim();
        }

        /// <summary>
        /// 検索結果無表示を行うときに実行する
        /// </summary>
        /// <param name="keyword">キーワード</param>
        public void SetKeyword(string keyword)
        {
            // Trimming comes first, so a whitespace-only keyword such as "   " becomes empty and
            // takes the prompt branch.
            string txtChangeString = keyword.Trim();

            this.labelBreak.Visible = true;

            // 空のときは"キーワードを記入して商品を検索して下さい。"
            if (string.IsNullOrEmpty(txtChangeString))
            {
                // On the empty path the box text is left as it was, and only the message changes.
                label1.Text = "キーワードを記入して商品を検索して下さい。";
                return;
            }

            // 連続する空白文字を一つの半角スペースに統一
            Regex regex = new Regex(@"\s+");
            // Every run of whitespace, including tabs and line breaks, becomes one space; for
            // example "red\t\t shoes" becomes "red shoes".
            txtChangeString = regex.Replace(txtChangeString, " ");

            // A non-empty keyword means the search found nothing, so the no-results message is
            // shown and the cleaned keyword goes back into the box.
            label1.Text = "条件に一致する商品は見つかりませんでした。検索条件を見直して再度検索して下さい。";
            this.textSearchbox.Text = txtChangeString;
        }

        /// <summary>
        /// エラーメッセージを表示する
        /// </summary>
        /// <param name="message">エラーメッセージ</param>
        public void SetErrorMessage(string message)
        {
            // Hiding the box, the button and labelBreak leaves label1 as the only visible content,
            // showing the error message.
            this.textSearchbox.Visible = false;
            this.ButtonSearch.Visible = false;
            this.labelBreak.Visible = false;
            label1.Text = message;
        }

        /// <summary>
        /// キーワード欄にフォーカスがあたった時に実行する
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">EventArgsを格納したオブジェクト</param>
        private void textSearchbox_GotFocus(object sender, EventArgs e)
        {
            // The same EventArgs instance is passed straight to the Toolbar.
            this.mSF.ToolBarGotFocus(e);
        }

        /// <summary>
        /// テキストボックス上でキーダウンした時に実行する
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">KeyEventArgs</param>
        private void textSearchbox_KeyDown(object sender, KeyEventArgs e)
        {
            // エンターキー押下時
            if (e.KeyCode == Keys.Return)
            {
                // キーワードを保持する
                this.mSF.SetSearchKeyword(this.textSearchbox.Text);

                // 検索を実行する
                this.mSF.Search(this.textSearchbox.Text);
            }

            // ctrl + A の処理
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                // Modifiers must be exactly Control, so Ctrl+Shift+A does not select all, while
                // the Enter check above ignores modifiers.
                textSearchbox.SelectAll();
            }
        }

        /// <summary>
        /// 検索ボタンをクリックした時に実行する
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">EventArgsを格納したオブジェクト</param>
        private void ButtonSearch_Click(object sender, EventArgs e)
        {
            // キーワードを保持する
            this.mSF.SetSearchKeyword(this.textSearchbox.Text);

            // 検索を実行する
            this.mSF.Search(this.textSearchbox.Text);
        }

        /// <summary>
        /// 商品ピンポイント検索ボタンをクリックした時に実行する
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">EventArgsを格納したオブジェクト</param>
        private void ButtonPinpoint_Click(object sender, EventArgs e)
        {
            // キーワードのタグを取得する
            string jan = (string)ButtonPinpoint.Tag;

            // キーワードを保持する
            this.mSF.SetSearchKeyword("");

            // A null or empty Tag falls through to the overload of SearchPinpoint that takes no
            // argument.
            if (!string.IsNullOrEmpty(jan))
            {
                this.mSF.SearchPinpoint(jan);
            }
            else
            {
                this.mSF.SearchPinpoint();
            }
        }
    }
}
