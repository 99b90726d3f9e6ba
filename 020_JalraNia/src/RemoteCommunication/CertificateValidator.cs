/*
 * Certificate check with the signature of RemoteCertificateValidationCallback. Validate accepts a
 * connection with no SSL policy errors. If chain errors are flagged, it logs them and passes the
 * decision to ValidateChainStatuses. Any other error combination is rejected.
 * ValidateChainStatuses logs every chain status line first and then accepts only when no entry
 * reports an error.
 */
namespace JalraNia.RemoteCommunication
{
	using System.Security.Cryptography.X509Certificates;
	using System.Net.Security;
	using Utils;

	public static class CertificateValidator
	{
		public static bool Validate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			if (sslPolicyErrors == SslPolicyErrors.None)
			{
				return true;
			}

			// Tests the chain-error bit with a mask, so this branch also runs when other error
			// flags are set together with it.
			if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateChainErrors) != 0)
			{
				Logger.WriteText("Użytkownik zaakceptował certyfikat bezpieczeństwa z następującymi problemami: " + sslPolicyErrors);
				return ValidateChainStatuses(certificate, chain);
			}

			// Both outcomes of the conditional are false, so a name mismatch alone, for example,
			// rejects the certificate.
			return sslPolicyErrors == SslPolicyErrors.RemoteCertificateNameMismatch ? false : false;
		}

		private static bool ValidateChainStatuses(X509Certificate cert, X509Chain chain)
		{
			// With no chain or no status array to inspect, the certificate is accepted.
			if (chain == null || chain.ChainStatus == null)
			{
				return true;
			}

			// Every status is logged before the checks below run, because the check loop returns
			// at the first failing entry.
			foreach (var chainStatus in chain.ChainStatus)
			{
				Logger.WriteText("- " + chainStatus.StatusInformation);
			}

			// Example: a status list of [UntrustedRoot] returns false at the first entry. An empty
			// list never enters the loop and returns true.
			foreach (var chainStatus in chain.ChainStatus)
			{
				if (cert.Subject == cert.Issuer && chainStatus.Status == X509ChainStatusFlags.UntrustedRoot)
				{
					return false;
				}

				if (chainStatus.Status == X509ChainStatusFlags.NotTimeValid)
				{
					return false;
				}

				if (chainStatus.Status != X509ChainStatusFlags.NoError)
				{
					return false;
				}
			}

			return true;
		}
	}
}
