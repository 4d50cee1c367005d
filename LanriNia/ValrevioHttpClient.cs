/*
 * Sends one error report: the PostAppErrorInfo is serialized to JSON, passed through
 * DESEncrypt.DesEncrypt and posted as raw bytes to error/saveErrorInfo under the server URL from
 * CommonFun, and then eventSendFinish notifies the caller.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using ValrevioWpfCommon;

namespace LanriNia
{
    class ValrevioHttpClient
    {
        public ValrevioHttpClient()
        {
            var url = CommonFun.GetAssistantServerUrl();
            // With a ten-second timeout, a slower server raises an exception that the catch block
            // turns into an eventSendFinish call.
            client = new HttpClient() { BaseAddress = new Uri(url), Timeout = new TimeSpan(0, 0, 10)};
        }

        ~ValrevioHttpClient()
        {
        }

        public void SetSendFinishHandler(SendErrorFinish Func)
        {
            eventSendFinish += Func;
        }

        public delegate void SendErrorFinish();
        public event SendErrorFinish eventSendFinish;

        public void ReportAppError(ErroInfo info)
        {
            // Returns before the request completes; the caller learns of completion only through
            // eventSendFinish.
            ReportAppErrorAsync(info);
        }

        HttpClient client;

        private async void ReportAppErrorAsync(ErroInfo info)
        {
            var postres = DESEncrypt.DesEncrypt(JsonConvert.SerializeObject(new PostAppErrorInfo(info)));
            var content = new ByteArrayContent(postres);
            try
            {
                string path = "error/saveErrorInfo";

                using (HttpResponseMessage response = await client.PostAsync(path, content))
                {
                     response.EnsureSuccessStatusCode();

                    var resStr = await response.Content.ReadAsStringAsync();
                    // A reply longer than one character is converted by StrToHexByte and decrypted
                    // for logging; shorter replies raise no event.
                    if (resStr.Length > 1)
                    {
                        var resread = DESEncrypt.DesDecrypt(DESEncrypt.StrToHexByte(resStr));
                        eventSendFinish();
                        Console.WriteLine("saveErrorInfo Res:" + resread);
                    }
                }
            }
            catch (Exception)
            {
                eventSendFinish();
            }
        }
    }
}
