namespace DDSMetadataMigration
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
			this.btnMigrate = new System.Windows.Forms.Button();
			this.textMaildataFolder = new System.Windows.Forms.TextBox();
			this.lblMaildataFolder = new System.Windows.Forms.Label();
			this.lblMigrateTo = new System.Windows.Forms.Label();
			this.textDDSDatabase = new System.Windows.Forms.TextBox();
			this.radioCloud = new System.Windows.Forms.RadioButton();
			this.radioHybrid = new System.Windows.Forms.RadioButton();
			this.lblMode = new System.Windows.Forms.Label();
			this.textQuatefenDatabase = new System.Windows.Forms.TextBox();
			this.lblQuatefenConn = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnMigrate
			// 
			this.btnMigrate.Location = new System.Drawing.Point(492, 211);
			this.btnMigrate.Name = "btnMigrate";
			this.btnMigrate.Size = new System.Drawing.Size(131, 23);
			this.btnMigrate.TabIndex = 0;
			this.btnMigrate.Text = "Migrate to SQLite";
			this.btnMigrate.UseVisualStyleBackColor = true;
			this.btnMigrate.Click += new System.EventHandler(this.btnMigrate_Click);
			// 
			// textMaildataFolder
			// 
			this.textMaildataFolder.Location = new System.Drawing.Point(184, 74);
			this.textMaildataFolder.Name = "textMaildataFolder";
			this.textMaildataFolder.Size = new System.Drawing.Size(497, 20);
			this.textMaildataFolder.TabIndex = 1;
			// 
			// lblMaildataFolder
			// 
			this.lblMaildataFolder.AutoSize = true;
			this.lblMaildataFolder.Location = new System.Drawing.Point(13, 77);
			this.lblMaildataFolder.Name = "lblMaildataFolder";
			this.lblMaildataFolder.Size = new System.Drawing.Size(107, 13);
			this.lblMaildataFolder.TabIndex = 2;
			this.lblMaildataFolder.Text = "Maildata folder Path: ";
			// 
			// lblMigrateTo
			// 
			this.lblMigrateTo.AutoSize = true;
			this.lblMigrateTo.Location = new System.Drawing.Point(12, 119);
			this.lblMigrateTo.Name = "lblMigrateTo";
			this.lblMigrateTo.Size = new System.Drawing.Size(116, 13);
			this.lblMigrateTo.TabIndex = 3;
			this.lblMigrateTo.Text = "SQLite DB folder path: ";
			// 
			// textDDSDatabase
			// 
			this.textDDSDatabase.Location = new System.Drawing.Point(184, 116);
			this.textDDSDatabase.Name = "textDDSDatabase";
			this.textDDSDatabase.Size = new System.Drawing.Size(497, 20);
			this.textDDSDatabase.TabIndex = 4;
			// 
			// radioCloud
			// 
			this.radioCloud.AutoSize = true;
			this.radioCloud.Location = new System.Drawing.Point(151, 30);
			this.radioCloud.Name = "radioCloud";
			this.radioCloud.Size = new System.Drawing.Size(52, 17);
			this.radioCloud.TabIndex = 5;
			this.radioCloud.Text = "Cloud";
			this.radioCloud.UseVisualStyleBackColor = true;
			this.radioCloud.CheckedChanged += new System.EventHandler(this.radioCloud_CheckedChanged);
			// 
			// radioHybrid
			// 
			this.radioHybrid.AutoSize = true;
			this.radioHybrid.Checked = true;
			this.radioHybrid.Location = new System.Drawing.Point(248, 32);
			this.radioHybrid.Name = "radioHybrid";
			this.radioHybrid.Size = new System.Drawing.Size(55, 17);
			this.radioHybrid.TabIndex = 6;
			this.radioHybrid.TabStop = true;
			this.radioHybrid.Text = "Hybrid";
			this.radioHybrid.UseVisualStyleBackColor = true;
			this.radioHybrid.CheckedChanged += new System.EventHandler(this.radioHybrid_CheckedChanged);
			// 
			// lblMode
			// 
			this.lblMode.AutoSize = true;
			this.lblMode.Location = new System.Drawing.Point(31, 32);
			this.lblMode.Name = "lblMode";
			this.lblMode.Size = new System.Drawing.Size(40, 13);
			this.lblMode.TabIndex = 7;
			this.lblMode.Text = "Mode: ";
			// 
			// textQuatefenDatabase
			// 
			this.textQuatefenDatabase.Location = new System.Drawing.Point(184, 156);
			this.textQuatefenDatabase.Name = "textQuatefenDatabase";
			this.textQuatefenDatabase.Size = new System.Drawing.Size(497, 20);
			this.textQuatefenDatabase.TabIndex = 8;
			// 
			// lblQuatefenConn
			// 
			this.lblQuatefenConn.AutoSize = true;
			this.lblQuatefenConn.Location = new System.Drawing.Point(12, 156);
			this.lblQuatefenConn.Name = "lblQuatefenConn";
			this.lblQuatefenConn.Size = new System.Drawing.Size(108, 13);
			this.lblQuatefenConn.TabIndex = 9;
			this.lblQuatefenConn.Text = "Quatefen Connection";
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(693, 246);
			this.Controls.Add(this.lblQuatefenConn);
			this.Controls.Add(this.textQuatefenDatabase);
			this.Controls.Add(this.lblMode);
			this.Controls.Add(this.radioHybrid);
			this.Controls.Add(this.radioCloud);
			this.Controls.Add(this.textDDSDatabase);
			this.Controls.Add(this.lblMigrateTo);
			this.Controls.Add(this.lblMaildataFolder);
			this.Controls.Add(this.textMaildataFolder);
			this.Controls.Add(this.btnMigrate);
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "DDS Metadata Migration Tool";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button btnMigrate;
		private System.Windows.Forms.TextBox textMaildataFolder;
		private System.Windows.Forms.Label lblMaildataFolder;
		private System.Windows.Forms.Label lblMigrateTo;
		private System.Windows.Forms.TextBox textDDSDatabase;
		private System.Windows.Forms.RadioButton radioCloud;
		private System.Windows.Forms.RadioButton radioHybrid;
		private System.Windows.Forms.Label lblMode;
		private System.Windows.Forms.TextBox textQuatefenDatabase;
		private System.Windows.Forms.Label lblQuatefenConn;
	}
}
