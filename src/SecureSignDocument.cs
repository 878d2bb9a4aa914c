/*
 * Holds one signing document from a mailbox's metadata, with its signatories and its custom
 * fields. The class is marked Serializable.
 */
using System;
using System.Collections.Generic;

namespace DDSMetadataMigration
{
    /// <summary>
    /// One document of a mailbox's metadata.xml, as DDSHandler parses and migrates it.
    /// </summary>
    [Serializable()]
    public class SecureSignDocument
    {
        public string document_message { get; set; }
        public string document_file_extension { get; set; }
        public string document_Reference { get; set; }
        public string document_file_name { get; set; }
        public string document_subject { get; set; }
        public string document_path { get; set; }
        public string sign_method { get; set; }
        public string document_status { get; set; }
        public string document_owner { get; set; }
        /// <summary>
        /// DateTime is a value type, so an expiry that is never set reads as DateTime.MinValue and
        /// not as null.
        /// </summary>
        public DateTime expiry_date { get; set; }
        public DateTime from_expiry_date { get; set; }
        /// <summary>
        /// Kept as a string, not as a bool like the two flags below.
        /// </summary>
        public string allow_Expiry { get; set; }
        public DateTime CreationDate { get; set; }
        public bool showConsentForEveryDoc { get; set; }
        public bool continueSequenceOnReject { get; set; }
        public string consentText { get; set; }
        public string templateUsed { get; set; }
        public string ownermanagerurl { get; set; }

        /// <summary>
        /// Both collections stay null until something assigns them.
        /// </summary>
        public Dictionary<string, string> customfields { get; set; }
        public List<SignatoryInfo> lstSignatoryInfo { get; set; }
    }
}
