/*
 * Opens Form1 and checks its starting state. Hybrid mode is selected, Cloud cannot be chosen, the
 * Quatefen connection box and its label are hidden, and the folder boxes hold the appSettings
 * paths.
 */
using System.Configuration;
using System.Windows.Forms;
using Xunit;

namespace DDSMetadataMigration.Tests
{
    public class StartTests
    {
        [Fact]
        public void WindowOpensInHybridModeWithPathsFromAppConfig()
        {
            using (Form1 form = new Form1())
            {
                // Showing the form raises its Load event, so the checks see the state that loading
                // sets.
                form.Show();

                // The Controls indexer searches only direct children by Name.
                Assert.True(((RadioButton)form.Controls["radioHybrid"]).Checked);
                Assert.False(form.Controls["radioCloud"].Enabled);
                Assert.False(form.Controls["textQuatefenDatabase"].Visible);
                Assert.False(form.Controls["lblQuatefenConn"].Visible);
                Assert.Equal("Migrate to SQLite", form.Controls["btnMigrate"].Text.TrimEnd());

                string strMaildata = ConfigurationManager.AppSettings["maildatadir_hybrid"];
                string strSqlite = ConfigurationManager.AppSettings["sqlitebasefolder"];
                // The paths must be non-empty, so the equality checks cannot pass through two
                // empty strings.
                Assert.False(string.IsNullOrEmpty(strMaildata));
                Assert.False(string.IsNullOrEmpty(strSqlite));
                Assert.Equal(strMaildata, form.Controls["textMaildataFolder"].Text);
                Assert.Equal(strSqlite, form.Controls["textDDSDatabase"].Text);
                form.Close();
            }
        }
    }
}
