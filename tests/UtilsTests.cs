/*
 * Tests the Utils helpers. Messages reach the host output with their colour, and timestamps fall
 * between two clock readings. Private members are read and called by name. Base64 round-trips text
 * and bytes, and MD5 matches the standard digest even while another reader holds the file open.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace Common.Tests
{
    public class UtilsTests
    {
        private class Target
        {
            private int secret = 7;
            private string Greet(string name) { return "hi " + name + secret; }
        }

        [Fact]
        public void MessagesReachTheHostWithTheirColour()
        {
            var output = new StringWriter();
            var original = Console.Out;
            // Output is redirected so the printed lines can be inspected. It is restored in
            // finally, so a failing call cannot leave later tests writing into this buffer.
            Console.SetOut(output);
            try
            {
                Utils.DisplayMessage("plain");
                Utils.DisplayMessage("warning", ModuleColors.red);
            }
            finally
            {
                Console.SetOut(original);
            }
            Assert.Contains("[#FFFFFF] plain", output.ToString());
            Assert.Contains("[#BF0000] warning", output.ToString());
        }

        [Fact]
        public void TimeStampIsMillisecondsSinceEpoch()
        {
            var before = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var stamp = Utils.GetTimeStamp();
            var after = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

            // The stamp is Unix milliseconds, so it must lie between the UTC readings taken just
            // before and after the call.
            Assert.InRange(stamp, before, after);
        }

        [Fact]
        public void PrivateMembersAreReachedByName()
        {
            var target = new Target();

            Assert.Equal(7, Utils.InvokeField<int>(target, "secret"));
            Assert.Equal("hi you7", Utils.InvokeMethod<string>(target, "Greet", new object[] { "you" }));
        }

        [Fact]
        public void Base64RoundTripsTextAndFiles()
        {
            Assert.Equal("w6k=", Utils.StringToBase64("é"));
            Assert.Equal("héllo 世界", Utils.Base64ToString(Utils.StringToBase64("héllo 世界")));

            var path = Path.GetTempFileName();
            // Bytes 254 and 255 are not valid UTF-8 on their own, so the round trip passes only if
            // the file is read as raw bytes and not as text.
            var bytes = new byte[] { 0, 1, 254, 255 };
            File.WriteAllBytes(path, bytes);
            Assert.Equal(bytes, Utils.Base64ToBytes(Utils.FileToBase64(path)));
            File.Delete(path);
        }

        [Fact]
        public void Md5OfStringAndOfFileHeldOpenByAnotherReader()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Utils.StringToMD5("abc"));

            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, Encoding.UTF8.GetBytes("abc"));
            // This handle lets others only read, so FileToMD5 passes only if it opens the file
            // read-only and shares reading.
            using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Utils.FileToMD5(path));
            }
            File.Delete(path);
        }
    }
}
