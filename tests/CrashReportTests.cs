/*
 * Sends a crash report through ValrevioHttpClient to a loopback HTTP server, decrypts the captured
 * request body and checks the JSON it carries, and also checks that DES encryption round-trips
 * text. SendReport drives both report tests: it queues one answer, sends the report, waits for the
 * server exchange and for the client's finish callback, then returns the decrypted body.
 */
using System;
using System.Text;
using System.Threading;
using LanriNia;
using Newtonsoft.Json.Linq;
using ValrevioWpfCommon;
using Xunit;

namespace Valrevio.Tests
{
    public class CrashReportTests
    {
        static JObject SendReport(int status, out bool bFinished)
        {
            using (var server = new LoopbackHttpServer())
            {
                Environment.SetEnvironmentVariable("VALREVIO_SERVER_URL", server.BaseUrl);
                try
                {
                    var finished = new ManualResetEventSlim();
                    var client = new ValrevioHttpClient();
                    client.SetSendFinishHandler(finished.Set);
                    // The answer task starts before the report goes out, so the listener is
                    // already waiting; the reply body is an encrypted success code turned into
                    // text with Encoding.Default, the same way the last test reads encrypted
                    // output.
                    var answer = server.AnswerOne(status, Encoding.Default.GetString(DESEncrypt.DesEncrypt("{\"responseCode\":\"0000\"}")));
                    client.ReportAppError(new ErroInfo
                    {
                        MacAddr = "00:11:22:33:44:55",
                        ErroID = "00:11:22:33:44:55#20261214#101010",
                        StrSystemInfo = "Win10",
                        UserSendContent = "it crashed",
                        ErroDetails = "System.Exception: boom",
                    });
                    Assert.True(answer.Wait(10000));
                    // The finish result goes back through bFinished rather than being asserted
                    // here, so each test decides whether finishing matters.
                    bFinished = finished.Wait(10000);
                    Assert.Equal("/PChelper/error/saveErrorInfo", answer.Result.Item1);
                    return JObject.Parse(DESEncrypt.DesDecrypt(DESEncrypt.StrToHexByte(answer.Result.Item2)));
                }
                finally
                {
                    // Cleared in finally so the loopback URL does not reach later tests, even when
                    // an assertion throws.
                    Environment.SetEnvironmentVariable("VALREVIO_SERVER_URL", null);
                }
            }
        }

        [Fact]
        public void ReportReachesServerDecryptedAndFinishes()
        {
            JObject report = SendReport(200, out bool bFinished);
            Assert.True(bFinished);
            Assert.Equal("00:11:22:33:44:55", (string)report["macip"]);
            Assert.Equal("00:11:22:33:44:55#20261214#101010", (string)report["errorcode"]);
            Assert.Equal("Win10", (string)report["system"]);
            Assert.Equal("it crashed", (string)report["descript"]);
            Assert.Equal("System.Exception: boom", (string)report["errordetail"]);
        }

        [Fact]
        public void ServerErrorStillFinishes()
        {
            SendReport(500, out bool bFinished);
            Assert.True(bFinished);
        }

        [Fact]
        public void DesEncryptTurnsBackIntoTheText()
        {
            string text = "{\"macip\":\"F0F0F0F0\",\"language\":\"zh_CN 中文\"}";
            byte[] hex = DESEncrypt.DesEncrypt(text);
            Assert.Matches("^[0-9A-F]+$", Encoding.Default.GetString(hex));
            Assert.Equal(text, DESEncrypt.DesDecrypt(DESEncrypt.StrToHexByte(Encoding.Default.GetString(hex))));
        }
    }
}
