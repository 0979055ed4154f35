namespace SymeVex
{
    partial class WindowPropertyForm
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.labeldoorwidth = new System.Windows.Forms.Label();
            this.labeldoorheight = new System.Windows.Forms.Label();
            this.labeldoorGNDheight = new System.Windows.Forms.Label();
            this.textboxwidth = new System.Windows.Forms.TextBox();
            this.textboxheight = new System.Windows.Forms.TextBox();
            this.textboxGNDheight = new System.Windows.Forms.TextBox();
            this.Groupdoordistance = new System.Windows.Forms.GroupBox();
            this.radioButtonrightdim = new System.Windows.Forms.RadioButton();
            this.radioButtonleftdim = new System.Windows.Forms.RadioButton();
            this.numericUpDownrightdim = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownleftdim = new System.Windows.Forms.NumericUpDown();
            this.Groupthreshold = new System.Windows.Forms.GroupBox();
            this.textBoxthresholdheight = new System.Windows.Forms.TextBox();
            this.labelthresholdheight = new System.Windows.Forms.Label();
            this.CHKboxthreshold = new System.Windows.Forms.CheckBox();
            this.Groupdoorcap = new System.Windows.Forms.GroupBox();
            this.textBoxdoorcap = new System.Windows.Forms.TextBox();
            this.labeldoorcap = new System.Windows.Forms.Label();
            this.checkBoxdoorcap = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.textBoxthickness = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Groupdoordistance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownrightdim)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownleftdim)).BeginInit();
            this.Groupthreshold.SuspendLayout();
            this.Groupdoorcap.SuspendLayout();
            this.SuspendLayout();
            // 
            // labeldoorwidth
            // 
            this.labeldoorwidth.AutoSize = true;
            this.labeldoorwidth.Location = new System.Drawing.Point(14, 12);
            this.labeldoorwidth.Name = "labeldoorwidth";
            this.labeldoorwidth.Size = new System.Drawing.Size(53, 12);
            this.labeldoorwidth.TabIndex = 0;
            this.labeldoorwidth.Text = "门窗宽度";
            // 
            // labeldoorheight
            // 
            this.labeldoorheight.AutoSize = true;
            this.labeldoorheight.Location = new System.Drawing.Point(140, 11);
            this.labeldoorheight.Name = "labeldoorheight";
            this.labeldoorheight.Size = new System.Drawing.Size(53, 12);
            this.labeldoorheight.TabIndex = 1;
            this.labeldoorheight.Text = "门窗高度";
            // 
            // labeldoorGNDheight
            // 
            this.labeldoorGNDheight.AutoSize = true;
            this.labeldoorGNDheight.Location = new System.Drawing.Point(140, 38);
            this.labeldoorGNDheight.Name = "labeldoorGNDheight";
            this.labeldoorGNDheight.Size = new System.Drawing.Size(53, 12);
            this.labeldoorGNDheight.TabIndex = 2;
            this.labeldoorGNDheight.Text = "离地高度";
            // 
            // textboxwidth
            // 
            this.textboxwidth.Location = new System.Drawing.Point(71, 8);
            this.textboxwidth.Name = "textboxwidth";
            this.textboxwidth.Size = new System.Drawing.Size(57, 21);
            this.textboxwidth.TabIndex = 3;
            // 
            // textboxheight
            // 
            this.textboxheight.Location = new System.Drawing.Point(199, 8);
            this.textboxheight.Name = "textboxheight";
            this.textboxheight.Size = new System.Drawing.Size(56, 21);
            this.textboxheight.TabIndex = 4;
            // 
            // textboxGNDheight
            // 
            this.textboxGNDheight.Location = new System.Drawing.Point(199, 35);
            this.textboxGNDheight.Name = "textboxGNDheight";
            this.textboxGNDheight.Size = new System.Drawing.Size(56, 21);
            this.textboxGNDheight.TabIndex = 5;
            // 
            // Groupdoordistance
            // 
            this.Groupdoordistance.Controls.Add(this.radioButtonrightdim);
            this.Groupdoordistance.Controls.Add(this.radioButtonleftdim);
            this.Groupdoordistance.Controls.Add(this.numericUpDownrightdim);
            this.Groupdoordistance.Controls.Add(this.numericUpDownleftdim);
            this.Groupdoordistance.Location = new System.Drawing.Point(12, 57);
            this.Groupdoordistance.Name = "Groupdoordistance";
            this.Groupdoordistance.Size = new System.Drawing.Size(259, 49);
            this.Groupdoordistance.TabIndex = 6;
            this.Groupdoordistance.TabStop = false;
            this.Groupdoordistance.Text = "离墙端距离";
            // 
            // radioButtonrightdim
            // 
            this.radioButtonrightdim.AutoSize = true;
            this.radioButtonrightdim.Location = new System.Drawing.Point(131, 23);
            this.radioButtonrightdim.Name = "radioButtonrightdim";
            this.radioButtonrightdim.Size = new System.Drawing.Size(47, 16);
            this.radioButtonrightdim.TabIndex = 16;
            this.radioButtonrightdim.TabStop = true;
            this.radioButtonrightdim.Text = "右端";
            this.radioButtonrightdim.UseVisualStyleBackColor = true;
            this.radioButtonrightdim.Click += new System.EventHandler(this.radioButtonrightdim_Click);
            // 
            // radioButtonleftdim
            // 
            this.radioButtonleftdim.AutoSize = true;
            this.radioButtonleftdim.Location = new System.Drawing.Point(9, 23);
            this.radioButtonleftdim.Name = "radioButtonleftdim";
            this.radioButtonleftdim.Size = new System.Drawing.Size(47, 16);
            this.radioButtonleftdim.TabIndex = 15;
            this.radioButtonleftdim.TabStop = true;
            this.radioButtonleftdim.Text = "左端";
            this.radioButtonleftdim.UseVisualStyleBackColor = true;
            this.radioButtonleftdim.Click += new System.EventHandler(this.radioButtonleftdim_Click);
            // 
            // numericUpDownrightdim
            // 
            this.numericUpDownrightdim.Location = new System.Drawing.Point(179, 21);
            this.numericUpDownrightdim.Name = "numericUpDownrightdim";
            this.numericUpDownrightdim.Size = new System.Drawing.Size(71, 21);
            this.numericUpDownrightdim.TabIndex = 14;
            this.numericUpDownrightdim.ValueChanged += new System.EventHandler(this.numericUpDownrightdim_ValueChanged);
            // 
            // numericUpDownleftdim
            // 
            this.numericUpDownleftdim.Location = new System.Drawing.Point(58, 21);
            this.numericUpDownleftdim.Name = "numericUpDownleftdim";
            this.numericUpDownleftdim.Size = new System.Drawing.Size(71, 21);
            this.numericUpDownleftdim.TabIndex = 13;
            this.numericUpDownleftdim.ValueChanged += new System.EventHandler(this.numericUpDownleftdim_ValueChanged);
            // 
            // Groupthreshold
            // 
            this.Groupthreshold.Controls.Add(this.textBoxthresholdheight);
            this.Groupthreshold.Controls.Add(this.labelthresholdheight);
            this.Groupthreshold.Controls.Add(this.CHKboxthreshold);
            this.Groupthreshold.Location = new System.Drawing.Point(18, 112);
            this.Groupthreshold.Name = "Groupthreshold";
            this.Groupthreshold.Size = new System.Drawing.Size(103, 88);
            this.Groupthreshold.TabIndex = 7;
            this.Groupthreshold.TabStop = false;
            this.Groupthreshold.Text = "门槛/窗台";
            // 
            // textBoxthresholdheight
            // 
            this.textBoxthresholdheight.Location = new System.Drawing.Point(42, 42);
            this.textBoxthresholdheight.Name = "textBoxthresholdheight";
            this.textBoxthresholdheight.Size = new System.Drawing.Size(40, 21);
            this.textBoxthresholdheight.TabIndex = 9;
            // 
            // labelthresholdheight
            // 
            this.labelthresholdheight.AutoSize = true;
            this.labelthresholdheight.Location = new System.Drawing.Point(7, 45);
            this.labelthresholdheight.Name = "labelthresholdheight";
            this.labelthresholdheight.Size = new System.Drawing.Size(29, 12);
            this.labelthresholdheight.TabIndex = 8;
            this.labelthresholdheight.Text = "高度";
            // 
            // CHKboxthreshold
            // 
            this.CHKboxthreshold.AutoSize = true;
            this.CHKboxthreshold.Location = new System.Drawing.Point(6, 20);
            this.CHKboxthreshold.Name = "CHKboxthreshold";
            this.CHKboxthreshold.Size = new System.Drawing.Size(78, 16);
            this.CHKboxthreshold.TabIndex = 0;
            this.CHKboxthreshold.Text = "门槛/窗台";
            this.CHKboxthreshold.UseVisualStyleBackColor = true;
            // 
            // Groupdoorcap
            // 
            this.Groupdoorcap.Controls.Add(this.textBoxdoorcap);
            this.Groupdoorcap.Controls.Add(this.labeldoorcap);
            this.Groupdoorcap.Controls.Add(this.checkBoxdoorcap);
            this.Groupdoorcap.Location = new System.Drawing.Point(156, 112);
            this.Groupdoorcap.Name = "Groupdoorcap";
            this.Groupdoorcap.Size = new System.Drawing.Size(103, 88);
            this.Groupdoorcap.TabIndex = 8;
            this.Groupdoorcap.TabStop = false;
            this.Groupdoorcap.Text = "门套/窗套";
            // 
            // textBoxdoorcap
            // 
            this.textBoxdoorcap.Location = new System.Drawing.Point(42, 42);
            this.textBoxdoorcap.Name = "textBoxdoorcap";
            this.textBoxdoorcap.Size = new System.Drawing.Size(40, 21);
            this.textBoxdoorcap.TabIndex = 9;
            // 
            // labeldoorcap
            // 
            this.labeldoorcap.AutoSize = true;
            this.labeldoorcap.Location = new System.Drawing.Point(7, 45);
            this.labeldoorcap.Name = "labeldoorcap";
            this.labeldoorcap.Size = new System.Drawing.Size(29, 12);
            this.labeldoorcap.TabIndex = 8;
            this.labeldoorcap.Text = "宽度";
            // 
            // checkBoxdoorcap
            // 
            this.checkBoxdoorcap.AutoSize = true;
            this.checkBoxdoorcap.Location = new System.Drawing.Point(6, 20);
            this.checkBoxdoorcap.Name = "checkBoxdoorcap";
            this.checkBoxdoorcap.Size = new System.Drawing.Size(78, 16);
            this.checkBoxdoorcap.TabIndex = 0;
            this.checkBoxdoorcap.Text = "门套/窗套";
            this.checkBoxdoorcap.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(93, 206);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(93, 28);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "确认";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // textBoxthickness
            // 
            this.textBoxthickness.Location = new System.Drawing.Point(71, 33);
            this.textBoxthickness.Name = "textBoxthickness";
            this.textBoxthickness.Size = new System.Drawing.Size(57, 21);
            this.textBoxthickness.TabIndex = 13;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 12;
            this.label1.Text = "门窗厚度";
            // 
            // WindowPropertyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(283, 248);
            this.Controls.Add(this.textBoxthickness);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.Groupdoorcap);
            this.Controls.Add(this.Groupthreshold);
            this.Controls.Add(this.Groupdoordistance);
            this.Controls.Add(this.textboxGNDheight);
            this.Controls.Add(this.textboxheight);
            this.Controls.Add(this.textboxwidth);
            this.Controls.Add(this.labeldoorGNDheight);
            this.Controls.Add(this.labeldoorheight);
            this.Controls.Add(this.labeldoorwidth);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WindowPropertyForm";
            this.Text = "门窗参数";
            this.Load += new System.EventHandler(this.OnWindowLoad);
            this.Groupdoordistance.ResumeLayout(false);
            this.Groupdoordistance.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownrightdim)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownleftdim)).EndInit();
            this.Groupthreshold.ResumeLayout(false);
            this.Groupthreshold.PerformLayout();
            this.Groupdoorcap.ResumeLayout(false);
            this.Groupdoorcap.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labeldoorwidth;
        private System.Windows.Forms.Label labeldoorheight;
        private System.Windows.Forms.Label labeldoorGNDheight;
        private System.Windows.Forms.TextBox textboxwidth;
        private System.Windows.Forms.TextBox textboxheight;
        private System.Windows.Forms.TextBox textboxGNDheight;
        private System.Windows.Forms.GroupBox Groupdoordistance;
        private System.Windows.Forms.GroupBox Groupthreshold;
        private System.Windows.Forms.CheckBox CHKboxthreshold;
        private System.Windows.Forms.TextBox textBoxthresholdheight;
        private System.Windows.Forms.Label labelthresholdheight;
        private System.Windows.Forms.GroupBox Groupdoorcap;
        private System.Windows.Forms.TextBox textBoxdoorcap;
        private System.Windows.Forms.Label labeldoorcap;
        private System.Windows.Forms.CheckBox checkBoxdoorcap;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.RadioButton radioButtonrightdim;
        private System.Windows.Forms.RadioButton radioButtonleftdim;
        private System.Windows.Forms.NumericUpDown numericUpDownrightdim;
        private System.Windows.Forms.NumericUpDown numericUpDownleftdim;
        private System.Windows.Forms.TextBox textBoxthickness;
        private System.Windows.Forms.Label label1;
    }
}
