/*
 * Runs DDSHandler end to end inside a temporary folder. Each test writes a mailbox whose
 * Created/metadata.xml is encrypted in the form SymmIOS.Decrypt reads, migrates it through
 * fnMigrate, and then reads the SQLite tables back with fnRows. xUnit makes one class instance per
 * test, and each instance has its own root folder, so tests never share a database. Dispose clears
 * the connection pools and then deletes that root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using IxreLio;
using Microsoft.Data.Sqlite;
using Xunit;

namespace DDSMetadataMigration.Tests
{
    public class MigrateTests : IDisposable
    {
        /// <summary>
        /// Alice has signed and has a custom field value. Bob has not signed and has no sign time.
        /// The document-level customfield supplies the label.
        /// </summary>
        private const string METADATA =
            "<securedocument><metadata>" +
            "<lid>owner@example.com</lid><docname>Contract</docname><docext>pdf</docext>" +
            "<docreference>REF-1</docreference><docsubject>Please sign</docsubject>" +
            "<docfilename>contract.pdf</docfilename><docstatus>Pending</docstatus>" +
            "<docowner>owner@example.com</docowner><creationdate>2026-11-02 09:30:00</creationdate>" +
            "<templateused>tpl-7</templateused><customfield><f1>Employee ID</f1></customfield>" +
            "<signatories>" +
            "<signatoryinfo><signatoryname>a@example.com</signatoryname><signatorydisplayname>Alice</signatorydisplayname>" +
            "<hassigned>Yes</hassigned><signdatetime>2026-11-03 10:15:00</signdatetime><signatoryorder>1</signatoryorder>" +
            "<customfield><f1>E-42</f1></customfield></signatoryinfo>" +
            "<signatoryinfo><signatoryname>b@example.com</signatoryname><signatorydisplayname>Bob</signatorydisplayname>" +
            "<hassigned>No</hassigned><signatoryorder>2</signatoryorder></signatoryinfo>" +
            "</signatories></metadata></securedocument>";

        /// <summary>
        /// fnRows expects the database at sqlite/DDSDatabase/quatefen_dds.sqlite below this root.
        /// </summary>
        private readonly string m_strRoot = Path.Combine(Path.GetTempPath(), "dds-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string m_strMaildata;
        private readonly string m_strSqlite;

        public MigrateTests()
        {
            m_strMaildata = Path.Combine(m_strRoot, "maildata");
            m_strSqlite = Path.Combine(m_strRoot, "sqlite");
            Directory.CreateDirectory(m_strMaildata);
        }

        public void Dispose()
        {
            // Pooled connections can keep the database file open after they are disposed, which
            // would make the recursive delete fail.
            SqliteConnection.ClearAllPools();
            Directory.Delete(m_strRoot, true);
        }

        /// <summary>Writes a mailbox, with Created/metadata.xml holding strFileText unless it is null.</summary>
        private string fnMakeMailbox(string strName, string strFileText)
        {
            string strMailbox = Path.Combine(m_strMaildata, strName);
            // Created is made even when strFileText is null, so in that case only the file is
            // missing.
            Directory.CreateDirectory(Path.Combine(strMailbox, "Created"));
            if (strFileText != null)
            {
                File.WriteAllText(Path.Combine(strMailbox, "Created", "metadata.xml"), strFileText);
            }
            return strMailbox;
        }

        /// <summary>
        /// Makes base64 of a random 16-byte IV followed by AES-CBC ciphertext with the default
        /// PKCS7 padding, under a key that is SHA-256 of strKey. For example, 20 bytes of text pad
        /// to 32 bytes of ciphertext, so 48 bytes are encoded.
        /// </summary>
        private static string fnEncrypt(string strPlain, string strKey)
        {
            using (SHA256 sha = SHA256.Create())
            using (Aes aes = Aes.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(strKey));
                aes.GenerateIV();
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] abPlain = Encoding.UTF8.GetBytes(strPlain);
                    byte[] abCipher = encryptor.TransformFinalBlock(abPlain, 0, abPlain.Length);
                    byte[] abData = new byte[aes.IV.Length + abCipher.Length];
                    aes.IV.CopyTo(abData, 0);
                    abCipher.CopyTo(abData, aes.IV.Length);
                    return Convert.ToBase64String(abData);
                }
            }
        }

        /// <summary>Runs the migration of one mailbox as Form1 does, then closes the database.</summary>
        private bool fnMigrate(string strMailbox)
        {
            DDSHandler ddsHandler = new DDSHandler(m_strMaildata, m_strSqlite);
            // Joins the mailbox's full path to Created\metadata.xml with a backslash, and passes
            // an empty string as the third argument.
            bool bRetVal = ddsHandler.fnMigrateMetaDataToDb(new DirectoryInfo(strMailbox).FullName + @"\Created\metadata.xml", m_strSqlite, string.Empty);
            ddsHandler.fnCloseDB();
            return bRetVal;
        }

        private List<object[]> fnRows(string strSQL)
        {
            List<object[]> lstRows = new List<object[]>();
            // Microsoft.Data.Sqlite returns INTEGER columns as long and NULL as DBNull.Value,
            // which is why the expected rows use 0L, 1L and DBNull.Value.
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(m_strSqlite, "DDSDatabase", "quatefen_dds.sqlite")))
            {
                connection.Open();
                using (SqliteCommand cmd = new SqliteCommand(strSQL, connection))
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        object[] aoRow = new object[reader.FieldCount];
                        reader.GetValues(aoRow);
                        lstRows.Add(aoRow);
                    }
                }
            }
            return lstRows;
        }

        [Fact]
        public void MigrateWritesDocumentSignatoriesAndCustomFields()
        {
            string strMailbox = fnMakeMailbox("alice", fnEncrypt(METADATA, Constants.IOSEXCHANGE));

            Assert.True(fnMigrate(strMailbox));

            object[] aoDoc = Assert.Single(fnRows("SELECT lid, docmessage, docext, docreference, docfilename, docsubject, docpath, " +
                "docstatus, docowner, allowexpiry, creationdate, showconsentforeverydoc, consent_text, template_id, dds_created_metadata_id " +
                "FROM dds_created_metadata"));
            // The id at aoDoc[14] is generated, so it is left out here and used below to match the
            // signatories. docpath, allowexpiry, consent_text and template_id read back as NULL,
            // and showconsentforeverydoc reads back as 0.
            Assert.Equal(new object[] { "owner@example.com", "Contract", "pdf", "REF-1", "contract.pdf", "Please sign", DBNull.Value,
                "Pending", "owner@example.com", DBNull.Value, "2026-11-02 09:30:00", 0L, DBNull.Value, DBNull.Value },
                new ArraySegment<object>(aoDoc, 0, 14));

            // Ordering by signatoryorder puts Alice (1) before Bob (2). Column 9 is the generated
            // id, so it is not compared.
            List<object[]> lstSignatories = fnRows("SELECT dds_created_metadata_id, signatoryemail, signatorydisplayname, signatoryorder, " +
                "hassigned, hasdeclined, signdatetime, signused, stampused, dds_signatories_id FROM dds_signatories ORDER BY signatoryorder");
            Assert.Equal(2, lstSignatories.Count);
            // A hassigned of Yes becomes 1 and No becomes 0. Bob's missing signdatetime reads back
            // as NULL.
            Assert.Equal(new object[] { aoDoc[14], "a@example.com", "Alice", 1L, 1L, 0L, "2026-11-03 10:15:00", DBNull.Value, DBNull.Value },
                new ArraySegment<object>(lstSignatories[0], 0, 9));
            Assert.Equal(new object[] { aoDoc[14], "b@example.com", "Bob", 2L, 0L, 0L, DBNull.Value, DBNull.Value, DBNull.Value },
                new ArraySegment<object>(lstSignatories[1], 0, 9));

            object[] aoField = Assert.Single(fnRows("SELECT dds_signatories_id, field_label, type, value, default_value FROM dds_custom_fields"));
            // The field row belongs to Alice's signatory. It takes its label from the document's
            // f1, and both its value and its default_value from Alice's f1.
            Assert.Equal(new object[] { lstSignatories[0][9], "Employee ID", 1L, "E-42", "E-42" }, aoField);
        }

        [Fact]
        public void DocumentsWithoutSignatoriesOrSignatoryOrderAreMigrated()
        {
            // One document has no signatories, and the other has a signatory with no
            // signatoryorder, which is stored as 0.
            string strMailbox = fnMakeMailbox("carol", fnEncrypt("<securedocument>" +
                "<metadata><lid>carol@example.com</lid><docreference>REF-2</docreference></metadata>" +
                "<metadata><lid>carol@example.com</lid><docreference>REF-3</docreference>" +
                "<signatories><signatoryinfo><signatoryname>d@example.com</signatoryname></signatoryinfo></signatories></metadata>" +
                "</securedocument>", Constants.IOSEXCHANGE));

            Assert.True(fnMigrate(strMailbox));

            Assert.Equal(new[] { "REF-2", "REF-3" }, fnRows("SELECT docreference FROM dds_created_metadata ORDER BY docreference").ConvertAll(aoRow => (string)aoRow[0]));
            Assert.Equal(new object[] { "d@example.com", 0L }, Assert.Single(fnRows("SELECT signatoryemail, signatoryorder FROM dds_signatories")));
        }

        [Fact]
        public void MigrateReportsDocumentsThatAreNotStored()
        {
            string strMailbox = fnMakeMailbox("alice", fnEncrypt(METADATA, Constants.IOSEXCHANGE));
            Assert.True(fnMigrate(strMailbox));

            // REF-1 is stored already, so its insert fails on the second run.
            Assert.False(fnMigrate(strMailbox));
            Assert.Single(fnRows("SELECT * FROM dds_created_metadata"));
        }

        [Fact]
        public void MetadataThatDoesNotDecryptIsSkipped()
        {
            string strMailbox = fnMakeMailbox("mallory", fnEncrypt(METADATA, "another key"));

            Assert.False(fnMigrate(strMailbox));
            // The SELECT throws unless the table exists, so this also shows that the schema is
            // present when nothing decrypts.
            Assert.Empty(fnRows("SELECT * FROM dds_created_metadata"));
        }

        [Fact]
        public void MailboxWithoutMetadataIsSkipped()
        {
            Assert.False(fnMigrate(fnMakeMailbox("empty", null)));
        }
    }
}
