using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using Microsoft.Win32;

namespace InstallerCustomActions
{
    /// <summary>
    /// RunInstaller(true) lets the setup custom action find and run this class.
    /// </summary>
    [RunInstaller(true)]
    public class CA_CheckDraftSight : Installer
    {
        public override void Install(IDictionary savedState)
        {
            base.Install(savedState);

            // Attempting to check if DraftSight is preinstalled in the computer.
            string keyPath = @"SOFTWARE\Dassault Systemes\DraftSight";

            // Only the key's existence is checked, not any value under it. Throwing
            // InstallException stops setup and shows the message to the user.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
            {
                if (key == null)
                {
                    // Registry key was not found -> DraftSight isn't installed.
                    throw new InstallException("This addin requires DraftSight preinstalled. Please install DraftSight and try again.");
                }
            }

        }

    }
}
