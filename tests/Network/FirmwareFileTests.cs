/*
 * Exercises the firmware side of the wireless plugin without hardware: ECDSA checking of signed
 * images, DER signature parsing, service-pack zip import and the HTTP download helper. Tests that
 * need files build them in a unique folder from TempDir and delete it in a finally block, together
 * with any pack folder unpacked under the shared service-pack base path. Signatures are made with
 * BouncyCastle on the P-256 curve and checked against a key swapped into a static field only while
 * the test runs. The download tests serve a loopback HttpListener from LocalServer on a background
 * thread and call the downloader found by WebFileDownload through reflection.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.SignatureVerification;
using Xunit;

namespace Tests.Network
{
    /// <summary>
    /// Service packs, signatures and the web download of the firmware jobs (no adapter needed).
    /// </summary>
    public class FirmwareFileTests
    {
        private static string TempDir(string name)
        {
            // The "N" format gives 32 hex digits without hyphens, so parallel or repeated runs
            // never share a folder; the caller owns the folder and deletes it.
            string dir = Path.Combine(Path.GetTempPath(), "net-" + name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A web server on a free port of this machine.</summary>
        private static HttpListener LocalServer(out int port)
        {
            // Binding to port 0 lets the operating system pick an unused port, which is read back
            // and released so the HttpListener can take it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            HttpListener server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            return server;
        }

        private static MethodInfo WebFileDownload()
        {
            // The downloader type is looked up by full name in the assembly that holds
            // FirmwareFileHelper, and its public static Download is invoked by the tests with
            // (url, target folder, timeout) and returns a bool.
            return typeof(FirmwareFileHelper).Assembly
                .GetType("Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.WebFileDownloader")
                .GetMethod("Download", BindingFlags.Public | BindingFlags.Static);
        }

        private static byte[] Der(byte[] r, byte[] s)
        {
            // Builds a DER SEQUENCE of two INTEGERs (tag 0x02 each, tag 0x30 around them) with
            // one-byte lengths, so each part and the body must stay under 128 bytes. Example: R of
            // 33 and S of 31 bytes give a body of 2+33+2+31 = 68 bytes and 70 bytes in all.
            byte[] body = new byte[] { 0x02, (byte)r.Length }.Concat(r).Concat(new byte[] { 0x02, (byte)s.Length }).Concat(s).ToArray();
            return new byte[] { 0x30, (byte)body.Length }.Concat(body).ToArray();
        }

        private static byte[] Bytes(int count, byte first, byte rest)
        {
            // count must be at least 1, since the first byte is overwritten; the differing first
            // byte sets the integer's sign bit and leading value.
            byte[] b = Enumerable.Repeat(rest, count).ToArray();
            b[0] = first;
            return b;
        }

        /// <summary>
        /// An image signed with the tool's key verifies in both signature forms, raw (R and S,
        /// each stored least significant byte first) and DER, and fails once the image changes; a DER
        /// signature whose R is negative, and a missing image, are read errors. (A key made here
        /// stands in for the tool's public key, which no key here signs for.)
        /// </summary>
        [Fact]
        public void VerifySignature_RawAndDerFormsVerify_ChangedImageFails_BadFormsAreReadErrors()
        {
            string dir = TempDir("sig");
            string bin = Path.Combine(dir, "image.bin");
            // 300 bytes cycling 0..255 then 0..43, long enough to cover more than one byte value
            // range.
            byte[] image = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(bin, image);
            Org.BouncyCastle.Crypto.IAsymmetricCipherKeyPairGenerator generator = Org.BouncyCastle.Security.GeneratorUtilities.GetKeyPairGenerator("ECDSA");
            generator.Init(new Org.BouncyCastle.Crypto.Parameters.ECKeyGenerationParameters(Org.BouncyCastle.Asn1.Sec.SecObjectIdentifiers.SecP256r1, new Org.BouncyCastle.Security.SecureRandom()));
            Org.BouncyCastle.Crypto.AsymmetricCipherKeyPair key = generator.GenerateKeyPair();
            Func<string, byte[]> sign = algorithm =>
            {
                Org.BouncyCastle.Crypto.ISigner signer = Org.BouncyCastle.Security.SignerUtilities.GetSigner(algorithm);
                signer.Init(true, key.Private);
                signer.BlockUpdate(image, 0, image.Length);
                return signer.GenerateSignature();
            };
            // The plain form yields R then S, each 32 big-endian bytes, 64 bytes in all; Take and
            // Skip split it before each half is reversed.
            byte[] plain = sign("SHA-256withPLAIN-ECDSA");
            string raw = Path.Combine(dir, "raw.sig");
            File.WriteAllBytes(raw, plain.Take(32).Reverse().Concat(plain.Skip(32).Reverse()).ToArray());
            string der = Path.Combine(dir, "der.sig");
            File.WriteAllBytes(der, sign("SHA-256withECDSA"));
            string negative = Path.Combine(dir, "negative.sig");
            // R begins with 0x90, whose high bit makes the DER integer negative, so the verifier
            // must reject it as unreadable.
            File.WriteAllBytes(negative, Der(Bytes(32, 0x90, 0x33), Bytes(32, 0x44, 0x55)));
            // The verifier reads its key from this static field, so it is replaced with the
            // SubjectPublicKeyInfo encoding of the generated key and restored in finally so later
            // tests see the original value.
            FieldInfo toolKeyField = typeof(VerifySignature).Assembly.GetType("Honeywell.WirelessTool.WirelessPlugin.ToolGlobals").GetField("publicKeyForSignedFirmwareSignatureVerification");
            object toolKey = toolKeyField.GetValue(null);
            toolKeyField.SetValue(null, Org.BouncyCastle.X509.SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(key.Public).GetDerEncoded());
            try
            {
                Assert.Equal(ExitCode.VerificationSuccess, new VerifySignature(bin, raw).Verify());
                Assert.Equal(ExitCode.VerificationSuccess, new VerifySignature(bin, der).Verify());
                // Flipping the lowest bit of the first byte changes the hash, so the same raw
                // signature must now fail rather than error.
                image[0] ^= 1;
                File.WriteAllBytes(bin, image);
                Assert.Equal(ExitCode.VerificationFailed, new VerifySignature(bin, raw).Verify());
                Assert.Equal(ExitCode.FailedToOpenOrReadFile, new VerifySignature(bin, negative).Verify());
                Assert.Equal(ExitCode.FailedToOpenOrReadFile, new VerifySignature(Path.Combine(dir, "none.bin"), raw).Verify());
            }
            finally
            {
                toolKeyField.SetValue(null, toolKey);
                Directory.Delete(dir, true);
            }
        }

        /// <summary>A DER R of 33 bytes loses its leading zero; an S of 31 bytes gains one.</summary>
        [Fact]
        public void Asn1DerSignature_AlignsRAndSTo32Bytes()
        {
            // A leading zero before 0x90 is how DER keeps a positive integer whose high bit is
            // set, giving 33 bytes that parse must trim to 32.
            byte[] r = new byte[] { 0 }.Concat(Bytes(32, 0x90, 0x33)).ToArray();
            byte[] s = Bytes(31, 0x44, 0x55);
            ASN1DerSignature signature = new ASN1DerSignature(Der(r, s));

            Assert.True(signature.parse());
            Assert.Equal(r.Skip(1).ToArray(), signature.R);
            // The 31-byte S is left-padded with one zero so both halves are exactly 32 bytes.
            Assert.Equal(new byte[] { 0 }.Concat(s).ToArray(), signature.S);
        }

        /// <summary>
        /// A service-pack zip unpacked into the packs' folder is offered with its
        /// version and images (the pack named by its folder, as the update control joins the file
        /// names to it); without a signature that verifies, the signature check drops it.
        /// </summary>
        [Fact]
        public void ServicePack_ImportedZipIsRead_AndUnsignedPackIsDropped()
        {
            string dir = TempDir("sp");
            // The zip's name without extension becomes the pack folder name, and
            // GetAvailableServicePacks reports that folder as Name, which the Single lookup below
            // matches.
            string zip = Path.Combine(dir, "SPTest" + Guid.NewGuid().ToString("N") + ".zip");
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                using (StreamWriter w = new StreamWriter(archive.CreateEntry("servicepack.config").Open()))
                {
                    w.Write("<ServicePack><Version>3.1.5</Version><FirmwareDetails>" +
                            "<Firmware><DeviceType>Device</DeviceType><FileName>dev.bin</FileName><Type>DeviceSP3T</Type><Version>3.1</Version></Firmware>" +
                            "<Firmware><DeviceType>Gateway</DeviceType><FileName>gwboot.bin</FileName><Type>GatewayRF</Type><Version>4.0</Version><IsBootloader>true</IsBootloader></Firmware>" +
                            "</FirmwareDetails></ServicePack>");
                }
                // The images are empty entries; only their presence and the config's listing are
                // checked.
                archive.CreateEntry("dev.bin").Open().Dispose();
                archive.CreateEntry("gwboot.bin").Open().Dispose();
            }
            string packFolder = Path.Combine(FirmwareFileHelper.GetServicePackBasePath(), Path.GetFileNameWithoutExtension(zip));
            try
            {
                FirmwareFileHelper.UnZip(zip, packFolder);
                System.Collections.Generic.IList<ServicePack> packs = FirmwareFileHelper.GetAvailableServicePacks();

                ServicePack pack = packs.Single(p => p.Name == packFolder);
                Assert.Equal("3.1.5", pack.Version);
                Assert.Equal(2, pack.FirmwareFiles.Count);
                Assert.Equal(FirmwareBinType.DeviceSP3T, pack.FirmwareFiles[0].Type);
                Assert.True(pack.FirmwareFiles[1].IsBootloader);
                // Accepts the image under either join, the backslash one the update control builds
                // or the platform's Path.Combine.
                Assert.True(File.Exists(pack.Name + @"\" + pack.FirmwareFiles[0].FileName) || File.Exists(Path.Combine(pack.Name, pack.FirmwareFiles[0].FileName)));

                // The zip holds no signature, so the filtered list returned through ref must no
                // longer contain this pack.
                Assert.DoesNotContain(FirmwareFileHelper.VerifySignature(ref packs), p => p.Name == packFolder);
            }
            finally
            {
                // The pack was unpacked under the shared service-pack base path, outside the temp
                // folder, so it needs its own delete.
                Directory.Delete(packFolder, true);
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// A service pack fetched from a web server on this machine lands as
        /// tempSP.zip in the target folder; an address the server does not have is a failed download.
        /// </summary>
        [Fact]
        public void WebFileDownloader_FetchesFromALocalServer_AndFailsOnAMissingFile()
        {
            int port;
            HttpListener server = LocalServer(out port);
            byte[] content = Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray();
            Thread serving = new Thread(() =>
            {
                try
                {
                    // Serves until closed; GetContext then throws, and the empty catch lets the
                    // background thread end quietly.
                    while (server.IsListening)
                    {
                        HttpListenerContext context = server.GetContext();
                        if (context.Request.Url.AbsolutePath == "/sp.zip")
                        {
                            context.Response.ContentLength64 = content.Length;
                            context.Response.OutputStream.Write(content, 0, content.Length);
                        }
                        else
                        {
                            // Any path other than /sp.zip answers 404, which the downloader must
                            // report as false.
                            context.Response.StatusCode = 404;
                        }
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true };
            serving.Start();
            MethodInfo download = WebFileDownload();
            string dir = TempDir("web");
            try
            {
                string target = Path.Combine(dir, "ok");
                Assert.True((bool)download.Invoke(null, new object[] { "http://127.0.0.1:" + port + "/sp.zip", target, 10000 }));
                // The downloader stores the file as tempSP.zip inside the target, joined with a
                // backslash as built here.
                Assert.Equal(content, File.ReadAllBytes(target + "\\tempSP.zip"));

                Assert.False((bool)download.Invoke(null, new object[] { "http://127.0.0.1:" + port + "/none.zip", Path.Combine(dir, "missing"), 10000 }));
            }
            finally
            {
                server.Close();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// A service pack that takes longer than the timeout is a failed download, and its
        /// completion, arriving afterwards, is handled without an exception.
        /// </summary>
        [Fact]
        public void WebFileDownloader_ADownloadLongerThanItsTimeout_FailsAndItsLateCompletionPasses()
        {
            int port;
            HttpListener server = LocalServer(out port);
            byte[] content = Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray();
            Thread serving = new Thread(() =>
            {
                try
                {
                    HttpListenerContext context = server.GetContext();
                    // The 1500 ms delay is well beyond the 300 ms timeout passed below, so the
                    // call returns false before the response arrives.
                    Thread.Sleep(1500);
                    context.Response.ContentLength64 = content.Length;
                    context.Response.OutputStream.Write(content, 0, content.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true };
            serving.Start();
            MethodInfo download = WebFileDownload();
            string dir = TempDir("web-slow");
            // The download's events are posted to the context current when it starts; this one
            // runs them and keeps what they throw.
            CompletionContext events = new CompletionContext();
            // The previous context is kept so finally can put it back for the rest of the test
            // thread.
            SynchronizationContext previous = SynchronizationContext.Current;
            try
            {
                SynchronizationContext.SetSynchronizationContext(events);
                Assert.False((bool)download.Invoke(null, new object[] { "http://127.0.0.1:" + port + "/sp.zip", Path.Combine(dir, "slow"), 300 }));

                // Waits up to 15 seconds for the late completion to run through CompletionContext,
                // then requires that its handler threw nothing.
                Assert.True(events.Completed.Wait(15000));
                Assert.Null(events.Error);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
                server.Close();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Runs each posted callback on the thread pool, keeps the first exception one throws and
        /// signals once the completion of an asynchronous operation has run.
        /// </summary>
        private class CompletionContext : SynchronizationContext
        {
            /// <summary>
            /// Set once a callback whose state is AsyncCompletedEventArgs has run, whether or not
            /// it threw.
            /// </summary>
            public readonly ManualResetEventSlim Completed = new ManualResetEventSlim();
            /// <summary>
            /// Holds only the first exception; later ones are dropped by the CompareExchange
            /// against null.
            /// </summary>
            public Exception Error;

            public override void Post(SendOrPostCallback d, object state)
            {
                // Callbacks run on the thread pool, not inline, so the test thread can block on
                // Completed without deadlocking the callback.
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    try
                    {
                        d(state);
                    }
                    catch (Exception e)
                    {
                        Interlocked.CompareExchange(ref Error, e, null);
                    }
                    finally
                    {
                        // Only completion arguments signal; progress or other posted callbacks run
                        // without setting the event.
                        if (state is System.ComponentModel.AsyncCompletedEventArgs)
                        {
                            Completed.Set();
                        }
                    }
                });
            }
        }
    }
}
