/*
 * Talks to the assistant server over HTTP. Each request object is serialized to JSON,
 * DES-encrypted through DESEncrypt and posted as raw bytes; replies longer than one character are
 * hex-decoded and decrypted. The public methods start the async work and return without waiting
 * for it, and failures are caught and either printed or dropped, so callers never see an error.
 * Results reach the UI only through TheApp pages: the version reply goes to the settings page and
 * the message list to the message page.
 */
using Newtonsoft.Json;
using ValrevioWpfCommon;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelbeTro.CoreFiles
{
    //用于检车更新
    class QerryNewVersion
    {
        /// <summary>
        /// Json.NET writes these public field names as the JSON keys, so renaming a field changes
        /// what the server receives.
        /// </summary>
        public string macip;
        public string language;
        public string versioncode;
        public string versionname;
        public string versionchannel;
    }
    //用于登陆注册
    class QerryMsgLisg
    {
        public string macip = "";
        public string language = "";
    }
    //获取课程地址
    class QerryCourseUrl
    {
        public string courseCode = "";
        public string macip = "";
        public string language = "";
    }
    //记录mac地址用的
    class MacAddressParam
    {
        public string macip;
    }

    [Serializable]
    class PostRecordKeys
    {
        /// <summary>
        /// PostKeyPress posts this object as JSON exactly as the caller filled it; the initializers
        /// only cover fields left unset.
        /// </summary>
        public string macip = "";
        public int ReTriggerBtn;
        public int ReMenuBtn;
        public int ReSystemBtn;
        public int ReGripBtn;
        public int RePadTouch;
        public int RePadBtn;
        public int LePadBtn;
        public int LeTriggerBtn;
        public int LeMenuBtn;
        public int LeSystemBtn;
        public int LeGripBtn;
        public int LePadTouch;
    }

    class ValrevioHttpClient
    {
        HttpClient client;
        /// <summary>
        /// Read once when the client is built; each request's relative path, such as
        /// version/queryNewVersion, is resolved against it by the usual Uri rules.
        /// </summary>
        string hostUrl = CommonFun.GetAssistantServerUrl();
        public ValrevioHttpClient()
        {
            client = new HttpClient();
            client.BaseAddress = new Uri(hostUrl);
            // Five seconds per request; a timeout surfaces as an exception that each request's
            // catch absorbs.
            client.Timeout = new TimeSpan(0, 0, 5);
        }
        ~ValrevioHttpClient()
        {
        }

        //获取最新版本
        public void QuerryAppVersion()
        {
            // The continuation is not marshalled to the UI thread. A failed request yields an
            // empty string rather than a faulted task, so the checks below end the work quietly.
            QuerryAppVersionAsync().ContinueWith(t =>
            {
                if(t.Result==null)
                {
                    return;
                }
                string str = t.Result;
                if (str == "")
                {
                    return;
                }

                // Without a settings page the reply is dropped; a decrypt error is swallowed and
                // the page is left unchanged.
                if (TheApp.TheSettingPage!=null)
                {
                    try
                    {
                        string strLe = DESEncrypt.DesDecrypt(DESEncrypt.StrToHexByte(str));
                        TheApp.TheSettingPage.SetNewVersionDelegate(strLe);
                    }
                    catch (Exception e)
                    {

                    }
                }
            });
        }
        private async Task<string> QuerryAppVersionAsync()
        {
            QerryNewVersion request = new QerryNewVersion()
            {
                macip = CommonFun.GetMacAddr(),
                language = TheApp.TheConfig.g_StartUpLanguage.ToString(),
                versioncode = TheApp.TheConfig.AppVersionCode().ToString(),
                versionname = TheApp.TheConfig.AppVersion(),
                versionchannel = TheApp.TheConfig.AppVersionChanel(),
            };
            // Building and encrypting the body happen outside the try, so the catch covers only
            // the network call and the reading of the reply.
            var content = DESEncrypt.DesEncrypt(JsonConvert.SerializeObject(request));
            var bytes = new ByteArrayContent(content);
            try
            {
                string url = "version/queryNewVersion";
                using (HttpResponseMessage response = await client.PostAsync(url, bytes))
                {
                    // A non-success status throws here and is caught below, so the method returns
                    // the empty string rather than the error body.
                    response.EnsureSuccessStatusCode();
                    string strContent = await response.Content.ReadAsStringAsync();
                    return strContent;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return "";
        }

        //获取消息列表，交给消息页面合并
        public void QuerryNewMsgList()
        {
            // Fire-and-forget: the async void method returns to the caller at its first await and
            // handles the reply itself.
            QuerryNewMsgListAsync();
        }
        private async void QuerryNewMsgListAsync()
        {
            QerryMsgLisg request = new QerryMsgLisg()
            {
                macip = CommonFun.GetMacAddr(),
                language = TheApp.TheConfig.g_StartUpLanguage.ToString(),
            };
            var bytes = new ByteArrayContent(DESEncrypt.DesEncrypt(JsonConvert.SerializeObject(request)));
            try
            {
                string url = "message/queryMessageList";
                using (HttpResponseMessage response = await client.PostAsync(url, bytes))
                {
                    response.EnsureSuccessStatusCode();
                    string strContent = await response.Content.ReadAsStringAsync();
                    // Replies of zero or one character are treated as empty and skipped.
                    if (strContent.Length > 1)
                    {
                        string strMsgList = DESEncrypt.DesDecrypt(DESEncrypt.StrToHexByte(strContent));
                        // The list is read and changed on the UI thread, so the merge runs there too.
                        TheApp.TheMsgPage.Dispatcher.Invoke(() => TheApp.TheMsgPage.MergeHttpMsglist(strMsgList));
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        public void LoginOffUser()
        {
            // The reply is only decrypted and printed; nothing comes back to the caller.
            LogoffUserAsync();
        }
        
        private async void LogoffUserAsync()
        {
            MacAddressParam info = new MacAddressParam()
            {
                macip = CommonFun.GetMacAddr(),
            };
            var bytes = new ByteArrayContent(DESEncrypt.DesEncrypt(JsonConvert.SerializeObject(info)));
            try
            {
                string url = "login/loginOff";
                using (HttpResponseMessage response = await client.PostAsync(url, bytes))    
                {
                    response.EnsureSuccessStatusCode();
                    string strContent = await response.Content.ReadAsStringAsync();
                    if (strContent.Length > 1)
                    {
                        string ret = DESEncrypt.DesDecrypt(DESEncrypt.StrToHexByte(strContent));
                        Console.WriteLine("Rigister Logoff Res:" + ret);
                    }
                }
            }
            catch (Exception e)
            {
            }
        }
        public void PostKeyPress(PostRecordKeys info)
        {
            // The key record goes out as is, and a reply is only printed.
            PostKeyPressAsync(info);
        }
        private async void PostKeyPressAsync(PostRecordKeys info)
        {
            var bytes = new ByteArrayContent(DESEncrypt.DesEncrypt(JsonConvert.SerializeObject(info)));
            try
            {
                string url = "button/saveClickInfo";
                using (HttpResponseMessage response = await client.PostAsync(url, bytes))
                {
                    response.EnsureSuccessStatusCode();
                    string strContent = await response.Content.ReadAsStringAsync();
                    if (strContent.Length > 1)
                    {
                        string ret = DESEncrypt.DesDecrypt(DESEncrypt.StrToHexByte(strContent));
                        Console.WriteLine("saveErrorInfo Res:" + ret);
                    }
                }
            }
            catch (Exception e)
            {
                
            }

        }
        public void RegistorMacUser()
        {
            // Called by TheApp.InitTheApp when the stored version code differs from the current
            // one.
            RegistorMacUserAsync();
        }
        private async void RegistorMacUserAsync()
        {
            MacAddressParam info = new MacAddressParam()
            {
                macip = CommonFun.GetMacAddr(),
            };
            var bytes = new ByteArrayContent(DESEncrypt.DesEncrypt(JsonConvert.SerializeObject(info)));
            try
            {
                string url = "user/insertPCuser";
                using (HttpResponseMessage response = await client.PostAsync(url, bytes))
                {
                    response.EnsureSuccessStatusCode();
                    string strContent = await response.Content.ReadAsStringAsync();
                    if (strContent.Length > 1)
                    {
                        string ret = DESEncrypt.DesDecrypt(DESEncrypt.StrToHexByte(strContent));
                        Console.WriteLine("Rigister Res:" + ret);
                    }
                }
            }
            catch (Exception e)
            {
            }
        }
    }
}
