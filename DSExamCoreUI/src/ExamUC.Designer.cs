namespace DSExamCoreUI
{
    partial class ExamUC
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExamUC));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.panel1 = new System.Windows.Forms.Panel();
            this.FlowLayout_heading = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.BtStart = new System.Windows.Forms.Button();
            this.lbl_Path = new System.Windows.Forms.Label();
            this.BtUpload = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel_EndE = new System.Windows.Forms.Panel();
            this.TblLayout_End = new System.Windows.Forms.TableLayoutPanel();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.label6 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.Btn_Continue = new System.Windows.Forms.Button();
            this.Btn_Submit = new System.Windows.Forms.Button();
            this.Lbl_TimeTaken = new System.Windows.Forms.Label();
            this.Lbl_download = new System.Windows.Forms.Label();
            this.Btn_Download = new System.Windows.Forms.Button();
            this.ResultLayout = new System.Windows.Forms.TableLayoutPanel();
            this.ResultFilePathLabel = new System.Windows.Forms.Label();
            this.ResultFilePathTextBox = new System.Windows.Forms.TextBox();
            this.CopyBtn = new System.Windows.Forms.Button();
            this.ResultFileNameLable = new System.Windows.Forms.Label();
            this.ResultFileNameTextBox = new System.Windows.Forms.TextBox();
            this.Lable_result = new System.Windows.Forms.Label();
            this.Layout_Uninstall_end = new System.Windows.Forms.TableLayoutPanel();
            this.Btn_Uninstall_End = new System.Windows.Forms.Button();
            this.lable_uninstall_end = new System.Windows.Forms.Label();
            this.Btn_restartExm = new System.Windows.Forms.Button();
            this.Panel_Start = new System.Windows.Forms.Panel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.InstructionsLayout = new System.Windows.Forms.TableLayoutPanel();
            this.UninstallInsBtn = new System.Windows.Forms.Button();
            this.TblLayout_UploadReset = new System.Windows.Forms.TableLayoutPanel();
            this.BtnReset = new System.Windows.Forms.Button();
            this.Btn_Uninstall = new System.Windows.Forms.Button();
            this.btn_restart = new System.Windows.Forms.Button();
            this.panel_saveSummaryBtn = new System.Windows.Forms.Panel();
            this.Btn_End = new System.Windows.Forms.Button();
            this.Btn_SaveNdNext = new System.Windows.Forms.Button();
            this.RTb_Ques = new System.Windows.Forms.RichTextBox();
            this.tblLayout_QNdTimer = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_timer = new System.Windows.Forms.Label();
            this.Lbl_question = new System.Windows.Forms.Label();
            this.BtnResetQuestion = new System.Windows.Forms.Button();
            this.tblLayout_ques = new System.Windows.Forms.TableLayoutPanel();
            this.tblLayout_DynamicQues = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel_image = new System.Windows.Forms.Panel();
            this.lbl_img = new System.Windows.Forms.Label();
            this.tabControl_image = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.picBox_ques = new System.Windows.Forms.PictureBox();
            this.toolTip_picBox = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip_QuesBtns = new System.Windows.Forms.ToolTip(this.components);
            this.pnl_printWarning = new System.Windows.Forms.Panel();
            this.tblLayout_PrintWarning = new System.Windows.Forms.TableLayoutPanel();
            this.PrintWarning_picBox = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.toolTip_ResetDwg = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip_SaveNdNext = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip_Summary = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip_QuesComboBox = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.FlowLayout_heading.SuspendLayout();
            this.panel_EndE.SuspendLayout();
            this.TblLayout_End.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.ResultLayout.SuspendLayout();
            this.Layout_Uninstall_end.SuspendLayout();
            this.Panel_Start.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.InstructionsLayout.SuspendLayout();
            this.TblLayout_UploadReset.SuspendLayout();
            this.panel_saveSummaryBtn.SuspendLayout();
            this.tblLayout_QNdTimer.SuspendLayout();
            this.tblLayout_ques.SuspendLayout();
            this.tblLayout_DynamicQues.SuspendLayout();
            this.panel_image.SuspendLayout();
            this.tabControl_image.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_ques)).BeginInit();
            this.pnl_printWarning.SuspendLayout();
            this.tblLayout_PrintWarning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PrintWarning_picBox)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.FlowLayout_heading);
            this.panel1.Location = new System.Drawing.Point(4, 32);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(637, 62);
            this.panel1.TabIndex = 6;
            // 
            // FlowLayout_heading
            // 
            this.FlowLayout_heading.BackColor = System.Drawing.SystemColors.ControlDark;
            this.FlowLayout_heading.Controls.Add(this.label1);
            this.FlowLayout_heading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlowLayout_heading.Location = new System.Drawing.Point(0, 0);
            this.FlowLayout_heading.Name = "FlowLayout_heading";
            this.FlowLayout_heading.Size = new System.Drawing.Size(637, 62);
            this.FlowLayout_heading.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(4, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(451, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "DraftSight Professional Exam – 2D Design and Drafting";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BtStart
            // 
            this.BtStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.BtStart.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.BtStart.Enabled = false;
            this.BtStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtStart.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.BtStart.Location = new System.Drawing.Point(3, 688);
            this.BtStart.MinimumSize = new System.Drawing.Size(156, 35);
            this.BtStart.Name = "BtStart";
            this.BtStart.Size = new System.Drawing.Size(631, 35);
            this.BtStart.TabIndex = 10;
            this.BtStart.Text = "Start Exam";
            this.BtStart.UseVisualStyleBackColor = false;
            this.BtStart.Click += new System.EventHandler(this.BtStart_Click);
            // 
            // lbl_Path
            // 
            this.lbl_Path.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_Path.AutoSize = true;
            this.lbl_Path.Location = new System.Drawing.Point(3, 37);
            this.lbl_Path.Name = "lbl_Path";
            this.lbl_Path.Size = new System.Drawing.Size(91, 37);
            this.lbl_Path.TabIndex = 9;
            this.lbl_Path.Text = "DraftsightExam";
            this.lbl_Path.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_Path.Visible = false;
            // 
            // BtUpload
            // 
            this.BtUpload.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.BtUpload.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtUpload.Location = new System.Drawing.Point(310, 3);
            this.BtUpload.Name = "BtUpload";
            this.BtUpload.Size = new System.Drawing.Size(156, 31);
            this.BtUpload.TabIndex = 8;
            this.BtUpload.Text = "Upload";
            this.BtUpload.UseVisualStyleBackColor = true;
            this.BtUpload.Click += new System.EventHandler(this.BtUpload_Click);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(213, 37);
            this.label2.TabIndex = 7;
            this.label2.Text = "Upload Hands On Question File ";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.Window;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(3, 31);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(631, 571);
            this.textBox1.TabIndex = 12;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(153, 20);
            this.label3.TabIndex = 1;
            this.label3.Text = "Exam Instructions";
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            // 
            // panel_EndE
            // 
            this.panel_EndE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_EndE.Controls.Add(this.TblLayout_End);
            this.panel_EndE.Location = new System.Drawing.Point(1105, 4745);
            this.panel_EndE.Name = "panel_EndE";
            this.panel_EndE.Size = new System.Drawing.Size(6236, 1406);
            this.panel_EndE.TabIndex = 2;
            // 
            // TblLayout_End
            // 
            this.TblLayout_End.ColumnCount = 1;
            this.TblLayout_End.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TblLayout_End.Controls.Add(this.chart1, 0, 2);
            this.TblLayout_End.Controls.Add(this.label6, 0, 0);
            this.TblLayout_End.Controls.Add(this.tableLayoutPanel1, 0, 3);
            this.TblLayout_End.Controls.Add(this.Lbl_TimeTaken, 0, 1);
            this.TblLayout_End.Controls.Add(this.Lbl_download, 0, 4);
            this.TblLayout_End.Controls.Add(this.Btn_Download, 0, 5);
            this.TblLayout_End.Controls.Add(this.ResultLayout, 0, 6);
            this.TblLayout_End.Controls.Add(this.Layout_Uninstall_end, 0, 7);
            this.TblLayout_End.Controls.Add(this.Btn_restartExm, 0, 9);
            this.TblLayout_End.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TblLayout_End.Location = new System.Drawing.Point(0, 0);
            this.TblLayout_End.Name = "TblLayout_End";
            this.TblLayout_End.RowCount = 10;
            this.TblLayout_End.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.TblLayout_End.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.TblLayout_End.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
            this.TblLayout_End.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.TblLayout_End.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.TblLayout_End.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.TblLayout_End.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.TblLayout_End.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.TblLayout_End.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.TblLayout_End.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.TblLayout_End.Size = new System.Drawing.Size(6236, 1406);
            this.TblLayout_End.TabIndex = 16;
            // 
            // chart1
            // 
            this.chart1.BackColor = System.Drawing.SystemColors.Control;
            chartArea1.Name = "ChartArea1";
            this.chart1.ChartAreas.Add(chartArea1);
            this.chart1.Dock = System.Windows.Forms.DockStyle.Fill;
            legend1.BackColor = System.Drawing.SystemColors.Control;
            legend1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            legend1.IsTextAutoFit = false;
            legend1.Name = "Legend1";
            this.chart1.Legends.Add(legend1);
            this.chart1.Location = new System.Drawing.Point(3, 66);
            this.chart1.Name = "chart1";
            this.chart1.PaletteCustomColors = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0))))),
        System.Drawing.Color.Red,
        System.Drawing.Color.Fuchsia,
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))))};
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chart1.Series.Add(series1);
            this.chart1.Size = new System.Drawing.Size(6230, 666);
            this.chart1.TabIndex = 16;
            this.chart1.Text = "chart1";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(0, 0);
            this.label6.Margin = new System.Windows.Forms.Padding(0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(6236, 38);
            this.label6.TabIndex = 0;
            this.label6.Text = " All Done with the Hands-On Questions?         ";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.93695F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.06305F));
            this.tableLayoutPanel1.Controls.Add(this.Btn_Continue, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.Btn_Submit, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 738);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1072, 54);
            this.tableLayoutPanel1.TabIndex = 22;
            // 
            // Btn_Continue
            // 
            this.Btn_Continue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Btn_Continue.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Btn_Continue.Location = new System.Drawing.Point(1, 1);
            this.Btn_Continue.Margin = new System.Windows.Forms.Padding(1);
            this.Btn_Continue.Name = "Btn_Continue";
            this.Btn_Continue.Size = new System.Drawing.Size(185, 35);
            this.Btn_Continue.TabIndex = 12;
            this.Btn_Continue.Text = "Go Back to Exam";
            this.Btn_Continue.UseVisualStyleBackColor = true;
            this.Btn_Continue.Click += new System.EventHandler(this.Btn_Continue_Click);
            // 
            // Btn_Submit
            // 
            this.Btn_Submit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Btn_Submit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Btn_Submit.Location = new System.Drawing.Point(886, 1);
            this.Btn_Submit.Margin = new System.Windows.Forms.Padding(1);
            this.Btn_Submit.MaximumSize = new System.Drawing.Size(185, 35);
            this.Btn_Submit.MinimumSize = new System.Drawing.Size(185, 35);
            this.Btn_Submit.Name = "Btn_Submit";
            this.Btn_Submit.Size = new System.Drawing.Size(185, 35);
            this.Btn_Submit.TabIndex = 11;
            this.Btn_Submit.Text = "Submit Exam";
            this.Btn_Submit.UseVisualStyleBackColor = true;
            this.Btn_Submit.Click += new System.EventHandler(this.Btn_Submit_Click);
            // 
            // Lbl_TimeTaken
            // 
            this.Lbl_TimeTaken.AutoSize = true;
            this.Lbl_TimeTaken.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lbl_TimeTaken.Location = new System.Drawing.Point(3, 38);
            this.Lbl_TimeTaken.Name = "Lbl_TimeTaken";
            this.Lbl_TimeTaken.Size = new System.Drawing.Size(145, 17);
            this.Lbl_TimeTaken.TabIndex = 17;
            this.Lbl_TimeTaken.Text = "Total Time Taken :";
            // 
            // Lbl_download
            // 
            this.Lbl_download.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.Lbl_download.AutoSize = true;
            this.Lbl_download.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lbl_download.Location = new System.Drawing.Point(3, 798);
            this.Lbl_download.Margin = new System.Windows.Forms.Padding(3);
            this.Lbl_download.Name = "Lbl_download";
            this.Lbl_download.Size = new System.Drawing.Size(6230, 34);
            this.Lbl_download.TabIndex = 13;
            this.Lbl_download.Text = "Click to download Result and upload to Tangix";
            this.Lbl_download.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Btn_Download
            // 
            this.Btn_Download.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.Btn_Download.Enabled = false;
            this.Btn_Download.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Btn_Download.Location = new System.Drawing.Point(3014, 838);
            this.Btn_Download.MaximumSize = new System.Drawing.Size(276, 36);
            this.Btn_Download.MinimumSize = new System.Drawing.Size(150, 36);
            this.Btn_Download.Name = "Btn_Download";
            this.Btn_Download.Size = new System.Drawing.Size(208, 36);
            this.Btn_Download.TabIndex = 14;
            this.Btn_Download.Text = "DOWNLOAD";
            this.Btn_Download.UseVisualStyleBackColor = true;
            this.Btn_Download.Click += new System.EventHandler(this.Btn_Download_Click);
            // 
            // ResultLayout
            // 
            this.ResultLayout.ColumnCount = 3;
            this.ResultLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.ResultLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.ResultLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.ResultLayout.Controls.Add(this.ResultFilePathLabel, 0, 2);
            this.ResultLayout.Controls.Add(this.ResultFilePathTextBox, 1, 2);
            this.ResultLayout.Controls.Add(this.CopyBtn, 2, 2);
            this.ResultLayout.Controls.Add(this.ResultFileNameLable, 0, 1);
            this.ResultLayout.Controls.Add(this.ResultFileNameTextBox, 1, 1);
            this.ResultLayout.Controls.Add(this.Lable_result, 0, 0);
            this.ResultLayout.Location = new System.Drawing.Point(0, 880);
            this.ResultLayout.Margin = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.ResultLayout.Name = "ResultLayout";
            this.ResultLayout.RowCount = 3;
            this.ResultLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.ResultLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ResultLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ResultLayout.Size = new System.Drawing.Size(1190, 90);
            this.ResultLayout.TabIndex = 17;
            // 
            // ResultFilePathLabel
            // 
            this.ResultFilePathLabel.AutoSize = true;
            this.ResultFilePathLabel.Location = new System.Drawing.Point(0, 63);
            this.ResultFilePathLabel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.ResultFilePathLabel.Name = "ResultFilePathLabel";
            this.ResultFilePathLabel.Size = new System.Drawing.Size(55, 15);
            this.ResultFilePathLabel.TabIndex = 23;
            this.ResultFilePathLabel.Text = "File Path";
            this.ResultFilePathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ResultFilePathTextBox
            // 
            this.ResultFilePathTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ResultFilePathTextBox.Location = new System.Drawing.Point(90, 63);
            this.ResultFilePathTextBox.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.ResultFilePathTextBox.Name = "ResultFilePathTextBox";
            this.ResultFilePathTextBox.ReadOnly = true;
            this.ResultFilePathTextBox.Size = new System.Drawing.Size(1000, 21);
            this.ResultFilePathTextBox.TabIndex = 24;
            // 
            // CopyBtn
            // 
            this.CopyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CopyBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CopyBtn.Location = new System.Drawing.Point(1106, 61);
            this.CopyBtn.Margin = new System.Windows.Forms.Padding(1, 1, 3, 1);
            this.CopyBtn.Name = "CopyBtn";
            this.CopyBtn.Size = new System.Drawing.Size(81, 26);
            this.CopyBtn.TabIndex = 18;
            this.CopyBtn.Text = "COPY";
            this.CopyBtn.UseVisualStyleBackColor = true;
            this.CopyBtn.Click += new System.EventHandler(this.CopyBtn_Click);
            // 
            // ResultFileNameLable
            // 
            this.ResultFileNameLable.AutoSize = true;
            this.ResultFileNameLable.Location = new System.Drawing.Point(0, 30);
            this.ResultFileNameLable.Margin = new System.Windows.Forms.Padding(0);
            this.ResultFileNameLable.Name = "ResultFileNameLable";
            this.ResultFileNameLable.Size = new System.Drawing.Size(64, 15);
            this.ResultFileNameLable.TabIndex = 24;
            this.ResultFileNameLable.Text = "File Name";
            this.ResultFileNameLable.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ResultFileNameTextBox
            // 
            this.ResultFileNameTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ResultFileNameTextBox.Location = new System.Drawing.Point(90, 30);
            this.ResultFileNameTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.ResultFileNameTextBox.Name = "ResultFileNameTextBox";
            this.ResultFileNameTextBox.ReadOnly = true;
            this.ResultFileNameTextBox.Size = new System.Drawing.Size(1000, 21);
            this.ResultFileNameTextBox.TabIndex = 25;
            // 
            // Lable_result
            // 
            this.Lable_result.AutoSize = true;
            this.Lable_result.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lable_result.Location = new System.Drawing.Point(3, 0);
            this.Lable_result.Name = "Lable_result";
            this.Lable_result.Size = new System.Drawing.Size(54, 17);
            this.Lable_result.TabIndex = 26;
            this.Lable_result.Text = "Result";
            // 
            // Layout_Uninstall_end
            // 
            this.Layout_Uninstall_end.ColumnCount = 2;
            this.Layout_Uninstall_end.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.Layout_Uninstall_end.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.Layout_Uninstall_end.Controls.Add(this.Btn_Uninstall_End, 1, 0);
            this.Layout_Uninstall_end.Controls.Add(this.lable_uninstall_end, 0, 0);
            this.Layout_Uninstall_end.Location = new System.Drawing.Point(3, 978);
            this.Layout_Uninstall_end.Name = "Layout_Uninstall_end";
            this.Layout_Uninstall_end.RowCount = 1;
            this.Layout_Uninstall_end.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.Layout_Uninstall_end.Size = new System.Drawing.Size(1184, 34);
            this.Layout_Uninstall_end.TabIndex = 23;
            // 
            // Btn_Uninstall_End
            // 
            this.Btn_Uninstall_End.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Btn_Uninstall_End.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Btn_Uninstall_End.Location = new System.Drawing.Point(1027, 3);
            this.Btn_Uninstall_End.Name = "Btn_Uninstall_End";
            this.Btn_Uninstall_End.Size = new System.Drawing.Size(154, 28);
            this.Btn_Uninstall_End.TabIndex = 12;
            this.Btn_Uninstall_End.Text = "Uninstall";
            this.Btn_Uninstall_End.UseVisualStyleBackColor = true;
            this.Btn_Uninstall_End.Click += new System.EventHandler(this.Btn_Uninstall_Click);
            // 
            // lable_uninstall_end
            // 
            this.lable_uninstall_end.AutoSize = true;
            this.lable_uninstall_end.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lable_uninstall_end.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lable_uninstall_end.Location = new System.Drawing.Point(0, 0);
            this.lable_uninstall_end.Margin = new System.Windows.Forms.Padding(0);
            this.lable_uninstall_end.Name = "lable_uninstall_end";
            this.lable_uninstall_end.Size = new System.Drawing.Size(1024, 34);
            this.lable_uninstall_end.TabIndex = 8;
            this.lable_uninstall_end.Text = "Click Button To Uninstall Certification Exam ";
            this.lable_uninstall_end.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Btn_restartExm
            // 
            this.Btn_restartExm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.Btn_restartExm.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_restartExm.FlatAppearance.BorderSize = 0;
            this.Btn_restartExm.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.Btn_restartExm.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.Btn_restartExm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_restartExm.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Btn_restartExm.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Btn_restartExm.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Btn_restartExm.Location = new System.Drawing.Point(3, 1354);
            this.Btn_restartExm.Name = "Btn_restartExm";
            this.Btn_restartExm.Size = new System.Drawing.Size(6230, 49);
            this.Btn_restartExm.TabIndex = 18;
            this.Btn_restartExm.Text = "Restart DraftSight to Start Exam for New Users";
            this.Btn_restartExm.UseVisualStyleBackColor = false;
            this.Btn_restartExm.Visible = false;
            this.Btn_restartExm.Click += new System.EventHandler(this.Btn_restartExm_Click);
            // 
            // Panel_Start
            // 
            this.Panel_Start.Controls.Add(this.tableLayoutPanel5);
            this.Panel_Start.Location = new System.Drawing.Point(4, 101);
            this.Panel_Start.Name = "Panel_Start";
            this.Panel_Start.Size = new System.Drawing.Size(637, 725);
            this.Panel_Start.TabIndex = 14;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.InstructionsLayout, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.BtStart, 0, 3);
            this.tableLayoutPanel5.Controls.Add(this.textBox1, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.TblLayout_UploadReset, 0, 2);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 4;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(637, 725);
            this.tableLayoutPanel5.TabIndex = 13;
            // 
            // InstructionsLayout
            // 
            this.InstructionsLayout.AutoSize = true;
            this.InstructionsLayout.ColumnCount = 2;
            this.InstructionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.InstructionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.InstructionsLayout.Controls.Add(this.UninstallInsBtn, 1, 0);
            this.InstructionsLayout.Controls.Add(this.label3, 0, 0);
            this.InstructionsLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InstructionsLayout.Location = new System.Drawing.Point(0, 0);
            this.InstructionsLayout.Margin = new System.Windows.Forms.Padding(0);
            this.InstructionsLayout.Name = "InstructionsLayout";
            this.InstructionsLayout.RowCount = 1;
            this.InstructionsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.InstructionsLayout.Size = new System.Drawing.Size(637, 28);
            this.InstructionsLayout.TabIndex = 23;
            // 
            // UninstallInsBtn
            // 
            this.UninstallInsBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.UninstallInsBtn.AutoSize = true;
            this.UninstallInsBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UninstallInsBtn.Location = new System.Drawing.Point(354, 0);
            this.UninstallInsBtn.Margin = new System.Windows.Forms.Padding(0);
            this.UninstallInsBtn.Name = "UninstallInsBtn";
            this.UninstallInsBtn.Size = new System.Drawing.Size(283, 28);
            this.UninstallInsBtn.TabIndex = 17;
            this.UninstallInsBtn.Text = "Uninstall Instructions";
            this.UninstallInsBtn.UseVisualStyleBackColor = true;
            this.UninstallInsBtn.Click += new System.EventHandler(this.UninstallInsBtn_Click);
            // 
            // TblLayout_UploadReset
            // 
            this.TblLayout_UploadReset.ColumnCount = 3;
            this.TblLayout_UploadReset.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TblLayout_UploadReset.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TblLayout_UploadReset.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TblLayout_UploadReset.Controls.Add(this.lbl_Path, 0, 1);
            this.TblLayout_UploadReset.Controls.Add(this.label2, 0, 0);
            this.TblLayout_UploadReset.Controls.Add(this.BtUpload, 1, 0);
            this.TblLayout_UploadReset.Controls.Add(this.BtnReset, 1, 1);
            this.TblLayout_UploadReset.Controls.Add(this.Btn_Uninstall, 2, 0);
            this.TblLayout_UploadReset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TblLayout_UploadReset.Location = new System.Drawing.Point(3, 608);
            this.TblLayout_UploadReset.Name = "TblLayout_UploadReset";
            this.TblLayout_UploadReset.RowCount = 2;
            this.TblLayout_UploadReset.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.TblLayout_UploadReset.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.TblLayout_UploadReset.Size = new System.Drawing.Size(631, 74);
            this.TblLayout_UploadReset.TabIndex = 17;
            // 
            // BtnReset
            // 
            this.BtnReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnReset.Location = new System.Drawing.Point(310, 40);
            this.BtnReset.Name = "BtnReset";
            this.BtnReset.Size = new System.Drawing.Size(156, 31);
            this.BtnReset.TabIndex = 10;
            this.BtnReset.Text = "Reset";
            this.BtnReset.UseVisualStyleBackColor = true;
            this.BtnReset.Click += new System.EventHandler(this.BtnReset_Click);
            // 
            // Btn_Uninstall
            // 
            this.Btn_Uninstall.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Btn_Uninstall.Location = new System.Drawing.Point(472, 3);
            this.Btn_Uninstall.Name = "Btn_Uninstall";
            this.Btn_Uninstall.Size = new System.Drawing.Size(156, 31);
            this.Btn_Uninstall.TabIndex = 11;
            this.Btn_Uninstall.Text = "Uninstall";
            this.Btn_Uninstall.UseVisualStyleBackColor = true;
            this.Btn_Uninstall.Click += new System.EventHandler(this.Btn_Uninstall_Click);
            // 
            // btn_restart
            // 
            this.btn_restart.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btn_restart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_restart.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_restart.Location = new System.Drawing.Point(0, 664);
            this.btn_restart.Margin = new System.Windows.Forms.Padding(0);
            this.btn_restart.Name = "btn_restart";
            this.btn_restart.Size = new System.Drawing.Size(360, 36);
            this.btn_restart.TabIndex = 12;
            this.btn_restart.Text = "Restart DraftSight with Exam Settings";
            this.btn_restart.UseVisualStyleBackColor = false;
            this.btn_restart.Click += new System.EventHandler(this.btn_restart_Click);
            // 
            // panel_saveSummaryBtn
            // 
            this.panel_saveSummaryBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_saveSummaryBtn.Controls.Add(this.Btn_End);
            this.panel_saveSummaryBtn.Controls.Add(this.Btn_SaveNdNext);
            this.panel_saveSummaryBtn.Location = new System.Drawing.Point(3, 848);
            this.panel_saveSummaryBtn.Name = "panel_saveSummaryBtn";
            this.panel_saveSummaryBtn.Size = new System.Drawing.Size(790, 55);
            this.panel_saveSummaryBtn.TabIndex = 17;
            // 
            // Btn_End
            // 
            this.Btn_End.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Btn_End.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Btn_End.Location = new System.Drawing.Point(613, 17);
            this.Btn_End.Name = "Btn_End";
            this.Btn_End.Size = new System.Drawing.Size(163, 35);
            this.Btn_End.TabIndex = 2;
            this.Btn_End.Text = "Summary";
            this.Btn_End.UseVisualStyleBackColor = true;
            this.Btn_End.Click += new System.EventHandler(this.Btn_End_Click);
            // 
            // Btn_SaveNdNext
            // 
            this.Btn_SaveNdNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Btn_SaveNdNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Btn_SaveNdNext.Location = new System.Drawing.Point(436, 17);
            this.Btn_SaveNdNext.MinimumSize = new System.Drawing.Size(156, 35);
            this.Btn_SaveNdNext.Name = "Btn_SaveNdNext";
            this.Btn_SaveNdNext.Size = new System.Drawing.Size(156, 35);
            this.Btn_SaveNdNext.TabIndex = 14;
            this.Btn_SaveNdNext.Text = "Save && Next";
            this.Btn_SaveNdNext.UseVisualStyleBackColor = true;
            this.Btn_SaveNdNext.Click += new System.EventHandler(this.Btn_SaveNdNext_Click);
            // 
            // RTb_Ques
            // 
            this.RTb_Ques.BackColor = System.Drawing.SystemColors.Window;
            this.RTb_Ques.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.RTb_Ques.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RTb_Ques.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RTb_Ques.Location = new System.Drawing.Point(3, 108);
            this.RTb_Ques.MinimumSize = new System.Drawing.Size(0, 30);
            this.RTb_Ques.Name = "RTb_Ques";
            this.RTb_Ques.ReadOnly = true;
            this.RTb_Ques.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.RTb_Ques.Size = new System.Drawing.Size(790, 483);
            this.RTb_Ques.TabIndex = 19;
            this.RTb_Ques.Text = "1";
            // 
            // tblLayout_QNdTimer
            // 
            this.tblLayout_QNdTimer.ColumnCount = 2;
            this.tblLayout_QNdTimer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLayout_QNdTimer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLayout_QNdTimer.Controls.Add(this.lbl_timer, 1, 0);
            this.tblLayout_QNdTimer.Controls.Add(this.Lbl_question, 0, 0);
            this.tblLayout_QNdTimer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblLayout_QNdTimer.Location = new System.Drawing.Point(3, 3);
            this.tblLayout_QNdTimer.Name = "tblLayout_QNdTimer";
            this.tblLayout_QNdTimer.RowCount = 1;
            this.tblLayout_QNdTimer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLayout_QNdTimer.Size = new System.Drawing.Size(790, 34);
            this.tblLayout_QNdTimer.TabIndex = 16;
            // 
            // lbl_timer
            // 
            this.lbl_timer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_timer.AutoSize = true;
            this.lbl_timer.BackColor = System.Drawing.SystemColors.Control;
            this.lbl_timer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_timer.Location = new System.Drawing.Point(679, 5);
            this.lbl_timer.Margin = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this.lbl_timer.Name = "lbl_timer";
            this.lbl_timer.Size = new System.Drawing.Size(101, 18);
            this.lbl_timer.TabIndex = 16;
            this.lbl_timer.Text = "Time:  00:00";
            this.lbl_timer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_timer.Paint += new System.Windows.Forms.PaintEventHandler(this.lbl_timer_Paint);
            // 
            // Lbl_question
            // 
            this.Lbl_question.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Lbl_question.AutoSize = true;
            this.Lbl_question.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lbl_question.Location = new System.Drawing.Point(3, 11);
            this.Lbl_question.Margin = new System.Windows.Forms.Padding(3);
            this.Lbl_question.Name = "Lbl_question";
            this.Lbl_question.Size = new System.Drawing.Size(100, 20);
            this.Lbl_question.TabIndex = 9;
            this.Lbl_question.Text = "Questions:";
            // 
            // BtnResetQuestion
            // 
            this.BtnResetQuestion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnResetQuestion.AutoSize = true;
            this.BtnResetQuestion.Location = new System.Drawing.Point(672, 7);
            this.BtnResetQuestion.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.BtnResetQuestion.Name = "BtnResetQuestion";
            this.BtnResetQuestion.Size = new System.Drawing.Size(115, 30);
            this.BtnResetQuestion.TabIndex = 20;
            this.BtnResetQuestion.Text = "Reset Drawing";
            this.BtnResetQuestion.UseVisualStyleBackColor = true;
            this.BtnResetQuestion.Click += new System.EventHandler(this.BtnResetQuestion_Click);
            // 
            // tblLayout_ques
            // 
            this.tblLayout_ques.ColumnCount = 1;
            this.tblLayout_ques.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLayout_ques.Controls.Add(this.tblLayout_QNdTimer, 0, 0);
            this.tblLayout_ques.Controls.Add(this.RTb_Ques, 0, 2);
            this.tblLayout_ques.Controls.Add(this.panel_saveSummaryBtn, 0, 5);
            this.tblLayout_ques.Controls.Add(this.tblLayout_DynamicQues, 0, 1);
            this.tblLayout_ques.Controls.Add(this.panel_image, 0, 4);
            this.tblLayout_ques.Location = new System.Drawing.Point(23, 933);
            this.tblLayout_ques.Name = "tblLayout_ques";
            this.tblLayout_ques.RowCount = 6;
            this.tblLayout_ques.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tblLayout_ques.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tblLayout_ques.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.54836F));
            this.tblLayout_ques.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tblLayout_ques.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.45164F));
            this.tblLayout_ques.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tblLayout_ques.Size = new System.Drawing.Size(796, 906);
            this.tblLayout_ques.TabIndex = 15;
            // 
            // tblLayout_DynamicQues
            // 
            this.tblLayout_DynamicQues.ColumnCount = 2;
            this.tblLayout_DynamicQues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLayout_DynamicQues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.tblLayout_DynamicQues.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tblLayout_DynamicQues.Controls.Add(this.BtnResetQuestion, 1, 0);
            this.tblLayout_DynamicQues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblLayout_DynamicQues.Location = new System.Drawing.Point(3, 43);
            this.tblLayout_DynamicQues.Name = "tblLayout_DynamicQues";
            this.tblLayout_DynamicQues.RowCount = 1;
            this.tblLayout_DynamicQues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLayout_DynamicQues.Size = new System.Drawing.Size(790, 59);
            this.tblLayout_DynamicQues.TabIndex = 17;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(654, 53);
            this.flowLayoutPanel1.TabIndex = 19;
            this.flowLayoutPanel1.SizeChanged += new System.EventHandler(this.flowLayoutPanel1_SizeChanged);
            // 
            // panel_image
            // 
            this.panel_image.Controls.Add(this.lbl_img);
            this.panel_image.Controls.Add(this.tabControl_image);
            this.panel_image.Controls.Add(this.picBox_ques);
            this.panel_image.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_image.Location = new System.Drawing.Point(3, 602);
            this.panel_image.Name = "panel_image";
            this.panel_image.Size = new System.Drawing.Size(790, 240);
            this.panel_image.TabIndex = 20;
            // 
            // lbl_img
            // 
            this.lbl_img.AutoSize = true;
            this.lbl_img.Location = new System.Drawing.Point(4, 208);
            this.lbl_img.Name = "lbl_img";
            this.lbl_img.Size = new System.Drawing.Size(46, 18);
            this.lbl_img.TabIndex = 0;
            this.lbl_img.Text = "label4";
            // 
            // tabControl_image
            // 
            this.tabControl_image.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.tabControl_image.Controls.Add(this.tabPage1);
            this.tabControl_image.Controls.Add(this.tabPage2);
            this.tabControl_image.Location = new System.Drawing.Point(534, 61);
            this.tabControl_image.Multiline = true;
            this.tabControl_image.Name = "tabControl_image";
            this.tabControl_image.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tabControl_image.SelectedIndex = 0;
            this.tabControl_image.Size = new System.Drawing.Size(252, 122);
            this.tabControl_image.TabIndex = 16;
            this.tabControl_image.SelectedIndexChanged += new System.EventHandler(this.tabControl_image_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPage1.Location = new System.Drawing.Point(28, 4);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(1);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(1);
            this.tabPage1.Size = new System.Drawing.Size(220, 114);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Img1";
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(28, 4);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(1);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(1);
            this.tabPage2.Size = new System.Drawing.Size(220, 114);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Img2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // picBox_ques
            // 
            this.picBox_ques.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.picBox_ques.Location = new System.Drawing.Point(7, 3);
            this.picBox_ques.MinimumSize = new System.Drawing.Size(0, 30);
            this.picBox_ques.Name = "picBox_ques";
            this.picBox_ques.Size = new System.Drawing.Size(521, 202);
            this.picBox_ques.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picBox_ques.TabIndex = 13;
            this.picBox_ques.TabStop = false;
            this.picBox_ques.Click += new System.EventHandler(this.OpenImageDialog);
            // 
            // toolTip_picBox
            // 
            this.toolTip_picBox.AutomaticDelay = 200;
            // 
            // toolTip_QuesBtns
            // 
            this.toolTip_QuesBtns.AutomaticDelay = 200;
            // 
            // pnl_printWarning
            // 
            this.pnl_printWarning.Controls.Add(this.tblLayout_PrintWarning);
            this.pnl_printWarning.Location = new System.Drawing.Point(688, 32);
            this.pnl_printWarning.Name = "pnl_printWarning";
            this.pnl_printWarning.Size = new System.Drawing.Size(360, 700);
            this.pnl_printWarning.TabIndex = 16;
            this.pnl_printWarning.Visible = false;
            // 
            // tblLayout_PrintWarning
            // 
            this.tblLayout_PrintWarning.ColumnCount = 1;
            this.tblLayout_PrintWarning.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLayout_PrintWarning.Controls.Add(this.btn_restart, 0, 2);
            this.tblLayout_PrintWarning.Controls.Add(this.PrintWarning_picBox, 0, 0);
            this.tblLayout_PrintWarning.Controls.Add(this.label4, 0, 1);
            this.tblLayout_PrintWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblLayout_PrintWarning.Location = new System.Drawing.Point(0, 0);
            this.tblLayout_PrintWarning.Name = "tblLayout_PrintWarning";
            this.tblLayout_PrintWarning.RowCount = 3;
            this.tblLayout_PrintWarning.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tblLayout_PrintWarning.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tblLayout_PrintWarning.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tblLayout_PrintWarning.Size = new System.Drawing.Size(360, 700);
            this.tblLayout_PrintWarning.TabIndex = 0;
            // 
            // PrintWarning_picBox
            // 
            this.PrintWarning_picBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrintWarning_picBox.Image = global::DSExamCoreUI.Properties.Resources.PrintConfigWarning2;
            this.PrintWarning_picBox.Location = new System.Drawing.Point(3, 3);
            this.PrintWarning_picBox.Name = "PrintWarning_picBox";
            this.PrintWarning_picBox.Size = new System.Drawing.Size(354, 193);
            this.PrintWarning_picBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PrintWarning_picBox.TabIndex = 1;
            this.PrintWarning_picBox.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(3, 202);
            this.label4.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(354, 462);
            this.label4.TabIndex = 0;
            this.label4.Text = resources.GetString("label4.Text");
            // 
            // toolTip_ResetDwg
            // 
            this.toolTip_ResetDwg.AutomaticDelay = 200;
            // 
            // toolTip_SaveNdNext
            // 
            this.toolTip_SaveNdNext.AutomaticDelay = 200;
            // 
            // toolTip_Summary
            // 
            this.toolTip_Summary.AutomaticDelay = 200;
            // 
            // toolTip_QuesComboBox
            // 
            this.toolTip_QuesComboBox.AutomaticDelay = 200;
            // 
            // ExamUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.pnl_printWarning);
            this.Controls.Add(this.tblLayout_ques);
            this.Controls.Add(this.Panel_Start);
            this.Controls.Add(this.panel_EndE);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ExamUC";
            this.Size = new System.Drawing.Size(8206, 6449);
            this.Load += new System.EventHandler(this.ExamUC_Load);
            this.panel1.ResumeLayout(false);
            this.FlowLayout_heading.ResumeLayout(false);
            this.FlowLayout_heading.PerformLayout();
            this.panel_EndE.ResumeLayout(false);
            this.TblLayout_End.ResumeLayout(false);
            this.TblLayout_End.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResultLayout.ResumeLayout(false);
            this.ResultLayout.PerformLayout();
            this.Layout_Uninstall_end.ResumeLayout(false);
            this.Layout_Uninstall_end.PerformLayout();
            this.Panel_Start.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.InstructionsLayout.ResumeLayout(false);
            this.InstructionsLayout.PerformLayout();
            this.TblLayout_UploadReset.ResumeLayout(false);
            this.TblLayout_UploadReset.PerformLayout();
            this.panel_saveSummaryBtn.ResumeLayout(false);
            this.tblLayout_QNdTimer.ResumeLayout(false);
            this.tblLayout_QNdTimer.PerformLayout();
            this.tblLayout_ques.ResumeLayout(false);
            this.tblLayout_DynamicQues.ResumeLayout(false);
            this.tblLayout_DynamicQues.PerformLayout();
            this.panel_image.ResumeLayout(false);
            this.panel_image.PerformLayout();
            this.tabControl_image.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBox_ques)).EndInit();
            this.pnl_printWarning.ResumeLayout(false);
            this.tblLayout_PrintWarning.ResumeLayout(false);
            this.tblLayout_PrintWarning.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PrintWarning_picBox)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button BtStart;
        private System.Windows.Forms.Label lbl_Path;
        private System.Windows.Forms.Button BtUpload;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Panel panel_EndE;
        private System.Windows.Forms.Button Btn_Download;
        private System.Windows.Forms.Label Lbl_download;
        private System.Windows.Forms.Button Btn_Continue;
        private System.Windows.Forms.Button Btn_Submit;
        private System.Windows.Forms.Label Lbl_TimeTaken;
        private System.Windows.Forms.Button Btn_restartExm;
        private System.Windows.Forms.Panel Panel_Start;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.TableLayoutPanel TblLayout_End;
        private System.Windows.Forms.TableLayoutPanel TblLayout_UploadReset;
        private System.Windows.Forms.Button BtnReset;
        private System.Windows.Forms.Panel panel_saveSummaryBtn;
        private System.Windows.Forms.Button Btn_End;
        private System.Windows.Forms.Button Btn_SaveNdNext;
        private System.Windows.Forms.PictureBox picBox_ques;
        private System.Windows.Forms.RichTextBox RTb_Ques;
        private System.Windows.Forms.TableLayoutPanel tblLayout_QNdTimer;
        private System.Windows.Forms.Label lbl_timer;
        private System.Windows.Forms.Label Lbl_question;
        private System.Windows.Forms.TableLayoutPanel tblLayout_ques;
        private System.Windows.Forms.ToolTip toolTip_picBox;
        private System.Windows.Forms.ToolTip toolTip_QuesBtns;
        private System.Windows.Forms.Button BtnResetQuestion;
        private System.Windows.Forms.TableLayoutPanel tblLayout_DynamicQues;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panel_image;
        private System.Windows.Forms.TabControl tabControl_image;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.FlowLayoutPanel FlowLayout_heading;
        private System.Windows.Forms.Label lbl_img;
        private System.Windows.Forms.Panel pnl_printWarning;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.PictureBox PrintWarning_picBox;
        private System.Windows.Forms.TableLayoutPanel tblLayout_PrintWarning;
        private System.Windows.Forms.Label ResultFilePathLabel;
        private System.Windows.Forms.Button CopyBtn;
        private System.Windows.Forms.TextBox ResultFilePathTextBox;
        private System.Windows.Forms.TableLayoutPanel InstructionsLayout;
        private System.Windows.Forms.Button UninstallInsBtn;
        private System.Windows.Forms.Label ResultFileNameLable;
        private System.Windows.Forms.TextBox ResultFileNameTextBox;
        private System.Windows.Forms.TableLayoutPanel ResultLayout;
        private System.Windows.Forms.Button Btn_Uninstall;
        private System.Windows.Forms.Label Lable_result;
        private System.Windows.Forms.TableLayoutPanel Layout_Uninstall_end;
        private System.Windows.Forms.Button Btn_Uninstall_End;
        private System.Windows.Forms.Label lable_uninstall_end;
        private System.Windows.Forms.Button btn_restart;
        private System.Windows.Forms.ToolTip toolTip_ResetDwg;
        private System.Windows.Forms.ToolTip toolTip_SaveNdNext;
        private System.Windows.Forms.ToolTip toolTip_Summary;
        private System.Windows.Forms.ToolTip toolTip_QuesComboBox;
    }
}
