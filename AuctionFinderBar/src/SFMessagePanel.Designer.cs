namespace AuctionFinderBar
{
    partial class SFMessagePanel
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.textSearchbox = new System.Windows.Forms.TextBox();
            this.ButtonSearch = new System.Windows.Forms.Button();
            this.ButtonPinpoint = new System.Windows.Forms.Button();
            this.labelBreak = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTipPanel = new System.Windows.Forms.ToolTip(this.components);
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Controls.Add(this.textSearchbox);
            this.flowLayoutPanel1.Controls.Add(this.ButtonSearch);
            this.flowLayoutPanel1.Controls.Add(this.ButtonPinpoint);
            this.flowLayoutPanel1.Controls.Add(this.labelBreak);
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(739, 150);
            this.flowLayoutPanel1.TabIndex = 7;
            // 
            // textSearchbox
            // 
            this.textSearchbox.BackColor = System.Drawing.Color.White;
            this.textSearchbox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textSearchbox.Location = new System.Drawing.Point(15, 15);
            this.textSearchbox.Margin = new System.Windows.Forms.Padding(0);
            this.textSearchbox.MaxLength = 200;
            this.textSearchbox.Name = "textSearchbox";
            this.textSearchbox.Size = new System.Drawing.Size(400, 22);
            this.textSearchbox.TabIndex = 4;
            this.textSearchbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textSearchbox_KeyDown);
            // 
            // ButtonSearch
            // 
            this.ButtonSearch.AutoSize = true;
            this.ButtonSearch.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ButtonSearch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.ButtonSearch.BackgroundImage = global::AuctionFinderBar.Properties.Resources.buttonBkg;
            this.ButtonSearch.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ButtonSearch.ForeColor = System.Drawing.Color.Black;
            this.ButtonSearch.Location = new System.Drawing.Point(420, 15);
            this.ButtonSearch.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.ButtonSearch.Name = "ButtonSearch";
            this.ButtonSearch.Size = new System.Drawing.Size(53, 24);
            this.ButtonSearch.TabIndex = 5;
            this.ButtonSearch.Text = " 検 索 ";
            this.ButtonSearch.UseVisualStyleBackColor = false;
            this.ButtonSearch.Click += new System.EventHandler(this.ButtonSearch_Click);
            // 
            // ButtonPinpoint
            // 
            this.ButtonPinpoint.AutoSize = true;
            this.ButtonPinpoint.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ButtonPinpoint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.ButtonPinpoint.BackgroundImage = global::AuctionFinderBar.Properties.Resources.buttonBkg;
            this.ButtonPinpoint.Enabled = false;
            this.ButtonPinpoint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ButtonPinpoint.ForeColor = System.Drawing.Color.Black;
            this.ButtonPinpoint.Location = new System.Drawing.Point(478, 15);
            this.ButtonPinpoint.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.ButtonPinpoint.Name = "ButtonPinpoint";
            this.ButtonPinpoint.Size = new System.Drawing.Size(53, 24);
            this.ButtonPinpoint.TabIndex = 6;
            this.ButtonPinpoint.Text = " 検 索 ";
            this.ButtonPinpoint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonPinpoint.UseVisualStyleBackColor = false;
            this.ButtonPinpoint.Visible = false;
            this.ButtonPinpoint.Click += new System.EventHandler(this.ButtonPinpoint_Click);
            // 
            // labelBreak
            // 
            this.labelBreak.AutoSize = true;
            this.labelBreak.Location = new System.Drawing.Point(539, 15);
            this.labelBreak.Name = "labelBreak";
            this.labelBreak.Size = new System.Drawing.Size(0, 14);
            this.labelBreak.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(15, 54);
            this.label1.Margin = new System.Windows.Forms.Padding(0, 15, 0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(424, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "条件に一致する商品は見つかりませんでした。検索条件を見直して再度検索して下さい。";
            // 
            // SFMessagePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "SFMessagePanel";
            this.Size = new System.Drawing.Size(739, 150);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textSearchbox;
        private System.Windows.Forms.Button ButtonSearch;
        private System.Windows.Forms.Button ButtonPinpoint;
        private System.Windows.Forms.ToolTip toolTipPanel;
        private System.Windows.Forms.Label labelBreak;
    }
}
