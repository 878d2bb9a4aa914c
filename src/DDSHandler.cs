using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using IxreLio;
using MySql.Data.MySqlClient;
using Microsoft.Data.Sqlite;
using System.Xml.Serialization;
using System.Xml;
using System.Linq;

namespace DDSMetadataMigration
{
    public class DDSHandler
    {
        /// <summary>
        /// SQLite connection.
        /// </summary>
        private object m_dbConnection;

        #region Constructor

        /// <summary>
        /// Constructs a new handler class and open a database connection
        /// </summary>
        /// <param name="strMetaDataFile">
        /// Metadata file path.
        /// </param>
        /// <param name="strDBBaseFolder">
        /// Database base path.
        /// </param>
        public DDSHandler(string strMetaDataFile = "", string strDBBaseFolder = "")
        {
            m_dbConnection = null;

            try
            {
                m_dbConnection = fnConnectToDatabase(strDBBaseFolder);
            }
            catch (Exception ex)
            {
#if DEBUG
                MessageBox.Show("DDSHandler(): " + ex.ToString());
#endif
            }
        }

        #endregion Constructor

        #region Destructor

        /// <summary>
        /// Final Clean Up
        /// </summary>
        ~DDSHandler()
        {
            if (m_dbConnection != null)
            {
                try
                {
                    (m_dbConnection as SqliteConnection).Close();
                }
                catch (Exception exClose)
                {
#if DEBUG
                    MessageBox.Show(" ~DDSHandler: " + exClose.ToString());
#endif
                }
            }
        }

        #endregion Destructor

        /// <summary>
        /// Gets the Quatefen corporate user ID based on the email address
        /// </summary>
        /// <param name="strEmail">
        /// The email to lookup
        /// </param>
        /// <param name="connection">
        /// MySqlConnection object
        /// </param>
        /// <returns>
        /// Quatefen corporate user ID
        /// </returns>
        internal static long fnGetCorporateUserIDFromEmail(string strEmail, MySqlConnection connection)
        {
            long lCorporateID = -1;

            if (strEmail.Contains(IxreLio.Constants.CORPORATE_ADMIN_NO_EMAIL_USER_SUFFIX))
            {
                int iPos = strEmail.IndexOf("_");
                lCorporateID = Convert.ToInt64(strEmail.Substring(0, iPos));
            }
            else
            {
                MySqlDataReader cmdReader = null;
                MySqlCommand cmdGetCorporateID = null;

                try
                {
                    using (cmdGetCorporateID = new MySqlCommand("SELECT corporate_id FROM keysdata WHERE email=@email", connection))
                    {
                        cmdGetCorporateID.Parameters.AddWithValue("@email", strEmail);
                        using (cmdReader = cmdGetCorporateID.ExecuteReader())
                        {
                            if (cmdReader.Read())
                            {
                                lCorporateID = Convert.ToInt64(cmdReader["corporate_id"].ToString());
                            }
                        }
                        if (cmdReader != null)
                        {
                            cmdReader.Close();
                            cmdReader = null;
                        }
                    }
                }
                catch (Exception ex)
                {
#if DEBUG
                    MessageBox.Show("fnGetCorporateUserIDFromEmail: " + ex.ToString());
#endif
                }
                finally
                {
                    if (cmdReader != null)
                    {
                        cmdReader.Close();
                        cmdReader = null;
                    }
                }
            }

            return lCorporateID;
        }

