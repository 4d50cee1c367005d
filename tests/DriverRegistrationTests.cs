/*
 * Checks against the vrpathreg JSON file that installing either driver replaces the other while an
 * unrelated entry stays first, and that removal leaves only that entry.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using ValrevioWpfCommon;
using Xunit;

namespace Valrevio.Tests
{
    public class DriverRegistrationTests
    {
        const string OtherDriver = "D:\\Drivers\\other";

        static string[] Drivers()
        {
            // Reads the file fresh on each call and returns external_drivers in stored order, so
            // the assertions also check ordering.
            JObject vrPath = JObject.Parse(File.ReadAllText(OpenVRPath.GetVRPathFile()));
            Assert.Equal("vrpathreg", (string)vrPath["jsonid"]);
            return vrPath["external_drivers"].Select(item => (string)item).ToArray();
        }

        [Fact]
        public void ExactlyOneOfTheTwoDriversStaysRegistered()
        {
            using (new TempDataFolder())
            {
                Directory.CreateDirectory(Path.GetDirectoryName(OpenVRPath.GetVRPathFile()));
                // Seeds the file with one foreign driver before any install, while TempDataFolder
                // has the local data folder redirected.
                File.WriteAllText(OpenVRPath.GetVRPathFile(),
                    new JObject { ["jsonid"] = "vrpathreg", ["external_drivers"] = new JArray(OtherDriver) }.ToString());

                CommonFun.InstallValrevioOnly();
                Assert.Equal(new[] { OtherDriver, CommonFun.GetDriverPath() }, Drivers());

                CommonFun.InstallHuaWeiOnly();
                Assert.Equal(new[] { OtherDriver, CommonFun.GetHuaWeiDriverPath() }, Drivers());

                CommonFun.InstallValrevioOnly();
                Assert.Equal(new[] { OtherDriver, CommonFun.GetDriverPath() }, Drivers());

                OpenVRPath.RemoveSomePath();
                Assert.Equal(new[] { OtherDriver }, Drivers());
            }
        }
    }
}
