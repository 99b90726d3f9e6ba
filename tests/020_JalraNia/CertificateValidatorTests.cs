using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using JalraNia.RemoteCommunication;
using Xunit;

namespace Tests.CertificateValidation
{
    public class CertificateValidatorTests
    {
        private const string SelfSignedCertificate =
            "MIICEjCCAXugAwIBAgIUeh8Od3j3Hu/mkeqaC9CmFlT8wNQwDQYJKoZIhvcNAQELBQAwGjEYMBYGA1UEAwwPc2VsZnNpZ25lZC50ZXN0MCAXDTI2MTIxMzEyNDU1NloYDzIxMjYxMTE5MTI0NTU2WjAaMRgwFgYDVQQDDA9zZWxmc2lnbmVkLnRlc3QwgZ8wDQYJKoZIhvcNAQEBBQADgY0AMIGJAoGBANrnl3bTF5HImRToV7goUjmqCBpwY9Y3w+Yc+pMYIKR7qAyMuAWNCS5S0WggQp1wXGjIYF2ezmndh++brPCCht/+pYgxkCs/WFmSyieu418sqLgmM7cDA+tVLsZ6OQ3s2zTSHbo4i/aPF5p0SIxJuIn8+vCYTS7QiHAaQWQPttW7AgMBAAGjUzBRMB0GA1UdDgQWBBR6xNN8je+G6BvXnlcxrqKWtcqxKDAfBgNVHSMEGDAWgBR6xNN8je+G6BvXnlcxrqKWtcqxKDAPBgNVHRMBAf8EBTADAQH/MA0GCSqGSIb3DQEBCwUAA4GBAFXaNurXwJQ3XiIwdtUFE2tkxzrsFZU7lDITZrxZJskn0LjVgbTeqIfgdoZDB+bAhscTT+AG1hN81vJV1EuuQT5VVW+mZ2FlTyd4hbpNZzP1+C+ZoVEN8Jc5BWrLLGTeKWol1lrBc4Jm2vp5bilrjUAyfzE0kjcacWBXntcBWHf5";

        [Fact]
        public void AcceptsACleanHandshakeAndRefusesEveryErrorWithoutChainProblems()
        {
            Assert.True(CertificateValidator.Validate(null, null, null, SslPolicyErrors.None));
            Assert.False(CertificateValidator.Validate(null, null, null, SslPolicyErrors.RemoteCertificateNameMismatch));
            Assert.False(CertificateValidator.Validate(null, null, null, SslPolicyErrors.RemoteCertificateNotAvailable));
        }

        [Fact]
        public void ChainErrorsAreAcceptedOnlyWhenEveryChainStatusIsClean()
        {
            // No chain to inspect: the chain problems are only logged.
            Assert.True(CertificateValidator.Validate(null, null, null,
                SslPolicyErrors.RemoteCertificateChainErrors | SslPolicyErrors.RemoteCertificateNameMismatch));

            // A self-signed certificate (made once with openssl for this test, valid until 2125).
            var selfSigned = new X509Certificate2(Convert.FromBase64String(SelfSignedCertificate));
            using (var chain = new X509Chain())
            {
                chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                chain.Build(selfSigned);

                Assert.NotEmpty(chain.ChainStatus);
                Assert.False(CertificateValidator.Validate(null, selfSigned, chain, SslPolicyErrors.RemoteCertificateChainErrors));
            }
        }
    }
}
