/*
 * Holds one message, with every string defaulting to "". SetDataFrom copies the server item's
 * fields and turns nulls into "". It does not touch bRead, so a refreshed message keeps its read
 * state.
 */
using MelbeTro.Pages;

namespace MelbeTro.CoreFiles
{
    /// <summary>
    /// A server message as the message page keeps it in ItemListData.dat.
    /// </summary>
    public class ValrevioMsgDetail
    {
        public string MessageID = "";
        public bool bRead;
        public string Language = "";
        public string Title = "";
        public string Descs = "";
        public string MsgTime = "";
        public string Sorts = "";

        public void SetDataFrom(MsgItemDetail item)
        {
            MessageID = item.messageid ?? "";
            Language = item.language ?? "";
            // A null title falls back to messagename, then to "".
            Title = item.title ?? item.messagename ?? "";
            Descs = item.descs ?? "";
            MsgTime = item.messagestar ?? "";
            Sorts = item.sorts ?? "";
        }
    }
}
