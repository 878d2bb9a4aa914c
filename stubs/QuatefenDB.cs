// Stand-in for the maker's QuatefenDB library, which is not served: the two constants that
// DDSHandler.fnGetSqliteFilePath reads, with the values that its comments give.
namespace QuatefenDB
{
    public static class QuatefenDBConstants
    {
        public const string QUATEFEN_DDS_DB_FOLDER_NAME = "DDSDatabase";
        public const string QUATEFEN_DDS_DB_NAME = "quatefen_dds.sqlite";
    }
}