        private static List<SecureSignDocument> fnGetListofDocumentToMigrate(string securesigndocumentData, int type)
        {
            List<SecureSignDocument> lstObjSecureSigndocuments = new List<SecureSignDocument>();
            string docreferencevalue = string.Empty;
            string strlid = string.Empty;
            try
            {
                XmlDocument xmldocsecuresigndocument = new XmlDocument();
                xmldocsecuresigndocument.LoadXml(securesigndocumentData);
                XmlNodeList xndocsecuresigndocument = xmldocsecuresigndocument.SelectNodes("/securedocument/metadata");
                if (xndocsecuresigndocument.Count > 0)
                {
                    for (int i = 0; i < xndocsecuresigndocument.Count; i++)
                    {
                        XmlNode xnnode = xndocsecuresigndocument.Item(i);
                        //Sanity check - make sure there's a reference 
                        if (xnnode.SelectSingleNode("lid") != null)
                        {
                            bool isValid = false;

                            strlid = xnnode.SelectSingleNode("lid").InnerText;
                            if (type == 1 && !string.IsNullOrEmpty(strlid))
                            {
                                isValid = true;
                            }
                            if (type == 2 || type == 3)
                            {
                                isValid = true;
                            }

                            if (isValid)
                            {
                                SecureSignDocument objsecuresigndocument = new SecureSignDocument();
                                //Parse document
                                string document_message = string.Empty;
                                if (xnnode["docname"] != null)
                                {
                                    document_message = xnnode["docname"].InnerText;
                                }
                                string strFileExtension = string.Empty;
                                if (xnnode["docext"] != null)
                                {
                                    strFileExtension = xnnode["docext"].InnerText;
                                }

                                string document_reference = string.Empty;
                                if (xnnode["docreference"] != null)
                                {
                                    document_reference = xnnode["docreference"].InnerText;
                                }

                                string document_subject = string.Empty;
                                if (xnnode["docsubject"] != null)
                                {
                                    document_subject = xnnode["docsubject"].InnerText;
                                }

                                string document_file_name = string.Empty;
                                if (xnnode["docfilename"] != null)
                                {
                                    document_file_name = xnnode["docfilename"].InnerText;
                                }

                                string document_path = string.Empty;
                                if (xnnode["docpath"] != null)
                                {
                                    document_path = xnnode["docpath"].InnerText;
                                }

                                string strSignMethod = string.Empty;
                                if (xnnode["signtype"] != null)
                                {
                                    strSignMethod = xnnode["signtype"].InnerText;
                                }
                                string strdocStatus = string.Empty;
                                if (xnnode["docstatus"] != null)
                                {
                                    strdocStatus = xnnode["docstatus"].InnerText;
                                }

                                string strOwner = string.Empty;
                                if (xnnode["docowner"] != null)
                                {
                                    strOwner = xnnode["docowner"].InnerText;
                                }

                                string strDocExpiryDate = string.Empty;
                                if (xnnode["docexpiry"] != null)
                                {
                                    strDocExpiryDate = xnnode["docexpiry"].InnerText;
                                }

                                string strDocExpirydateFromDate = string.Empty;
                                if (xnnode["docexpiryfromdate"] != null)
                                {
                                    strDocExpirydateFromDate = xnnode["docexpiryfromdate"].InnerText;
                                }

                                string strAllowExpiry = string.Empty;
                                if (xnnode["allowexpiry"] != null)
                                {
                                    strAllowExpiry = xnnode["allowexpiry"].InnerText;
                                }

                                string strCreationDate = string.Empty;
                                if (xnnode["creationdate"] != null)
                                {
                                    strCreationDate = xnnode["creationdate"].InnerText;
                                }

                                string strOwnerManagerUrl = string.Empty;
                                if (xnnode["ownermanagerurl"] != null)
                                {
                                    strOwnerManagerUrl = xnnode["ownermanagerurl"].InnerText;
                                }
                                

                                string consenteveryDoc = string.Empty;
                                bool bconsenteveryDoc = false;
                                string consenttext = string.Empty;
                                if (xnnode["showconsentforeverydoc"] != null)
                                {
                                    consenteveryDoc = xnnode["showconsentforeverydoc"].InnerText;
                                    try
                                    {
                                        bconsenteveryDoc = Convert.ToBoolean(consenteveryDoc);
                                        if (bconsenteveryDoc)
                                        {
                                            if (xnnode["consenttext"] != null)
                                            {
                                                consenttext = xnnode["consenttext"].InnerText;
                                            }
                                        }

                                    }
                                    catch (Exception ex)
                                    {

                                    }

                                    objsecuresigndocument.showConsentForEveryDoc = bconsenteveryDoc;
                                    objsecuresigndocument.consentText = consenttext;

                                }

                                string strcontinueSequenceOnReject = string.Empty;
                                bool bcontinueSequence = false;
                                if (xnnode["continuesequenceonreject"] != null)
                                {
                                    strcontinueSequenceOnReject = xnnode["continuesequenceonreject"].InnerText;
                                    try
                                    {
                                        bcontinueSequence = Convert.ToBoolean(strcontinueSequenceOnReject);
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                    objsecuresigndocument.continueSequenceOnReject = bcontinueSequence;
                                }

                                string strtemplateused = string.Empty;
                                if (xnnode["templateused"] != null)
                                {
                                    strtemplateused = xnnode["templateused"].InnerText;
                                }

                                XmlNode xndocmeta_custom = null;
                                Dictionary<string, string> dResult = new Dictionary<string, string>();
                                if (xnnode.SelectSingleNode("customfield") != null)
                                {
                                    xndocmeta_custom = xnnode.SelectSingleNode("customfield");
                                }
                                if (xndocmeta_custom != null)
                                {
                                    foreach (XmlNode xnItem in xndocmeta_custom.ChildNodes)
                                    {
                                        dResult.Add(xnItem.Name, xnItem.InnerText);
                                    }

                                }

                                //Signatories
                                XmlNode xnsignatories = null;
                                if (xnnode.SelectSingleNode("signatories") != null)
                                {
                                    xnsignatories = xnnode.SelectSingleNode("signatories");
                                }
                                XmlNodeList lstXmlNodeSignatorylist = null;
                                if (xnsignatories != null && xnsignatories.SelectNodes("signatoryinfo") != null)
                                {
                                    lstXmlNodeSignatorylist = xnsignatories.SelectNodes("signatoryinfo");
                                }

                                //DocumentStamp information
                                XmlNode xndocstampinfo = null;
                                if (xnnode.SelectSingleNode("DocumentStampInfo") != null)
                                {
                                    xndocstampinfo = xnnode.SelectSingleNode("DocumentStampInfo");
                                }

                                XmlNode xnsigninginfo = null;
                                XmlNodeList lstXmlNodestampslist = null;
                                if (xndocstampinfo != null)
                                {
                                    if (xndocstampinfo.SelectSingleNode("SigningInfo") != null)
                                    {
                                        xnsigninginfo = xndocstampinfo.SelectSingleNode("SigningInfo");
                                    }
                                    if (xnsigninginfo != null && xnsigninginfo.SelectNodes("StampInfo") != null)
                                    {
                                        lstXmlNodestampslist = xnsigninginfo.SelectNodes("StampInfo");
                                    }
                                }

                                if (dResult != null && dResult.Count > 0)
                                {
                                    objsecuresigndocument.customfields = dResult;
                                }

                                if (!string.IsNullOrEmpty(strtemplateused))
                                {
                                    objsecuresigndocument.templateUsed = strtemplateused;
                                }
                                if (!string.IsNullOrEmpty(strOwnerManagerUrl))
                                {
                                    objsecuresigndocument.ownermanagerurl = strOwnerManagerUrl;
                                }
                                if (!string.IsNullOrEmpty(document_message))
                                {
                                    objsecuresigndocument.document_message = document_message;
                                }
                                if (!string.IsNullOrEmpty(document_reference))
                                {
                                    objsecuresigndocument.document_Reference = document_reference;
                                }
                                if (!string.IsNullOrEmpty(document_subject))
                                {
                                    objsecuresigndocument.document_subject = document_subject;
                                }
                                if (!string.IsNullOrEmpty(document_file_name))
                                {
                                    objsecuresigndocument.document_file_name = document_file_name;
                                }
                                if (!string.IsNullOrEmpty(strFileExtension))
                                {
                                    objsecuresigndocument.document_file_extension = strFileExtension;
                                }
                                if (!string.IsNullOrEmpty(document_path))
                                {
                                    objsecuresigndocument.document_path = document_path;
                                }
                                if (!string.IsNullOrEmpty(strSignMethod))
                                {
                                    objsecuresigndocument.sign_method = strSignMethod;
                                }
                                if (!string.IsNullOrEmpty(strdocStatus))
                                {
                                    objsecuresigndocument.document_status = strdocStatus;
                                }
                                if (!string.IsNullOrEmpty(strOwner))
                                {
                                    objsecuresigndocument.document_owner = strOwner;
                                }
                                if (!string.IsNullOrEmpty(strDocExpiryDate))
                                {
                                    objsecuresigndocument.expiry_date = Convert.ToDateTime(strDocExpiryDate, System.Globalization.CultureInfo.InvariantCulture);
                                }
                                if (!string.IsNullOrEmpty(strDocExpirydateFromDate))
                                {
                                    objsecuresigndocument.from_expiry_date = Convert.ToDateTime(strDocExpirydateFromDate, System.Globalization.CultureInfo.InvariantCulture);
                                }
                                if (!string.IsNullOrEmpty(strCreationDate))
                                {
                                    objsecuresigndocument.CreationDate = Convert.ToDateTime(strCreationDate, System.Globalization.CultureInfo.InvariantCulture);
                                }
                                if (!string.IsNullOrEmpty(strAllowExpiry))
                                {
                                    objsecuresigndocument.allow_Expiry = strAllowExpiry;
                                }

                                bool bFilterHasNotSigned = false;

                                if (lstXmlNodeSignatorylist != null && lstXmlNodeSignatorylist.Count > 0)
                                {
                                    objsecuresigndocument.lstSignatoryInfo = new List<SignatoryInfo>();
                                    for (int j = 0; j < lstXmlNodeSignatorylist.Count; j++)
                                    {
                                        XmlNode xnChildNode = lstXmlNodeSignatorylist.Item(j);
                                        string strsignatoryName = string.Empty;
                                        string strsignatorydisplayname = string.Empty;
                                        string strhassigned = string.Empty;
                                        string strhasDeclined = "false";
                                        string strDeclinedReason = string.Empty;
                                        string strSignDateTime = string.Empty;
                                        string strNotificationReminderCount = "0";
                                        string strSignatoryOrder = "0";
                                        string strconsentstatus = string.Empty;

                                        SignatoryInfo objsignatoryinfo = new SignatoryInfo();
                                        if (xnChildNode != null)
                                        {
                                            if (xnChildNode["signatoryname"] != null)
                                            {
                                                strsignatoryName = xnChildNode["signatoryname"].InnerText;
                                            }
                                            if (xnChildNode["signatorydisplayname"] != null)
                                            {
                                                strsignatorydisplayname = xnChildNode["signatorydisplayname"].InnerText;
                                            }
                                            if (xnChildNode["hassigned"] != null)
                                            {
                                                strhassigned = xnChildNode["hassigned"].InnerText;
                                            }
                                            if (strhassigned.Equals("Yes", StringComparison.OrdinalIgnoreCase) && strsignatoryName.Equals(strlid, StringComparison.OrdinalIgnoreCase))
                                            {
                                                bFilterHasNotSigned = true;
                                            }

                                            if (xnChildNode["hasdeclined"] != null)
                                            {
                                                strhasDeclined = xnChildNode["hasdeclined"].InnerText;
                                            }
                                            if (xnChildNode["declinedreason"] != null)
                                            {
                                                strDeclinedReason = xnChildNode["declinedreason"].InnerText;
                                            }
                                            if (xnChildNode["signdatetime"] != null)
                                            {
                                                string strDateTime = xnChildNode["signdatetime"].InnerText;
                                                if (!string.IsNullOrWhiteSpace(strDateTime))
                                                {
                                                    strSignDateTime = Convert.ToDateTime(strDateTime, System.Globalization.CultureInfo.InvariantCulture).ToString();
                                                }
                                            }
                                            if (xnChildNode["notificationremindercount"] != null)
                                            {
                                                strNotificationReminderCount = xnChildNode["notificationremindercount"].InnerText;
                                            }
                                            if (xnChildNode["signatoryorder"] != null)
                                            {
                                                strSignatoryOrder = xnChildNode["signatoryorder"].InnerText;
                                            }
                                            if (xnChildNode["consentstatus"] != null)
                                            {
                                                strconsentstatus = xnChildNode["consentstatus"].InnerText;
                                            }

                                            XmlNode xndochostcustom = null;
                                            objsignatoryinfo.customFields = new Dictionary<string, string>();
                                            if (xnChildNode.SelectSingleNode("customfield") != null)
                                            {
                                                xndochostcustom = xnChildNode.SelectSingleNode("customfield");
                                            }
                                            if (xndochostcustom != null)
                                            {
                                                foreach (XmlNode xnItem in xndochostcustom.ChildNodes)
                                                {
                                                    objsignatoryinfo.customFields.Add(xnItem.Name, xnItem.InnerText);
                                                }
                                            }
                                        }
                                        objsignatoryinfo.SignatoryEmail = strsignatoryName;
                                        objsignatoryinfo.SignatoryName = strsignatorydisplayname;
                                        objsignatoryinfo.SignStatus = strhassigned;
                                        objsignatoryinfo.SignatoryOrderforNotification = Convert.ToInt16(strSignatoryOrder);

                                        bool bHasDeclined = false;
                                        if (strhasDeclined.Equals("false", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            bHasDeclined = false;
                                        }
                                        else
                                        {
                                            bHasDeclined = true;
                                        }
                                        objsignatoryinfo.HasDeclined = bHasDeclined;
                                        objsignatoryinfo.DeclineReason = strDeclinedReason;
                                        objsignatoryinfo.SignDateTime = strSignDateTime;
                                        objsignatoryinfo.NotificationReminderCount = Convert.ToInt16(strNotificationReminderCount);
                                        objsignatoryinfo.consentstatus = strconsentstatus;

                                        objsecuresigndocument.lstSignatoryInfo.Add(objsignatoryinfo);
                                    }
                                }

                                if (!string.IsNullOrEmpty(docreferencevalue) && string.Compare(document_reference, docreferencevalue, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    if (type == 2 && !bFilterHasNotSigned)
                                    {
                                        lstObjSecureSigndocuments.Add(objsecuresigndocument);
                                        break;
                                    }
                                    if (type == 3)
                                    {
                                        if (bFilterHasNotSigned)
                                        {
                                            lstObjSecureSigndocuments.Add(objsecuresigndocument);
                                            break;
                                        }
                                    }
                                    if (type == 1)
                                    {
                                        lstObjSecureSigndocuments.Add(objsecuresigndocument);
                                        break;
                                    }
                                }
                                else if (string.IsNullOrEmpty(docreferencevalue))
                                {
                                    if (type == 2 && !bFilterHasNotSigned)
                                    {
                                        lstObjSecureSigndocuments.Add(objsecuresigndocument);
                                    }
                                    else if (type == 3 && bFilterHasNotSigned == true)
                                    {
                                        lstObjSecureSigndocuments.Add(objsecuresigndocument);
                                    }
                                    else if (type == 1)
                                    {
                                        lstObjSecureSigndocuments.Add(objsecuresigndocument);
                                    }
                                }

                                if (dResult.Count > 0)
                                {
                                    objsecuresigndocument.customfields = dResult;
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return lstObjSecureSigndocuments;
        }

        public bool fnMigrateMetaDataToDb(string strMetaDataFile, string strDBBaseFolder, string strQuatefenDBConnString)
        {
            bool bRetVal = false;
            bool bretValue = false;
            List<SecureSignDocument> lstdoctovalidate = null;
            try
            {

                if (File.Exists(strMetaDataFile))
                {
                    string sData = File.ReadAllText(strMetaDataFile);
                    string strDecryptedData = string.Empty;
                    bretValue = SymmIOS.Decrypt(sData, Constants.IOSEXCHANGE, ref strDecryptedData);
                    if (bretValue && !string.IsNullOrEmpty(strDecryptedData))
                    {
                        lstdoctovalidate = fnGetListofDocumentToMigrate(strDecryptedData, 1);
                        if (lstdoctovalidate == null || lstdoctovalidate.Count <= 0)
                        {
                            bretValue = false;
                        }
                    }
                }

                if (bretValue)
                {
                    try
                    {
                        foreach (SecureSignDocument objSecureSignDocument in lstdoctovalidate)
                        {
                            //Insert into Metadata
                            bretValue = InsertIntoDDSMetadata(objSecureSignDocument, strDBBaseFolder, strQuatefenDBConnString) && bretValue;
                        }
                        bRetVal = bretValue;
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            catch (Exception ex)
            {

            }

            return bRetVal;
        }

        public bool InsertIntoDDSMetadata(SecureSignDocument objSecureSignDocument, string strDBBaseFolder, string strQuatefenDBConnString)
        {
            bool bRetValue = false;
            string strshowconsentforeverydoc = string.Empty;
            string strcontinueonsequencereject = string.Empty;
            try
            {
                //Insert into Document Metadata
                string strInsertdocmetadata = "insert into dds_created_metadata(" +
                                                                "lid," +
                                                                "docmessage," +
                                                                "docext," +
                                                                "docreference," +
                                                                "docfilename," +
                                                                "docsubject," +
                                                                "docpath," +
                                                                "signtype," +
                                                                "docstatus," +
                                                                "docowner," +
                                                                "docexpiry," +
                                                                "docexpiryfromdate," +
                                                                "allowexpiry," +
                                                                "creationdate," +
                                                                "showconsentforeverydoc," +
                                                                "continuesequenceonreject," +
                                                                "consent_text," +
                                                                "template_id" +
                                                                ")" +
                                                                "VALUES(" +
                                                                "@lid ," +
                                                                "@docmessage ," +
                                                                "@docext ," +
                                                                "@docreference ," +
                                                                "@docfilename ," +
                                                                "@docsubject ," +
                                                                "@docpath ," +
                                                                "@signtype ," +
                                                                "@docstatus ," +
                                                                "@docowner ," +
                                                                "@docexpiry ," +
                                                                "@docexpiryfromdate ," +
                                                                "@allowexpiry ," +
                                                                "@creationdate ," +
                                                                "@showconsentforeverydoc ," +
                                                                "@continuesequenceonreject ," +
                                                                "@consent_text ," +
                                                                "@template_id" +
                                                                "); select last_insert_rowid()";

                long lCreatedDocMetadataID = 0;
                using (SqliteCommand cmd = fnCreateCommandObjectWithoutTransaction(strInsertdocmetadata, m_dbConnection))
                {
                    cmd.Parameters.AddWithValue("@lid", objSecureSignDocument.document_owner);
                    cmd.Parameters.AddWithValue("@docmessage", objSecureSignDocument.document_message);
                    cmd.Parameters.AddWithValue("@docext", objSecureSignDocument.document_file_extension);
                    cmd.Parameters.AddWithValue("@docreference", objSecureSignDocument.document_Reference);
                    cmd.Parameters.AddWithValue("@docfilename", objSecureSignDocument.document_file_name);
                    cmd.Parameters.AddWithValue("@docsubject", objSecureSignDocument.document_subject);
                    cmd.Parameters.AddWithValue("@docpath", objSecureSignDocument.document_path);
                    cmd.Parameters.AddWithValue("@signtype", objSecureSignDocument.sign_method);
                    cmd.Parameters.AddWithValue("@docstatus", objSecureSignDocument.document_status);
                    cmd.Parameters.AddWithValue("@docowner", objSecureSignDocument.document_owner);
                    cmd.Parameters.AddWithValue("@docexpiry", objSecureSignDocument.expiry_date);
                    cmd.Parameters.AddWithValue("@docexpiryfromdate", objSecureSignDocument.from_expiry_date);
                    cmd.Parameters.AddWithValue("@allowexpiry", objSecureSignDocument.allow_Expiry);
                    cmd.Parameters.AddWithValue("@creationdate", objSecureSignDocument.CreationDate);
                    cmd.Parameters.AddWithValue("@showconsentforeverydoc", objSecureSignDocument.showConsentForEveryDoc);
                    cmd.Parameters.AddWithValue("@continuesequenceonreject", objSecureSignDocument.continueSequenceOnReject);
                    cmd.Parameters.AddWithValue("@consent_text", objSecureSignDocument.consentText);
                    cmd.Parameters.AddWithValue("@template_id", null);
                    foreach (SqliteParameter param in cmd.Parameters)
                    {
                        param.Value = param.Value ?? DBNull.Value;
                    }

                    lCreatedDocMetadataID = Convert.ToInt32(cmd.ExecuteScalar());
                    bRetValue = lCreatedDocMetadataID > 0;
                }

                if (objSecureSignDocument.lstSignatoryInfo != null && objSecureSignDocument.lstSignatoryInfo.Count > 0)
                {
                    foreach (SignatoryInfo objSignatory in objSecureSignDocument.lstSignatoryInfo)
                    {
                        string strInsertsignatorycommand = "INSERT INTO dds_signatories(" +
                                                                    "dds_created_metadata_id," +
                                                                    "signatoryemail," +
                                                                    "signatorydisplayname," +
                                                                    "signatoryorder," +
                                                                    "hassigned," +
                                                                    "hasdeclined," +
                                                                    "declinedreason," +
                                                                    "signdatetime," +
                                                                    "notificationremindercount," +
                                                                    "consentstatus," +
                                                                    "signused," +
                                                                    "stampused" +
                                                                    ")" +
                                                                    "VALUES(" +
                                                                    "@dds_created_metadata_id ," +
                                                                    "@signatoryemail ," +
                                                                    "@signatorydisplayname ," +
                                                                    "@signatoryorder ," +
                                                                    "@hassigned ," +
                                                                    "@hasdeclined ," +
                                                                    "@declinedreason ," +
                                                                    "@signdatetime ," +
                                                                    "@notificationremindercount ," +
                                                                    "@consentstatus ," +
                                                                    "@signused ," +
                                                                    "@stampused " +
                                                                    "); select last_insert_rowid()";

                        long lDDSSignatoriesInsertID = 0;
                        using (SqliteCommand cmd = fnCreateCommandObjectWithoutTransaction(strInsertsignatorycommand, m_dbConnection))
                        {
                            cmd.Parameters.AddWithValue("@dds_created_metadata_id", lCreatedDocMetadataID);
                            cmd.Parameters.AddWithValue("@signatoryemail", objSignatory.SignatoryEmail);
                            cmd.Parameters.AddWithValue("@signatorydisplayname", objSignatory.SignatoryName);
                            cmd.Parameters.AddWithValue("@signatoryorder", objSignatory.SignatoryOrderforNotification);

                            int iSigned = (objSignatory.SignStatus == "Yes" ? 1 : 0);
                            cmd.Parameters.AddWithValue("@hassigned", iSigned);

                            int iHasDeclined = (objSignatory.HasDeclined == true ? 1 : 0);
                            cmd.Parameters.AddWithValue("@hasdeclined", iHasDeclined);

                            cmd.Parameters.AddWithValue("@declinedreason", objSignatory.DeclineReason);

                            if (string.IsNullOrEmpty(objSignatory.SignDateTime))
                            {
                                cmd.Parameters.AddWithValue("@signdatetime", null);
                            }
                            else
                            {
                                DateTime dtsign = DateTime.Parse(objSignatory.SignDateTime);
                                cmd.Parameters.AddWithValue("@signdatetime", dtsign.ToString("yyyy-MM-dd HH:mm:ss"));
                            }

                            cmd.Parameters.AddWithValue("@notificationremindercount", objSignatory.NotificationReminderCount);
                            cmd.Parameters.AddWithValue("@consentstatus", objSignatory.consentstatus);
                            cmd.Parameters.AddWithValue("@signused", objSignatory.signused);
                            cmd.Parameters.AddWithValue("@stampused", objSignatory.stampused);
                            foreach (SqliteParameter param in cmd.Parameters)
                            {
                                param.Value = param.Value ?? DBNull.Value;
                            }

                            lDDSSignatoriesInsertID = Convert.ToInt32(cmd.ExecuteScalar());
                            if (lDDSSignatoriesInsertID > 0)
                            {
                                bRetValue = true;
                            }
                            else
                            {
                                bRetValue = false;
                            }
                        }

                        //update the dds_custom_fields table
                        if (objSignatory.customFields != null && objSignatory.customFields.Count > 0 && !string.IsNullOrEmpty(objSecureSignDocument.templateUsed))
                        {
                            foreach (KeyValuePair<string, string> customField in objSignatory.customFields)
                            {
                                using (SqliteCommand cmd = fnCreateCommandObjectWithoutTransaction("INSERT INTO dds_custom_fields(" +
                                      "dds_signatories_id," +
                                      "field_label," +
                                      "type," +
                                      "value," +
                                      "default_value" +
                                      ")" +
                                      "VALUES      (" +
                                       "@dds_signatories_id ," +
                                       "@field_label ," +
                                       "@type ," +
                                       "@value ," +
                                       "@default_value" +
                                      ");", m_dbConnection))
                                {
                                    cmd.Parameters.AddWithValue("@dds_signatories_id", lDDSSignatoriesInsertID);
                                    cmd.Parameters.AddWithValue("@field_label", objSecureSignDocument.customfields[customField.Key]);
                                    cmd.Parameters.AddWithValue("@type", 1);
                                    cmd.Parameters.AddWithValue("@value", customField.Value);
                                    cmd.Parameters.AddWithValue("@default_value", customField.Value);

                                    if (cmd.ExecuteNonQuery() > 0)
                                    {
                                        bRetValue = true;
                                    }
                                    else
                                    {
                                        bRetValue = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                bRetValue = false;
            }

            return bRetValue;
        }

        public void fnCloseDB()
        {
            if (m_dbConnection != null)
            {
                try
                {
                    (m_dbConnection as SqliteConnection).Close();
                    m_dbConnection = null;
                }
                catch (Exception exClose)
                {
#if DEBUG
                    MessageBox.Show(" fnCloseDB(): " + exClose.ToString());
#endif
                }
            }
        }

        #region Connect to Database

        /// <summary>
        /// Connect to the database (or create one)
        /// </summary>
        /// <returns>
        /// An SQLite connection (as an object)
        /// </returns>
        private object fnConnectToDatabase(string strDBBaseFolder = "")
        {
            object connectionObject = null;

            try
            {
                string strSQLitefilePath = fnGetSqliteFilePath(strDBBaseFolder);

                // Open a connection to the SQLite DB if it exists,
                // create the DB otherwise
                connectionObject = new SqliteConnection("Data Source=" + strSQLitefilePath);
                (connectionObject as SqliteConnection).Open();
            }
            catch (Exception e)
            {
                MessageBox.Show(" fnConnectToDatabase(): " + e.Message);
            }

            return connectionObject;
        }

        #endregion

        #region Create SQLite Command

        /// <summary>
        /// Create an SQLite command without a transaction
        /// </summary>
        /// <returns>
        /// An SQLite command, as an SQLite command object
        /// </returns>
        private static SqliteCommand fnCreateCommandObjectWithoutTransaction(string strSQL, object connection)
        {
            SqliteCommand command = null;

            try
            {
                // Create a command with a connection, but without 
                // explicit transaction support
                command = new SqliteCommand(strSQL, connection as SqliteConnection);
            }
            catch (Exception ex)
            {
                MessageBox.Show(" fnCreateCommandObjectWithoutTransaction(): " + ex.Message);
            }

            return command;
        }

        #endregion Create SQLite Command

        #region Create DB Tables

        /// <summary>
        /// Gets the file path of SQLIte file
        /// </summary>
        /// <returns>Returns the sqlite file path</returns>
        private string fnGetSqliteFilePath(string strDBBaseFolder)
        {
            string strSqliteFile = "";

            try
            {
                string strCachedDBFilePath = Path.Combine(strDBBaseFolder, QuatefenDB.QuatefenDBConstants.QUATEFEN_DDS_DB_FOLDER_NAME);

                // %AppData\Quatefen\DDSDatabase\ check DDSDatabase folder exits
                if (!Directory.Exists(strCachedDBFilePath))
                {
                    Directory.CreateDirectory(strCachedDBFilePath);
                }

                // %AppData\Quatefen\DDSDatabase\ check quatefen_dds.sqlite file exits
                strSqliteFile = Path.Combine(strCachedDBFilePath, QuatefenDB.QuatefenDBConstants.QUATEFEN_DDS_DB_NAME);

                // create Quatefen Cached SQLITE DB
                if (!File.Exists(strSqliteFile))
                {
                    using (SqliteConnection dbConnection = new SqliteConnection("Data Source=" + strSqliteFile))
                    {
                        dbConnection.Open();

                        fnCreateTablesIfMissing(dbConnection);
                    }
                }

            }
            catch (Exception e)
            {
                MessageBox.Show(" fnGetSqliteFilePath(): " + e.Message);
            }

            return strSqliteFile;
        }

        /// <summary>
        /// Create the DB tables, if they aren't already there
        /// </summary>
        /// <param name="dbConnection">
        /// The SQLite connection or SQLite Transaction
        /// </param>
        private void fnCreateTablesIfMissing(SqliteConnection dbConnection)
        {
            SqliteDataReader res = null;
            try
            {
                // Check for table existance
                bool bTableExists = false;
                using (SqliteCommand cmd = new SqliteCommand("SELECT name FROM Sqlite_master WHERE type='table' AND name='dds_templates';", dbConnection))
                {
                    res = cmd.ExecuteReader();
                    if (res.Read())
                    {
                        bTableExists = true;
                    }
                    if (res != null)
                    {
                        res.Close();
                        res = null;
                    }
                }

                if (!bTableExists)
                {
                    //Create tables
                    using (SqliteCommand cmd = new SqliteCommand("" +
                    "CREATE TABLE 'dds_templates'(" +
                    "    'ddstemplate_id' INTEGER," +
                    "    'data' BLOB," +
                    "    'metadata' BLOB," +
                    "    'template_file_name' TEXT COLLATE NOCASE," +
                    "    'created_by' TEXT COLLATE NOCASE," +
                    "    'created' DateTime," +
                    "    'modified' DateTime," +
                    "    'is_deleted' INTEGER DEFAULT 0," +
                    "    PRIMARY KEY('ddstemplate_id' AUTOINCREMENT)" +
                    ");", dbConnection))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }

                //check the dds_created_metadata table
                using (SqliteCommand cmd = new SqliteCommand("SELECT name FROM Sqlite_master WHERE type='table' AND name='dds_created_metadata';", dbConnection))
                {
                    res = cmd.ExecuteReader();
                    if (res.Read())
                    {
                        bTableExists = true;
                    }
                    if (res != null)
                    {
                        res.Close();
                        res = null;
                    }
                }

                if (!bTableExists)
                {
                    //Create tables
                    using (SqliteCommand cmd = new SqliteCommand("" +
                     "CREATE TABLE 'dds_created_metadata'(" +
                     "    'dds_created_metadata_id' INTEGER," +
                     "    'lid' TEXT COLLATE NOCASE," +
                     "    'docmessage' TEXT COLLATE NOCASE," +
                     "    'docext' TEXT COLLATE NOCASE," +
                     "    'docreference' TEXT COLLATE NOCASE UNIQUE," +
                     "    'docfilename' TEXT COLLATE NOCASE," +
                     "    'docsubject' TEXT COLLATE NOCASE," +
                     "    'docpath' TEXT COLLATE NOCASE," +
                     "    'signtype' TEXT COLLATE NOCASE," +
                     "    'docstatus' TEXT COLLATE NOCASE," +
                     "    'docowner' TEXT COLLATE NOCASE," +
                     "    'docexpiry' DateTime," +
                     "    'docexpiryfromdate' DateTime," +
                     "    'allowexpiry' TEXT COLLATE NOCASE," +
                     "    'creationdate' DateTime," +
                     "    'showconsentforeverydoc' INTEGER," +
                     "    'continuesequenceonreject' INTEGER," +
                     "    'consent_text' TEXT COLLATE NOCASE," +
                     "    'template_id' TEXT," +
                     "    PRIMARY KEY('dds_created_metadata_id' AUTOINCREMENT)" +
                     ");", dbConnection))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }

                //check the dds_signatories table
                using (SqliteCommand cmd = new SqliteCommand("SELECT name FROM Sqlite_master WHERE type='table' AND name='dds_signatories';", dbConnection))
                {
                    res = cmd.ExecuteReader();
                    if (res.Read())
                    {
                        bTableExists = true;
                    }
                    if (res != null)
                    {
                        res.Close();
                        res = null;
                    }
                }

                if (!bTableExists)
                {
                    //Create tables
                    using (SqliteCommand cmd = new SqliteCommand("" +
                     "CREATE TABLE 'dds_signatories'(" +
                     "    'dds_signatories_id' INTEGER," +
                     "    'dds_created_metadata_id' INTEGER," +
                     "    'signatoryemail' TEXT COLLATE NOCASE," +
                     "    'signatorydisplayname' TEXT COLLATE NOCASE," +
                     "    'signatoryorder' INTEGER," +
                     "    'hassigned' INTEGER," +
                     "    'hasdeclined' INTEGER," +
                     "    'declinedreason' TEXT COLLATE NOCASE," +
                     "    'signdatetime' DateTime," +
                     "    'notificationremindercount' INTEGER," +
                     "    'consentstatus' TEXT COLLATE NOCASE," +
                     "    'signused' TEXT COLLATE NOCASE," +
                     "    'stampused' TEXT COLLATE NOCASE," +
                     "    PRIMARY KEY('dds_signatories_id' AUTOINCREMENT)," +
                     "    FOREIGN KEY('dds_created_metadata_id') REFERENCES dds_created_metadata (dds_created_metadata_id)" +
                     ");", dbConnection))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }

                //check the dds_custom_fields table
                using (SqliteCommand cmd = new SqliteCommand("SELECT name FROM Sqlite_master WHERE type='table' AND name='dds_custom_fields';", dbConnection))
                {
                    res = cmd.ExecuteReader();
                    if (res.Read())
                    {
                        bTableExists = true;
                    }
                    if (res != null)
                    {
                        res.Close();
                        res = null;
                    }
                }

                if (!bTableExists)
                {
                    //Create tables
                    using (SqliteCommand cmd = new SqliteCommand("" +
                     "CREATE TABLE 'dds_custom_fields'(" +
                     "    'dds_custom_fields_id' INTEGER," +
                     "    'dds_signatories_id' INTEGER," +
                     "    'field_label' TEXT COLLATE NOCASE," +
                     "    'type' INTEGER," +
                     "    'value' TEXT COLLATE NOCASE," +
                     "    'default_value' TEXT COLLATE NOCASE," +
                     "    PRIMARY KEY('dds_custom_fields_id' AUTOINCREMENT)," +
                     "    FOREIGN KEY('dds_signatories_id') REFERENCES dds_signatories (dds_signatories_id)" +
                     ");", dbConnection))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                if (res != null)
                {
                    res.Close();
                    res = null;
                }
            }
        }

        #endregion
    }

    [Serializable()]
    public class SignatoryInfo
    {
        public string SignatoryName { get; set; }
        public string SignatoryEmail { get; set; }
        public int SignatoryOrderforNotification { get; set; }
        public string SignStatus { get; set; }
        public bool HasDeclined { get; set; }
        public string DeclineReason { get; set; }
        public string SignDateTime { get; set; }
        public int NotificationReminderCount { get; set; }
        public bool QuatefenUser { get; set; }
        public string consentstatus { get; set; }
        public string signused { get; set; }
        public string stampused { get; set; }

        public Dictionary<string, string> customFields { get; set; }
    }
}
