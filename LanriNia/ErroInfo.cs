/*
 * Error report record, copied field by field into PostAppErrorInfo before sending.
 */
using System;

namespace LanriNia
{
    [Serializable]
    public class ErroInfo
    {
        public string MacAddr;
        public string ErroID;
        public string StrSystemInfo;
        public string UserSendContent;
        public string ErroDetails;
    }

}
