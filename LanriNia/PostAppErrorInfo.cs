/*
 * Renames ErroInfo fields for the upload: the client serializes this object with Json.NET, so
 * these public field names become the JSON keys.
 */
namespace LanriNia
{
    class PostAppErrorInfo
    {
        public string macip;
        public string errorcode;
        public string system;
        public string descript;
        public string errordetail;

        public PostAppErrorInfo(ErroInfo info)
        {
            macip = info.MacAddr;
            errorcode = info.ErroID;
            system = info.StrSystemInfo;
            descript = info.UserSendContent;
            errordetail = info.ErroDetails;
        }
    }
}
