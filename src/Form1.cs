/*
 * Windows form that migrates metadata from a maildata folder into a database. Load fills both
 * paths from app settings, selects hybrid (SQLite) mode and disables the cloud option. The radio
 * handlers only relabel the button and target label. The button passes the path of
 * Created\metadata.xml in each subfolder, in name order, to DDSHandler.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DDSMetadataMigration
{
	public partial class Form1 : Form
	{
		public Form1()
		{
			InitializeComponent();
		}

		private void btnMigrate_Click(object sender, EventArgs e)
		{
			// Disabled before the loop starts so a second click cannot launch another run.
			btnMigrate.Enabled = false;
			string maildatafolderpath = textMaildataFolder.Text.Trim();
			string ddsDBConn = textDDSDatabase.Text.Trim();
			string xmlpath = String.Empty;
			string email = String.Empty;
			DDSHandler ddsHandler = new DDSHandler(maildatafolderpath, ddsDBConn);
			DirectoryInfo dir = new DirectoryInfo(maildatafolderpath);
			// Sorted by name as text, not as numbers: "a1", "a10", "a2".
			var directories = dir.EnumerateDirectories().OrderBy(d => d.Name);
			foreach (DirectoryInfo dInfo in directories)
			{
				xmlpath = Path.Combine(dInfo.FullName + @"\Created\metadata.xml");
				if (!String.IsNullOrEmpty(xmlpath))
				{
					// Every call gets the same connection text and an empty email.
					ddsHandler.fnMigrateMetaDataToDb(xmlpath, ddsDBConn, email);
				}
			}

			// Reached only when every folder's call returned without throwing.
			MessageBox.Show("DDS Metadata migration for appliance is done successfully!!");
		}

		private void radioCloud_CheckedChanged(object sender, EventArgs e)
		{
			btnMigrate.Text = "Migrate to MySQL";
			lblMigrateTo.Text = "MySQL Connection: ";
		}

		private void radioHybrid_CheckedChanged(object sender, EventArgs e)
		{
			btnMigrate.Text = "Migrate to SQLite ";
			lblMigrateTo.Text = "SQLite DB folder path: ";
		}

		private void Form1_Load(object sender, EventArgs e)
		{
			// The designer already checks this button, so setting it again raises no
			// CheckedChanged; the SQLite texts are therefore set directly below.
			radioHybrid.Checked = true;
			textMaildataFolder.Text = ConfigurationManager.AppSettings["maildatadir_hybrid"];
			textDDSDatabase.Text = ConfigurationManager.AppSettings["sqlitebasefolder"];
			btnMigrate.Text = "Migrate to SQLite ";
			lblMigrateTo.Text = "SQLite DB folder path: ";
			radioCloud.Enabled = false;
			textQuatefenDatabase.Visible = false;
			lblQuatefenConn.Visible = false;
		}
	}
}
