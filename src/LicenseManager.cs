using System;
using System.Net.NetworkInformation;
using SCExplode.Eval;
using SCExplode.Properties;

namespace SCExplode
{
    /// <summary>
    /// Asks the evaluation service whether this machine's registration is accepted.
    /// </summary>
    static class LicenseManager
    {
        const string Accepted = "Accepted";

        // True only when the service accepts the registered name, e-mail and MAC address; no
        // answer, a refusal or an error is false.
        internal static bool CheckLicense()
        {
            try
            {
                return Register(Settings.Default.RegisteredName, Settings.Default.RegisteredEmail) == Accepted;
            }
            catch
            {
                return false;
            }
        }

        // Sends a registration to the service and returns its answer; an accepted one is kept.
        internal static string Register(string _name, string _email)
        {
            string answer;
            using (Evaluation evaluation = new Evaluation())
            {
                answer = evaluation.Register(_name, _email, GetMacAddress());
            }
            if (answer == Accepted)
            {
                Settings.Default.RegisteredName = _name;
                Settings.Default.RegisteredEmail = _email;
                Settings.Default.Save();
            }
            return answer;
        }

        static string GetMacAddress()
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                string mac = nic.GetPhysicalAddress().ToString();
                if (nic.NetworkInterfaceType != NetworkInterfaceType.Loopback && mac != "") return mac;
            }
            return String.Empty;
        }
    }
}
