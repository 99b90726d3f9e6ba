// Stand-in for the backup server (see BackupServer.csproj): its TLS certificate. The client checks the
// RSync server's certificate with 020's CertificateValidator, which accepts only a clean chain: so the
// stand-in makes, once per machine and user, a self-signed certificate for 127.0.0.1 (no CA: it can sign
// nothing else) and adds it to the current user's trusted roots (under Mono with cert-sync --user, which
// fills the store that Mono's TLS reads; on Windows through X509Store).
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using BcX509 = Org.BouncyCastle.X509;

namespace BackupServer
{
    internal static class Certificates
    {
        private const string Password = "backup-server-stand-in";

        public static X509Certificate2 ServerCertificate(ServerSettings settings)
        {
            string folder = string.IsNullOrEmpty(settings.CertificateFolder)
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BackupServerStandIn")
                : settings.Resolve(settings.CertificateFolder);
            Directory.CreateDirectory(folder);
            string pfx = Path.Combine(folder, "server.pfx");
            string crt = Path.Combine(folder, "server.crt");
            if (!File.Exists(pfx) || !File.Exists(crt))
                Create(pfx, crt);
            var certificate = new X509Certificate2(File.ReadAllBytes(pfx), Password, X509KeyStorageFlags.Exportable);
            Trust(certificate, crt);
            return certificate;
        }

        private static void Create(string pfx, string crt)
        {
            var random = new SecureRandom();
            var keys = new RsaKeyPairGenerator();
            keys.Init(new KeyGenerationParameters(random, 2048));
            AsymmetricCipherKeyPair pair = keys.GenerateKeyPair();

            var name = new X509Name("CN=127.0.0.1, O=Backup server stand-in");
            var generator = new BcX509.X509V3CertificateGenerator();
            generator.SetSerialNumber(BigInteger.ProbablePrime(120, random));
            generator.SetIssuerDN(name);
            generator.SetSubjectDN(name);
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(10));
            generator.SetPublicKey(pair.Public);
            generator.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(false));
            // No key usage extension: a self-signed trust anchor whose key usage lacks certificate signing
            // is not taken as the chain's root by Mono's TLS (BoringSSL).
            generator.AddExtension(X509Extensions.ExtendedKeyUsage, false, new ExtendedKeyUsage(KeyPurposeID.id_kp_serverAuth));
            generator.AddExtension(X509Extensions.SubjectAlternativeName, false, new GeneralNames(new[]
            {
                new GeneralName(GeneralName.DnsName, "127.0.0.1"),
                new GeneralName(GeneralName.IPAddress, "127.0.0.1"),
            }));
            BcX509.X509Certificate certificate = generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", pair.Private, random));

            // Triple DES for both bags: Mono reads it.
            Pkcs12Store store = new Pkcs12StoreBuilder()
                .SetKeyAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc)
                .SetCertAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc)
                .Build();
            var entry = new X509CertificateEntry(certificate);
            store.SetKeyEntry("server", new AsymmetricKeyEntry(pair.Private), new[] { entry });
            using (var stream = File.Create(pfx))
                store.Save(stream, Password.ToCharArray(), random);
            File.WriteAllText(crt, "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(certificate.GetEncoded(), Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n");
            Log.Write("Made the TLS certificate {0}", crt);
        }

        private static void Trust(X509Certificate2 certificate, string crt)
        {
            var root = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            root.Open(OpenFlags.ReadOnly);
            bool trusted = root.Certificates.Cast<X509Certificate2>().Any(c => c.Thumbprint == certificate.Thumbprint);
            root.Close();
            if (trusted)
                return;
            if (Type.GetType("Mono.Runtime") != null)
            {
                using (Process sync = Process.Start(new ProcessStartInfo("cert-sync", "--quiet --user \"" + crt + "\"") { UseShellExecute = false }))
                    sync.WaitForExit();
            }
            else
            {
                root.Open(OpenFlags.ReadWrite);
                root.Add(new X509Certificate2(certificate.RawData));
                root.Close();
            }
            Log.Write("Added the TLS certificate to the current user's trusted roots");
        }
    }
}
