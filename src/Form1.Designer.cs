namespace IEC61850DiscoverIED
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtIpAddress = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.lbLD = new System.Windows.Forms.ListBox();
            this.lbLN = new System.Windows.Forms.ListBox();
            this.lbDO = new System.Windows.Forms.ListBox();
            this.lbDA = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtNameDataSet = new System.Windows.Forms.TextBox();
            this.AddressDataSet = new System.Windows.Forms.Label();
            this.txtAdressDataSet = new System.Windows.Forms.TextBox();
            this.lbElementDs = new System.Windows.Forms.ListBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.lbListDs = new System.Windows.Forms.ListBox();
            this.lbValueds = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblRfDataSet = new System.Windows.Forms.Label();
            this.lbRfReport = new System.Windows.Forms.ListBox();
            this.label4 = new System.Windows.Forms.Label();
            this.chbChenged = new System.Windows.Forms.CheckBox();
            this.chbintegrity = new System.Windows.Forms.CheckBox();
            this.button5 = new System.Windows.Forms.Button();
            this.rtxt = new System.Windows.Forms.RichTextBox();
            this.button6 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Ip Address";
            // 
            // txtIpAddress
            // 
            this.txtIpAddress.Location = new System.Drawing.Point(76, 10);
            this.txtIpAddress.Name = "txtIpAddress";
            this.txtIpAddress.Size = new System.Drawing.Size(100, 20);
            this.txtIpAddress.TabIndex = 1;
            this.txtIpAddress.Text = "192.168.153.1";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(182, 10);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(350, 20);
            this.button1.TabIndex = 2;
            this.button1.Text = "Discover";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lbLD
            // 
            this.lbLD.FormattingEnabled = true;
            this.lbLD.Location = new System.Drawing.Point(16, 36);
            this.lbLD.Name = "lbLD";
            this.lbLD.Size = new System.Drawing.Size(516, 121);
            this.lbLD.TabIndex = 3;
            this.lbLD.SelectedIndexChanged += new System.EventHandler(this.lbLD_SelectedIndexChanged);
            // 
            // lbLN
            // 
            this.lbLN.FormattingEnabled = true;
            this.lbLN.Location = new System.Drawing.Point(16, 163);
            this.lbLN.Name = "lbLN";
            this.lbLN.Size = new System.Drawing.Size(516, 121);
            this.lbLN.TabIndex = 4;
            this.lbLN.SelectedIndexChanged += new System.EventHandler(this.lbLN_SelectedIndexChanged);
            // 
            // lbDO
            // 
            this.lbDO.FormattingEnabled = true;
            this.lbDO.Location = new System.Drawing.Point(16, 290);
            this.lbDO.Name = "lbDO";
            this.lbDO.Size = new System.Drawing.Size(516, 121);
            this.lbDO.TabIndex = 5;
            this.lbDO.SelectedIndexChanged += new System.EventHandler(this.lbDO_SelectedIndexChanged);
            // 
            // lbDA
            // 
            this.lbDA.FormattingEnabled = true;
            this.lbDA.Location = new System.Drawing.Point(16, 417);
            this.lbDA.Name = "lbDA";
            this.lbDA.Size = new System.Drawing.Size(516, 121);
            this.lbDA.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(564, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "NameDataSet";
            // 
            // txtNameDataSet
            // 
            this.txtNameDataSet.Location = new System.Drawing.Point(663, 14);
            this.txtNameDataSet.Name = "txtNameDataSet";
            this.txtNameDataSet.Size = new System.Drawing.Size(293, 20);
            this.txtNameDataSet.TabIndex = 8;
            // 
            // AddressDataSet
            // 
            this.AddressDataSet.AutoSize = true;
            this.AddressDataSet.Location = new System.Drawing.Point(564, 54);
            this.AddressDataSet.Name = "AddressDataSet";
            this.AddressDataSet.Size = new System.Drawing.Size(84, 13);
            this.AddressDataSet.TabIndex = 9;
            this.AddressDataSet.Text = "AddressDataSet";
            // 
            // txtAdressDataSet
            // 
            this.txtAdressDataSet.Location = new System.Drawing.Point(663, 51);
            this.txtAdressDataSet.Name = "txtAdressDataSet";
            this.txtAdressDataSet.Size = new System.Drawing.Size(293, 20);
            this.txtAdressDataSet.TabIndex = 10;
            // 
            // lbElementDs
            // 
            this.lbElementDs.FormattingEnabled = true;
            this.lbElementDs.Location = new System.Drawing.Point(567, 87);
            this.lbElementDs.Name = "lbElementDs";
            this.lbElementDs.Size = new System.Drawing.Size(389, 147);
            this.lbElementDs.TabIndex = 11;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(538, 49);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(27, 23);
            this.button2.TabIndex = 12;
            this.button2.Text = ">";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(538, 134);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(27, 23);
            this.button3.TabIndex = 13;
            this.button3.Text = ">";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(567, 249);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(389, 23);
            this.button4.TabIndex = 14;
            this.button4.Text = "Create DataSet";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // lbListDs
            // 
            this.lbListDs.FormattingEnabled = true;
            this.lbListDs.Location = new System.Drawing.Point(567, 290);
            this.lbListDs.Name = "lbListDs";
            this.lbListDs.Size = new System.Drawing.Size(389, 95);
            this.lbListDs.TabIndex = 15;
            this.lbListDs.SelectedIndexChanged += new System.EventHandler(this.lbListDs_SelectedIndexChanged);
            // 
            // lbValueds
            // 
            this.lbValueds.FormattingEnabled = true;
            this.lbValueds.Location = new System.Drawing.Point(567, 391);
            this.lbValueds.Name = "lbValueds";
            this.lbValueds.Size = new System.Drawing.Size(389, 147);
            this.lbValueds.TabIndex = 16;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1000, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "RfDataSet";
            // 
            // lblRfDataSet
            // 
            this.lblRfDataSet.AutoSize = true;
            this.lblRfDataSet.Location = new System.Drawing.Point(1064, 21);
            this.lblRfDataSet.Name = "lblRfDataSet";
            this.lblRfDataSet.Size = new System.Drawing.Size(35, 13);
            this.lblRfDataSet.TabIndex = 18;
            this.lblRfDataSet.Text = "label4";
            // 
            // lbRfReport
            // 
            this.lbRfReport.FormattingEnabled = true;
            this.lbRfReport.Location = new System.Drawing.Point(1067, 54);
            this.lbRfReport.Name = "lbRfReport";
            this.lbRfReport.Size = new System.Drawing.Size(256, 95);
            this.lbRfReport.TabIndex = 19;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(1000, 54);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(50, 13);
            this.label4.TabIndex = 20;
            this.label4.Text = "RfReport";
            // 
            // chbChenged
            // 
            this.chbChenged.AutoSize = true;
            this.chbChenged.Location = new System.Drawing.Point(1003, 163);
            this.chbChenged.Name = "chbChenged";
            this.chbChenged.Size = new System.Drawing.Size(95, 17);
            this.chbChenged.TabIndex = 21;
            this.chbChenged.Text = "Chenged Data";
            this.chbChenged.UseVisualStyleBackColor = true;
            // 
            // chbintegrity
            // 
            this.chbintegrity.AutoSize = true;
            this.chbintegrity.Location = new System.Drawing.Point(1003, 197);
            this.chbintegrity.Name = "chbintegrity";
            this.chbintegrity.Size = new System.Drawing.Size(63, 17);
            this.chbintegrity.TabIndex = 22;
            this.chbintegrity.Text = "Integrity";
            this.chbintegrity.UseVisualStyleBackColor = true;
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(1003, 249);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(320, 23);
            this.button5.TabIndex = 23;
            this.button5.Text = "Create Report";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // rtxt
            // 
            this.rtxt.Location = new System.Drawing.Point(1003, 290);
            this.rtxt.Name = "rtxt";
            this.rtxt.Size = new System.Drawing.Size(320, 246);
            this.rtxt.TabIndex = 24;
            this.rtxt.Text = "";
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(962, 87);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(36, 23);
            this.button6.TabIndex = 25;
            this.button6.Text = ">";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1348, 548);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.rtxt);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.chbintegrity);
            this.Controls.Add(this.chbChenged);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lbRfReport);
            this.Controls.Add(this.lblRfDataSet);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lbValueds);
            this.Controls.Add(this.lbListDs);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.lbElementDs);
            this.Controls.Add(this.txtAdressDataSet);
            this.Controls.Add(this.AddressDataSet);
            this.Controls.Add(this.txtNameDataSet);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbDA);
            this.Controls.Add(this.lbDO);
            this.Controls.Add(this.lbLN);
            this.Controls.Add(this.lbLD);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txtIpAddress);
            this.Controls.Add(this.label1);
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtIpAddress;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ListBox lbLD;
        private System.Windows.Forms.ListBox lbLN;
        private System.Windows.Forms.ListBox lbDO;
        private System.Windows.Forms.ListBox lbDA;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtNameDataSet;
        private System.Windows.Forms.Label AddressDataSet;
        private System.Windows.Forms.TextBox txtAdressDataSet;
        private System.Windows.Forms.ListBox lbElementDs;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.ListBox lbListDs;
        private System.Windows.Forms.ListBox lbValueds;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblRfDataSet;
        private System.Windows.Forms.ListBox lbRfReport;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chbChenged;
        private System.Windows.Forms.CheckBox chbintegrity;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.RichTextBox rtxt;
        private System.Windows.Forms.Button button6;
    }
}
