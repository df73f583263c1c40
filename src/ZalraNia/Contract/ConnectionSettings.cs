/*
 * Holds the network configuration folder and the wallet location that are bound from the JSON keys
 * configFilesFolder and walletFileFolder. UpdateSettings copies both from an incoming instance and
 * trims them. It replaces the reserved literal %Default% with the network-admin directory under
 * the user's home, which GetSourceAndDestDir resolves per platform. The wallet folder is stored
 * already wrapped in a file-method source descriptor. A null or empty incoming value clears the
 * field to an empty string.
 */
using System.Net.Sockets;
using ZalraNia.Utilities;
using System;
using System.IO;
using ZalraNia.Infrastructure;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZalraNia.Contract
{
    public class ConnectionSettings
    {
        [JsonProperty("configFilesFolder")]
        public String ConfigFilesLocation { get; set; }

        [JsonProperty("walletFileFolder")]
        public String WalletFileLocation { get; set; }
        /// <summary>
        /// Config and wallet values follow the same steps (trim, resolve %Default%, store), but
        /// only the wallet value is wrapped in a descriptor.
        /// </summary>
        public void UpdateSettings(ConnectionSettings newSettings)
        {
            string netcfgDir= newSettings.ConfigFilesLocation;
            if (!string.IsNullOrEmpty(netcfgDir))
            {
                netcfgDir = netcfgDir.Trim();

                // if netcfgDir has the "%Default%" literal
                if (!string.IsNullOrEmpty(netcfgDir) && isDefault(netcfgDir))
                {
                    (string netadminDir, string userHomeDir) = GetSourceAndDestDir();
                    // Only the first tuple item is used, and the home directory is discarded.
                    netcfgDir = netadminDir;
                }

                ConfigFilesLocation = netcfgDir;
            }
            else
            {
                ConfigFilesLocation = "";
            }
            Logger.Log("Updated Network Config Files Folder");

            string walletDir = newSettings.WalletFileLocation;
            if (!string.IsNullOrEmpty(walletDir))
            {
                            walletDir = walletDir.Trim();

            // if walletDir has the "%Default%" literal
                if (!string.IsNullOrEmpty(walletDir) && isDefault(walletDir))
                {
                    (string netadminDir, string userHomeDir) = GetSourceAndDestDir();
                    walletDir = netadminDir;
                }
                
                // For example, a folder of C:\w is stored as
                // (SOURCE=(METHOD=FILE)(METHOD_DATA=(DIRECTORY=C:\w))), the Oracle Net
                // wallet-location form.
                WalletFileLocation = $"(SOURCE=(METHOD=FILE)(METHOD_DATA=(DIRECTORY={walletDir})))";
            }
            else
            {
                WalletFileLocation = "";
            }
            Logger.Log("Updated Wallet File Folder");
        }

        /// <summary>
        /// On Windows NT the home comes from the Constants.userProfile variable, and elsewhere from
        /// Constants.home. Constants.networkAdminPathPortion is then appended with Path.Combine,
        /// and the result is returned along with the home itself.
        /// </summary>
        private static (string, string) GetSourceAndDestDir()
        {
            var osPlatform = System.Environment.OSVersion.Platform;
            bool isWin = (osPlatform == PlatformID.Win32NT);

            Logger.Log("Platformtype =" + osPlatform);

            string userHomeDir = "";

            if (isWin)
            {
                var user_profile = Environment.GetEnvironmentVariable(Constants.userProfile);
                Logger.Log("Got the userProfile directory");
                userHomeDir = user_profile;
            }
            else
            {
                var user_home = Environment.GetEnvironmentVariable(Constants.home);
                Logger.Log("Got user home directory");
                userHomeDir = user_home;
            }

            var sourceDir = Path.Combine(userHomeDir, Constants.networkAdminPathPortion);
                Logger.Log("Returing Oracle network admin directory in user home directory");

            return (sourceDir, userHomeDir);
        }

        //method to check if the value is a reserved word
        public Boolean isDefault(String value)
        {
            // This is an exact, case-sensitive match, so %default% is not treated as reserved.
            // Callers pass the trimmed value, so surrounding spaces are allowed.
            if(value=="%Default%")
                return true;

            return false;
        }
    }
}
