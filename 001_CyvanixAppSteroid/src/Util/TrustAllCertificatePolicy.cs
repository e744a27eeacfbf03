/*
 * Accepts a server certificate only when the reported problem code is zero, and refuses any
 * certificate that has a problem.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Cyvanix.AppSteroid.Util
{
    public class TrustAllCertificatePolicy : ICertificatePolicy
    {
        public TrustAllCertificatePolicy(){}

        public bool CheckValidationResult(ServicePoint sp, X509Certificate cert, WebRequest req, int problem)
        {
            return problem == 0;
        }
    }
}
