/*
 * Checks that the PingAn signature check accepts a query string signed with a partner's key and
 * rejects it once the signed data changes. The key and certificate come from the openssl command
 * line, made fresh for each run in a temporary folder. The signature is SHA-1 RSA, written as hex
 * and appended as paSignature. The test also checks that byte2hex and Hex2byte round-trip and that
 * odd-length hex throws.
 */
using System;
using System.Diagnostics;
using System.IO;
using Selnotec.www.Rules.Cooperate.PingAn;
using Xunit;

namespace Selnotec.www.Rules.Tests
{
    public class PingAnVerifyTests
    {
        /// <summary>Runs openssl in dir; the partner's key pair and certificate are made for the test this way.</summary>
        private static byte[] OpenSsl(string dir, string arguments, string input = null)
        {
            // Input and output are redirected so the data to sign can be piped in and the raw
            // signature bytes read back. Redirection requires UseShellExecute to be false.
            var info = new ProcessStartInfo("openssl", arguments) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            using (Process process = Process.Start(info))
            {
                process.StandardInput.Write(input ?? "");
                // Closing input sends end-of-file, which tells openssl dgst the data is complete.
                process.StandardInput.Close();
                var output = new MemoryStream();
                // Reading all output before WaitForExit keeps a full output pipe from blocking the
                // child.
                process.StandardOutput.BaseStream.CopyTo(output);
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                return output.ToArray();
            }
        }

        [Fact]
        public void SignatureFromThePartnersKeyIsAcceptedAndATamperedOneIsNot()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pingan-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            try
            {
                // With -nodes the key has no passphrase, so the later dgst call can read it
                // unprompted.
                OpenSsl(dir, "req -x509 -newkey rsa:1024 -nodes -keyout key.pem -outform DER -out partner.cer -subj /CN=partner-test -days 1");
                string path = Path.Combine(dir, "partner.cer");
                string data = "userId=1001&name=测试&time=20261213";
                byte[] signature = OpenSsl(dir, "dgst -sha1 -sign key.pem", data);
                string hex = Verify.byte2hex(signature);
                Assert.Equal(signature, Verify.Hex2byte(hex));

                Assert.True(Verify.ValidationLogin(data + "&paSignature=" + hex, path));
                // The same signature over data where 1001 became 1002 must fail.
                Assert.False(Verify.ValidationLogin(data.Replace("1001", "1002") + "&paSignature=" + hex, path));
                // Three hex digits cannot make whole bytes. Assert.Throws requires exactly
                // System.Exception, not a subclass.
                Assert.Throws<Exception>(() => Verify.Hex2byte("ABC"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
