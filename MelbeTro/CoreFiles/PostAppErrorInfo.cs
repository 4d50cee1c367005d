/*
 * Copies the address, error ID, system info, user text and error details of an ErroInfo into five
 * public string fields, so one error report travels as a flat object.
 */
using MelbeTro.Dialogs;
using System.Net.Http;

namespace MelbeTro.CoreFiles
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
            this.macip = info.MacAddr;
            this.errorcode = info.ErroID;
            this.system = info.StrSystemInfo;
            this.descript = info.UserSendContent;
            this.errordetail = info.ErroDetails;
        }
    }
}
