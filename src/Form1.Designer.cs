namespace 寻北仪上位机
{
    partial class Form1
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cbxCOMPort = new System.Windows.Forms.ComboBox();
            this.btnOpenCom = new System.Windows.Forms.Button();
            this.txt_rd_ID = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnReadID = new System.Windows.Forms.Button();
            this.cbx_GPS_mode = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txt_JD = new System.Windows.Forms.TextBox();
            this.txt_WD = new System.Windows.Forms.TextBox();
            this.txt_FY = new System.Windows.Forms.TextBox();
            this.txt_GZ = new System.Windows.Forms.TextBox();
            this.txt_XB = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.txtState = new System.Windows.Forms.TextBox();
            this.btn_GNSS_quit = new System.Windows.Forms.Button();
            this.btn_GNSS_Open = new System.Windows.Forms.Button();
            this.btn_GNSS_Close = new System.Windows.Forms.Button();
            this.btn_Wifi_Open = new System.Windows.Forms.Button();
            this.btn_Wifi_Close = new System.Windows.Forms.Button();
            this.btnReadPZ = new System.Windows.Forms.Button();
            this.btnReadFYpz = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 26);
            this.label1.TabIndex = 17;
            this.label1.Text = "串口号";
            // 
            // cbxCOMPort
            // 
            this.cbxCOMPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCOMPort.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbxCOMPort.FormattingEnabled = true;
            this.cbxCOMPort.Location = new System.Drawing.Point(87, 6);
            this.cbxCOMPort.Name = "cbxCOMPort";
            this.cbxCOMPort.Size = new System.Drawing.Size(104, 34);
            this.cbxCOMPort.TabIndex = 22;
            this.cbxCOMPort.DropDown += new System.EventHandler(this.cbxCOMPort_DropDown);
            // 
            // btnOpenCom
            // 
            this.btnOpenCom.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOpenCom.Location = new System.Drawing.Point(197, 3);
            this.btnOpenCom.Name = "btnOpenCom";
            this.btnOpenCom.Size = new System.Drawing.Size(127, 38);
            this.btnOpenCom.TabIndex = 30;
            this.btnOpenCom.Text = "打开串口";
            this.btnOpenCom.UseVisualStyleBackColor = true;
            this.btnOpenCom.Click += new System.EventHandler(this.btnOpenCom_Click);
            // 
            // txt_rd_ID
            // 
            this.txt_rd_ID.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_rd_ID.Location = new System.Drawing.Point(87, 48);
            this.txt_rd_ID.Name = "txt_rd_ID";
            this.txt_rd_ID.ReadOnly = true;
            this.txt_rd_ID.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_rd_ID.Size = new System.Drawing.Size(104, 33);
            this.txt_rd_ID.TabIndex = 32;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(12, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 26);
            this.label2.TabIndex = 39;
            this.label2.Text = "序列号";
            // 
            // btnReadID
            // 
            this.btnReadID.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReadID.Location = new System.Drawing.Point(197, 48);
            this.btnReadID.Name = "btnReadID";
            this.btnReadID.Size = new System.Drawing.Size(127, 33);
            this.btnReadID.TabIndex = 46;
            this.btnReadID.Text = "读取序列号";
            this.btnReadID.UseVisualStyleBackColor = true;
            this.btnReadID.Click += new System.EventHandler(this.btnReadID_Click);
            // 
            // cbx_GPS_mode
            // 
            this.cbx_GPS_mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbx_GPS_mode.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbx_GPS_mode.FormattingEnabled = true;
            this.cbx_GPS_mode.Location = new System.Drawing.Point(106, 116);
            this.cbx_GPS_mode.Name = "cbx_GPS_mode";
            this.cbx_GPS_mode.Size = new System.Drawing.Size(118, 34);
            this.cbx_GPS_mode.TabIndex = 99;
            this.cbx_GPS_mode.SelectedIndexChanged += new System.EventHandler(this.cbx_GPS_mode_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(12, 119);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 26);
            this.label3.TabIndex = 98;
            this.label3.Text = "定位方式";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(12, 158);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 26);
            this.label5.TabIndex = 102;
            this.label5.Text = "经度";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(12, 197);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(50, 26);
            this.label6.TabIndex = 103;
            this.label6.Text = "纬度";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.Location = new System.Drawing.Point(239, 119);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(50, 26);
            this.label7.TabIndex = 104;
            this.label7.Text = "俯仰";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new System.Drawing.Point(239, 158);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(50, 26);
            this.label8.TabIndex = 105;
            this.label8.Text = "滚转";
            // 
            // txt_JD
            // 
            this.txt_JD.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_JD.Location = new System.Drawing.Point(106, 155);
            this.txt_JD.Name = "txt_JD";
            this.txt_JD.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_JD.Size = new System.Drawing.Size(118, 33);
            this.txt_JD.TabIndex = 106;
            // 
            // txt_WD
            // 
            this.txt_WD.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_WD.Location = new System.Drawing.Point(106, 194);
            this.txt_WD.Name = "txt_WD";
            this.txt_WD.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_WD.Size = new System.Drawing.Size(118, 33);
            this.txt_WD.TabIndex = 107;
            // 
            // txt_FY
            // 
            this.txt_FY.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_FY.Location = new System.Drawing.Point(343, 116);
            this.txt_FY.Name = "txt_FY";
            this.txt_FY.ReadOnly = true;
            this.txt_FY.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_FY.Size = new System.Drawing.Size(118, 33);
            this.txt_FY.TabIndex = 108;
            // 
            // txt_GZ
            // 
            this.txt_GZ.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_GZ.Location = new System.Drawing.Point(343, 155);
            this.txt_GZ.Name = "txt_GZ";
            this.txt_GZ.ReadOnly = true;
            this.txt_GZ.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_GZ.Size = new System.Drawing.Size(118, 33);
            this.txt_GZ.TabIndex = 109;
            // 
            // txt_XB
            // 
            this.txt_XB.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_XB.Location = new System.Drawing.Point(343, 194);
            this.txt_XB.Name = "txt_XB";
            this.txt_XB.ReadOnly = true;
            this.txt_XB.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_XB.Size = new System.Drawing.Size(118, 33);
            this.txt_XB.TabIndex = 110;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.Location = new System.Drawing.Point(239, 197);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(88, 26);
            this.label9.TabIndex = 111;
            this.label9.Text = "寻北角度";
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.Location = new System.Drawing.Point(243, 235);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(113, 33);
            this.btnCancel.TabIndex = 112;
            this.btnCancel.Text = "取消/复位";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnStart
            // 
            this.btnStart.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnStart.Location = new System.Drawing.Point(362, 235);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(99, 33);
            this.btnStart.TabIndex = 113;
            this.btnStart.Text = "开始寻北";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // txtState
            // 
            this.txtState.BackColor = System.Drawing.Color.Black;
            this.txtState.Font = new System.Drawing.Font("微软雅黑", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtState.ForeColor = System.Drawing.Color.LawnGreen;
            this.txtState.Location = new System.Drawing.Point(476, 3);
            this.txtState.Multiline = true;
            this.txtState.Name = "txtState";
            this.txtState.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtState.Size = new System.Drawing.Size(292, 304);
            this.txtState.TabIndex = 121;
            // 
            // btn_GNSS_quit
            // 
            this.btn_GNSS_quit.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_GNSS_quit.Location = new System.Drawing.Point(295, 274);
            this.btn_GNSS_quit.Name = "btn_GNSS_quit";
            this.btn_GNSS_quit.Size = new System.Drawing.Size(166, 33);
            this.btn_GNSS_quit.TabIndex = 123;
            this.btn_GNSS_quit.Text = "退出GNSS定位";
            this.btn_GNSS_quit.UseVisualStyleBackColor = true;
            this.btn_GNSS_quit.Click += new System.EventHandler(this.btn_GNSS_quit_Click);
            // 
            // btn_GNSS_Open
            // 
            this.btn_GNSS_Open.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_GNSS_Open.Location = new System.Drawing.Point(119, 235);
            this.btn_GNSS_Open.Name = "btn_GNSS_Open";
            this.btn_GNSS_Open.Size = new System.Drawing.Size(111, 33);
            this.btn_GNSS_Open.TabIndex = 124;
            this.btn_GNSS_Open.Text = "打开GNSS";
            this.btn_GNSS_Open.UseVisualStyleBackColor = true;
            this.btn_GNSS_Open.Click += new System.EventHandler(this.btn_GNSS_Open_Click);
            // 
            // btn_GNSS_Close
            // 
            this.btn_GNSS_Close.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_GNSS_Close.Location = new System.Drawing.Point(119, 274);
            this.btn_GNSS_Close.Name = "btn_GNSS_Close";
            this.btn_GNSS_Close.Size = new System.Drawing.Size(111, 33);
            this.btn_GNSS_Close.TabIndex = 125;
            this.btn_GNSS_Close.Text = "关闭GNSS";
            this.btn_GNSS_Close.UseVisualStyleBackColor = true;
            this.btn_GNSS_Close.Click += new System.EventHandler(this.btn_GNSS_Close_Click);
            // 
            // btn_Wifi_Open
            // 
            this.btn_Wifi_Open.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Wifi_Open.Location = new System.Drawing.Point(2, 235);
            this.btn_Wifi_Open.Name = "btn_Wifi_Open";
            this.btn_Wifi_Open.Size = new System.Drawing.Size(111, 33);
            this.btn_Wifi_Open.TabIndex = 126;
            this.btn_Wifi_Open.Text = "打开Wifi";
            this.btn_Wifi_Open.UseVisualStyleBackColor = true;
            this.btn_Wifi_Open.Click += new System.EventHandler(this.btn_Wifi_Open_Click);
            // 
            // btn_Wifi_Close
            // 
            this.btn_Wifi_Close.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Wifi_Close.Location = new System.Drawing.Point(2, 274);
            this.btn_Wifi_Close.Name = "btn_Wifi_Close";
            this.btn_Wifi_Close.Size = new System.Drawing.Size(111, 33);
            this.btn_Wifi_Close.TabIndex = 127;
            this.btn_Wifi_Close.Text = "关闭Wifi";
            this.btn_Wifi_Close.UseVisualStyleBackColor = true;
            this.btn_Wifi_Close.Click += new System.EventHandler(this.btn_Wifi_Close_Click);
            // 
            // btnReadPZ
            // 
            this.btnReadPZ.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReadPZ.Location = new System.Drawing.Point(330, 5);
            this.btnReadPZ.Name = "btnReadPZ";
            this.btnReadPZ.Size = new System.Drawing.Size(140, 33);
            this.btnReadPZ.TabIndex = 128;
            this.btnReadPZ.Text = "读取偏置";
            this.btnReadPZ.UseVisualStyleBackColor = true;
            this.btnReadPZ.Click += new System.EventHandler(this.btnReadPZ_Click);
            // 
            // btnReadFYpz
            // 
            this.btnReadFYpz.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReadFYpz.Location = new System.Drawing.Point(330, 48);
            this.btnReadFYpz.Name = "btnReadFYpz";
            this.btnReadFYpz.Size = new System.Drawing.Size(140, 33);
            this.btnReadFYpz.TabIndex = 129;
            this.btnReadFYpz.Text = "读取俯仰偏置";
            this.btnReadFYpz.UseVisualStyleBackColor = true;
            this.btnReadFYpz.Click += new System.EventHandler(this.btnReadFYpz_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(780, 321);
            this.Controls.Add(this.btnReadFYpz);
            this.Controls.Add(this.btnReadPZ);
            this.Controls.Add(this.btn_Wifi_Close);
            this.Controls.Add(this.btn_Wifi_Open);
            this.Controls.Add(this.btn_GNSS_Close);
            this.Controls.Add(this.btn_GNSS_Open);
            this.Controls.Add(this.btn_GNSS_quit);
            this.Controls.Add(this.txtState);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txt_XB);
            this.Controls.Add(this.txt_GZ);
            this.Controls.Add(this.txt_FY);
            this.Controls.Add(this.txt_WD);
            this.Controls.Add(this.txt_JD);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbx_GPS_mode);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnReadID);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txt_rd_ID);
            this.Controls.Add(this.btnOpenCom);
            this.Controls.Add(this.cbxCOMPort);
            this.Controls.Add(this.label1);
            this.Name = "Form1";
            this.Text = "寻北仪上位机_v0.1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbxCOMPort;
        private System.Windows.Forms.Button btnOpenCom;
        private System.Windows.Forms.TextBox txt_rd_ID;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnReadID;
        private System.Windows.Forms.ComboBox cbx_GPS_mode;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txt_JD;
        private System.Windows.Forms.TextBox txt_WD;
        private System.Windows.Forms.TextBox txt_FY;
        private System.Windows.Forms.TextBox txt_GZ;
        private System.Windows.Forms.TextBox txt_XB;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.TextBox txtState;
        private System.Windows.Forms.Button btn_GNSS_quit;
        private System.Windows.Forms.Button btn_GNSS_Open;
        private System.Windows.Forms.Button btn_GNSS_Close;
        private System.Windows.Forms.Button btn_Wifi_Open;
        private System.Windows.Forms.Button btn_Wifi_Close;
        private System.Windows.Forms.Button btnReadPZ;
        private System.Windows.Forms.Button btnReadFYpz;
    }
}
