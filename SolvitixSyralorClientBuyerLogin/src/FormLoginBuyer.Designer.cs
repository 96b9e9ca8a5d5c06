namespace Solvitix.Syralor.Client.Buyer.Login
{
    partial class FormLoginBuyer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label8 = new System.Windows.Forms.Label();
            this.labVersion = new System.Windows.Forms.Label();
            this.txtMessage = new System.Windows.Forms.RichTextBox();
            this.chkKeepFutureAcct = new System.Windows.Forms.CheckBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.cboFutureAcct = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.chkKeepIdPwd = new System.Windows.Forms.CheckBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.btnOpenCaPath = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.txtCaPwd = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtCaPath = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtUserLoginPwd = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtUserLoginId = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.RoyalBlue;
            this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label8.Font = new System.Drawing.Font("Microsoft JhengHei UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label8.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label8.Location = new System.Drawing.Point(23, 10);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(113, 30);
            this.label8.TabIndex = 59;
            this.label8.Text = "買方功能";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labVersion
            // 
            this.labVersion.AutoSize = true;
            this.labVersion.Location = new System.Drawing.Point(364, 20);
            this.labVersion.Name = "labVersion";
            this.labVersion.Size = new System.Drawing.Size(51, 15);
            this.labVersion.TabIndex = 58;
            this.labVersion.Text = "{版本號}";
            // 
            // txtMessage
            // 
            this.txtMessage.Location = new System.Drawing.Point(12, 339);
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.Size = new System.Drawing.Size(490, 103);
            this.txtMessage.TabIndex = 57;
            this.txtMessage.Text = "";
            // 
            // chkKeepFutureAcct
            // 
            this.chkKeepFutureAcct.AutoSize = true;
            this.chkKeepFutureAcct.Checked = true;
            this.chkKeepFutureAcct.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkKeepFutureAcct.Location = new System.Drawing.Point(364, 306);
            this.chkKeepFutureAcct.Name = "chkKeepFutureAcct";
            this.chkKeepFutureAcct.Size = new System.Drawing.Size(98, 19);
            this.chkKeepFutureAcct.TabIndex = 56;
            this.chkKeepFutureAcct.Text = "記錄期貨帳號";
            this.chkKeepFutureAcct.UseVisualStyleBackColor = true;
            // 
            // btnConnect
            // 
            this.btnConnect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(72)))), ((int)(((byte)(130)))));
            this.btnConnect.Font = new System.Drawing.Font("Microsoft JhengHei UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnConnect.ForeColor = System.Drawing.Color.White;
            this.btnConnect.Location = new System.Drawing.Point(142, 292);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(205, 42);
            this.btnConnect.TabIndex = 55;
            this.btnConnect.Text = "開始連線";
            this.btnConnect.UseVisualStyleBackColor = false;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // cboFutureAcct
            // 
            this.cboFutureAcct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFutureAcct.Font = new System.Drawing.Font("Microsoft JhengHei UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cboFutureAcct.FormattingEnabled = true;
            this.cboFutureAcct.Location = new System.Drawing.Point(142, 258);
            this.cboFutureAcct.Name = "cboFutureAcct";
            this.cboFutureAcct.Size = new System.Drawing.Size(205, 28);
            this.cboFutureAcct.TabIndex = 54;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft JhengHei UI", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label7.Location = new System.Drawing.Point(40, 260);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(96, 26);
            this.label7.TabIndex = 53;
            this.label7.Text = "期貨帳號";
            // 
            // chkKeepIdPwd
            // 
            this.chkKeepIdPwd.AutoSize = true;
            this.chkKeepIdPwd.Checked = true;
            this.chkKeepIdPwd.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkKeepIdPwd.Location = new System.Drawing.Point(364, 210);
            this.chkKeepIdPwd.Name = "chkKeepIdPwd";
            this.chkKeepIdPwd.Size = new System.Drawing.Size(98, 19);
            this.chkKeepIdPwd.TabIndex = 52;
            this.chkKeepIdPwd.Text = "記錄登入資訊";
            this.chkKeepIdPwd.UseVisualStyleBackColor = true;
            // 
            // btnLogin
            // 
            this.btnLogin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(72)))), ((int)(((byte)(130)))));
            this.btnLogin.Font = new System.Drawing.Font("Microsoft JhengHei UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnLogin.ForeColor = System.Drawing.Color.White;
            this.btnLogin.Location = new System.Drawing.Point(142, 196);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(205, 42);
            this.btnLogin.TabIndex = 51;
            this.btnLogin.Text = "登入";
            this.btnLogin.UseVisualStyleBackColor = false;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // btnOpenCaPath
            // 
            this.btnOpenCaPath.Font = new System.Drawing.Font("Microsoft JhengHei UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnOpenCaPath.Location = new System.Drawing.Point(353, 128);
            this.btnOpenCaPath.Name = "btnOpenCaPath";
            this.btnOpenCaPath.Size = new System.Drawing.Size(36, 28);
            this.btnOpenCaPath.TabIndex = 50;
            this.btnOpenCaPath.Text = "...";
            this.btnOpenCaPath.UseVisualStyleBackColor = true;
            this.btnOpenCaPath.Click += new System.EventHandler(this.btnOpenCaPath_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(364, 67);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(66, 15);
            this.label6.TabIndex = 49;
            this.label6.Text = "(身份證 ID)";
            // 
            // txtCaPwd
            // 
            this.txtCaPwd.Font = new System.Drawing.Font("Microsoft JhengHei UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.txtCaPwd.Location = new System.Drawing.Point(142, 162);
            this.txtCaPwd.Name = "txtCaPwd";
            this.txtCaPwd.PasswordChar = '*';
            this.txtCaPwd.Size = new System.Drawing.Size(205, 28);
            this.txtCaPwd.TabIndex = 48;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft JhengHei UI", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label4.Location = new System.Drawing.Point(40, 164);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 26);
            this.label4.TabIndex = 47;
            this.label4.Text = "憑證密碼";
            // 
            // txtCaPath
            // 
            this.txtCaPath.Font = new System.Drawing.Font("Microsoft JhengHei UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.txtCaPath.Location = new System.Drawing.Point(142, 128);
            this.txtCaPath.Name = "txtCaPath";
            this.txtCaPath.Size = new System.Drawing.Size(205, 28);
            this.txtCaPath.TabIndex = 46;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft JhengHei UI", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label5.Location = new System.Drawing.Point(40, 130);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(96, 26);
            this.label5.TabIndex = 45;
            this.label5.Text = "憑證路徑";
            // 
            // txtUserLoginPwd
            // 
            this.txtUserLoginPwd.Font = new System.Drawing.Font("Microsoft JhengHei UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.txtUserLoginPwd.Location = new System.Drawing.Point(142, 94);
            this.txtUserLoginPwd.Name = "txtUserLoginPwd";
            this.txtUserLoginPwd.PasswordChar = '*';
            this.txtUserLoginPwd.Size = new System.Drawing.Size(205, 28);
            this.txtUserLoginPwd.TabIndex = 44;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft JhengHei UI", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label3.Location = new System.Drawing.Point(82, 96);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 26);
            this.label3.TabIndex = 43;
            this.label3.Text = "密碼";
            // 
            // txtUserLoginId
            // 
            this.txtUserLoginId.Font = new System.Drawing.Font("Microsoft JhengHei UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.txtUserLoginId.Location = new System.Drawing.Point(142, 60);
            this.txtUserLoginId.Name = "txtUserLoginId";
            this.txtUserLoginId.Size = new System.Drawing.Size(205, 28);
            this.txtUserLoginId.TabIndex = 42;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft JhengHei UI", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label2.Location = new System.Drawing.Point(82, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 26);
            this.label2.TabIndex = 41;
            this.label2.Text = "帳號";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft JhengHei UI", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(72)))), ((int)(((byte)(130)))));
            this.label1.Location = new System.Drawing.Point(142, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(205, 30);
            this.label1.TabIndex = 40;
            this.label1.Text = "富邦期貨會員登入";
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FormLoginBuyer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(512, 461);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.labVersion);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.chkKeepFutureAcct);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.cboFutureAcct);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.chkKeepIdPwd);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.btnOpenCaPath);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtCaPwd);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtCaPath);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtUserLoginPwd);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtUserLoginId);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "FormLoginBuyer";
            this.Text = "富邦 Win 投資-選擇權智能交易-買方功能";
            this.Load += new System.EventHandler(this.FormLoginBuyer_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormLogin_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label labVersion;
        private System.Windows.Forms.RichTextBox txtMessage;
        private System.Windows.Forms.CheckBox chkKeepFutureAcct;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.ComboBox cboFutureAcct;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox chkKeepIdPwd;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Button btnOpenCaPath;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtCaPwd;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtCaPath;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtUserLoginPwd;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtUserLoginId;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer timer1;
    }
}
