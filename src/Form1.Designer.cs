namespace CropMaster
{
    partial class Form1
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
            this.guna2ControlBox_min = new Guna.UI2.WinForms.Guna2ControlBox();
            this.guna2ControlBox_Close = new Guna.UI2.WinForms.Guna2ControlBox();
            this.guna2DragControl_main = new Guna.UI2.WinForms.Guna2DragControl(this.components);
            this.showCrop_Button = new Guna.UI2.WinForms.Guna2Button();
            this.guna2TextBox_rootDirPath = new Guna.UI2.WinForms.Guna2TextBox();
            this.brows_Button = new Guna.UI2.WinForms.Guna2Button();
            this.flowLayoutPanel_Thumbnails = new System.Windows.Forms.FlowLayoutPanel();
            this.label_dirName = new System.Windows.Forms.Label();
            this.UI_Button = new Guna.UI2.WinForms.Guna2Button();
            this.show_undetected = new Guna.UI2.WinForms.Guna2Button();
            this.faceDetection_Button = new Guna.UI2.WinForms.Guna2Button();
            this.guna2Elipse1 = new Guna.UI2.WinForms.Guna2Elipse(this.components);
            this.SuspendLayout();
            // 
            // guna2ControlBox_min
            // 
            this.guna2ControlBox_min.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.guna2ControlBox_min.ControlBoxType = Guna.UI2.WinForms.Enums.ControlBoxType.MinimizeBox;
            this.guna2ControlBox_min.FillColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.guna2ControlBox_min.IconColor = System.Drawing.Color.White;
            this.guna2ControlBox_min.Location = new System.Drawing.Point(1881, 3);
            this.guna2ControlBox_min.Name = "guna2ControlBox_min";
            this.guna2ControlBox_min.Size = new System.Drawing.Size(20, 20);
            this.guna2ControlBox_min.TabIndex = 7;
            // 
            // guna2ControlBox_Close
            // 
            this.guna2ControlBox_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.guna2ControlBox_Close.FillColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.guna2ControlBox_Close.IconColor = System.Drawing.Color.White;
            this.guna2ControlBox_Close.Location = new System.Drawing.Point(1898, 3);
            this.guna2ControlBox_Close.Name = "guna2ControlBox_Close";
            this.guna2ControlBox_Close.Size = new System.Drawing.Size(20, 20);
            this.guna2ControlBox_Close.TabIndex = 6;
            // 
            // guna2DragControl_main
            // 
            this.guna2DragControl_main.DockIndicatorTransparencyValue = 0.6D;
            this.guna2DragControl_main.TargetControl = this;
            this.guna2DragControl_main.UseTransparentDrag = true;
            // 
            // showCrop_Button
            // 
            this.showCrop_Button.BorderRadius = 5;
            this.showCrop_Button.DisabledState.BorderColor = System.Drawing.Color.DarkGray;
            this.showCrop_Button.DisabledState.CustomBorderColor = System.Drawing.Color.DarkGray;
            this.showCrop_Button.DisabledState.FillColor = System.Drawing.Color.FromArgb(169, 169, 169);
            this.showCrop_Button.DisabledState.ForeColor = System.Drawing.Color.FromArgb(141, 141, 141);
            this.showCrop_Button.FillColor = System.Drawing.Color.DimGray;
            this.showCrop_Button.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.showCrop_Button.ForeColor = System.Drawing.Color.White;
            this.showCrop_Button.Location = new System.Drawing.Point(231, 3);
            this.showCrop_Button.Name = "showCrop_Button";
            this.showCrop_Button.Size = new System.Drawing.Size(87, 20);
            this.showCrop_Button.TabIndex = 10;
            this.showCrop_Button.Text = "Show Crop";
            this.showCrop_Button.Click += new System.EventHandler(this.showCrop_Button_Click);
            // 
            // guna2TextBox_rootDirPath
            // 
            this.guna2TextBox_rootDirPath.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.guna2TextBox_rootDirPath.BorderRadius = 8;
            this.guna2TextBox_rootDirPath.BorderThickness = 0;
            this.guna2TextBox_rootDirPath.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.guna2TextBox_rootDirPath.DefaultText = "";
            this.guna2TextBox_rootDirPath.DisabledState.BorderColor = System.Drawing.Color.FromArgb(208, 208, 208);
            this.guna2TextBox_rootDirPath.DisabledState.FillColor = System.Drawing.Color.FromArgb(226, 226, 226);
            this.guna2TextBox_rootDirPath.DisabledState.ForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            this.guna2TextBox_rootDirPath.DisabledState.PlaceholderForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            this.guna2TextBox_rootDirPath.FillColor = System.Drawing.Color.Gray;
            this.guna2TextBox_rootDirPath.FocusedState.BorderColor = System.Drawing.Color.FromArgb(94, 148, 255);
            this.guna2TextBox_rootDirPath.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.guna2TextBox_rootDirPath.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.guna2TextBox_rootDirPath.HoverState.BorderColor = System.Drawing.Color.FromArgb(94, 148, 255);
            this.guna2TextBox_rootDirPath.Location = new System.Drawing.Point(1, 3);
            this.guna2TextBox_rootDirPath.Name = "guna2TextBox_rootDirPath";
            this.guna2TextBox_rootDirPath.PasswordChar = '\0';
            this.guna2TextBox_rootDirPath.PlaceholderText = "";
            this.guna2TextBox_rootDirPath.SelectedText = "";
            this.guna2TextBox_rootDirPath.Size = new System.Drawing.Size(210, 20);
            this.guna2TextBox_rootDirPath.TabIndex = 9;
            // 
            // brows_Button
            // 
            this.brows_Button.BorderRadius = 5;
            this.brows_Button.DisabledState.BorderColor = System.Drawing.Color.DarkGray;
            this.brows_Button.DisabledState.CustomBorderColor = System.Drawing.Color.DarkGray;
            this.brows_Button.DisabledState.FillColor = System.Drawing.Color.FromArgb(169, 169, 169);
            this.brows_Button.DisabledState.ForeColor = System.Drawing.Color.FromArgb(141, 141, 141);
            this.brows_Button.FillColor = System.Drawing.Color.DimGray;
            this.brows_Button.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.brows_Button.ForeColor = System.Drawing.Color.White;
            this.brows_Button.Location = new System.Drawing.Point(212, 3);
            this.brows_Button.Name = "brows_Button";
            this.brows_Button.Size = new System.Drawing.Size(18, 20);
            this.brows_Button.TabIndex = 8;
            this.brows_Button.Text = "browse";
            this.brows_Button.Click += new System.EventHandler(this.brows_Button_Click);
            // 
            // flowLayoutPanel_Thumbnails
            // 
            this.flowLayoutPanel_Thumbnails.AutoScroll = true;
            this.flowLayoutPanel_Thumbnails.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.flowLayoutPanel_Thumbnails.Location = new System.Drawing.Point(1, 29);
            this.flowLayoutPanel_Thumbnails.Name = "flowLayoutPanel_Thumbnails";
            this.flowLayoutPanel_Thumbnails.Size = new System.Drawing.Size(1917, 1050);
            this.flowLayoutPanel_Thumbnails.TabIndex = 11;
            this.flowLayoutPanel_Thumbnails.Paint += new System.Windows.Forms.PaintEventHandler(this.flowLayoutPanel_Thumbnails_Paint);
            // 
            // label_dirName
            // 
            this.label_dirName.AutoSize = true;
            this.label_dirName.Font = new System.Drawing.Font("Microsoft PhagsPa", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_dirName.Location = new System.Drawing.Point(400, 7);
            this.label_dirName.Name = "label_dirName";
            this.label_dirName.Size = new System.Drawing.Size(46, 16);
            this.label_dirName.TabIndex = 12;
            this.label_dirName.Text = ".............";
            // 
            // UI_Button
            // 
            this.UI_Button.BorderRadius = 5;
            this.UI_Button.DisabledState.BorderColor = System.Drawing.Color.DarkGray;
            this.UI_Button.DisabledState.CustomBorderColor = System.Drawing.Color.DarkGray;
            this.UI_Button.DisabledState.FillColor = System.Drawing.Color.FromArgb(169, 169, 169);
            this.UI_Button.DisabledState.ForeColor = System.Drawing.Color.FromArgb(141, 141, 141);
            this.UI_Button.FillColor = System.Drawing.Color.DimGray;
            this.UI_Button.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.UI_Button.ForeColor = System.Drawing.Color.White;
            this.UI_Button.Location = new System.Drawing.Point(1844, 3);
            this.UI_Button.Name = "UI_Button";
            this.UI_Button.Size = new System.Drawing.Size(39, 20);
            this.UI_Button.TabIndex = 35;
            this.UI_Button.Text = "UI";
            this.UI_Button.Click += new System.EventHandler(this.UI_Button_Click);
            // 
            // show_undetected
            // 
            this.show_undetected.BorderRadius = 5;
            this.show_undetected.DisabledState.BorderColor = System.Drawing.Color.DarkGray;
            this.show_undetected.DisabledState.CustomBorderColor = System.Drawing.Color.DarkGray;
            this.show_undetected.DisabledState.FillColor = System.Drawing.Color.FromArgb(169, 169, 169);
            this.show_undetected.DisabledState.ForeColor = System.Drawing.Color.FromArgb(141, 141, 141);
            this.show_undetected.FillColor = System.Drawing.Color.DimGray;
            this.show_undetected.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.show_undetected.ForeColor = System.Drawing.Color.White;
            this.show_undetected.Location = new System.Drawing.Point(319, 3);
            this.show_undetected.Name = "show_undetected";
            this.show_undetected.Size = new System.Drawing.Size(18, 20);
            this.show_undetected.TabIndex = 36;
            this.show_undetected.Text = "browse";
            this.show_undetected.Click += new System.EventHandler(this.show_undetected_Click);
            // 
            // faceDetection_Button
            // 
            this.faceDetection_Button.BorderRadius = 5;
            this.faceDetection_Button.DisabledState.BorderColor = System.Drawing.Color.DarkGray;
            this.faceDetection_Button.DisabledState.CustomBorderColor = System.Drawing.Color.DarkGray;
            this.faceDetection_Button.DisabledState.FillColor = System.Drawing.Color.FromArgb(169, 169, 169);
            this.faceDetection_Button.DisabledState.ForeColor = System.Drawing.Color.FromArgb(141, 141, 141);
            this.faceDetection_Button.FillColor = System.Drawing.Color.DimGray;
            this.faceDetection_Button.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.faceDetection_Button.ForeColor = System.Drawing.Color.White;
            this.faceDetection_Button.Location = new System.Drawing.Point(338, 3);
            this.faceDetection_Button.Name = "faceDetection_Button";
            this.faceDetection_Button.Size = new System.Drawing.Size(56, 20);
            this.faceDetection_Button.TabIndex = 37;
            this.faceDetection_Button.Text = "auto detection";
            this.faceDetection_Button.Click += new System.EventHandler(this.faceDetection_Button_Click);
            // 
            // guna2Elipse1
            // 
            this.guna2Elipse1.TargetControl = this;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.faceDetection_Button);
            this.Controls.Add(this.show_undetected);
            this.Controls.Add(this.UI_Button);
            this.Controls.Add(this.label_dirName);
            this.Controls.Add(this.flowLayoutPanel_Thumbnails);
            this.Controls.Add(this.showCrop_Button);
            this.Controls.Add(this.guna2TextBox_rootDirPath);
            this.Controls.Add(this.brows_Button);
            this.Controls.Add(this.guna2ControlBox_min);
            this.Controls.Add(this.guna2ControlBox_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Guna.UI2.WinForms.Guna2ControlBox guna2ControlBox_min;
        private Guna.UI2.WinForms.Guna2ControlBox guna2ControlBox_Close;
        private Guna.UI2.WinForms.Guna2DragControl guna2DragControl_main;
        private Guna.UI2.WinForms.Guna2Button showCrop_Button;
        private Guna.UI2.WinForms.Guna2TextBox guna2TextBox_rootDirPath;
        private Guna.UI2.WinForms.Guna2Button brows_Button;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_Thumbnails;
        private System.Windows.Forms.Label label_dirName;
        private Guna.UI2.WinForms.Guna2Button UI_Button;
        private Guna.UI2.WinForms.Guna2Button show_undetected;
        private Guna.UI2.WinForms.Guna2Button faceDetection_Button;
        private Guna.UI2.WinForms.Guna2Elipse guna2Elipse1;
    }
}
