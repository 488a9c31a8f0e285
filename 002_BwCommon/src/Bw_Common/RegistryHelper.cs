using Microsoft.Win32;
using System.Windows.Forms;
namespace Bw_Common
{
    public class RegistryHelper
    {

        /// <summary>
        /// Gets common folder location
        /// </summary>
        /// <returns>folder</returns>
        public static string GetCommonFilesFolder()
        {
            string _Folder;
            // An empty result means no folder is stored, or the Configuration key is missing.
            _Folder = GetSetting2(@"Software\CyvovoMibeRo\Valnetix\Common\", "Configuration", "Folder", "");
            if (_Folder == "")
            {
                // Blocks until the setup form closes; the value is read again afterwards, so it
                // stays empty if the user cancels.
                FrmCommonSetup _commonSetup = new FrmCommonSetup();
                _commonSetup.StartPosition = FormStartPosition.CenterScreen;
                _commonSetup.ShowDialog();
                _Folder = GetSetting2(@"Software\CyvovoMibeRo\Valnetix\Common\", "Configuration", "Folder", "");
            }
            return _Folder;
        }

        /// <summary>
        /// Saves user registry
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <param name="Setting"></param>
        public static void SaveSetting(string Section, string Key, string Setting)
        {
            RegistryKey RegKey;


            // Use the ApplicationRegistry property to open the default application registry settings key.
            RegKey = Application.UserAppDataRegistry.CreateSubKey(Section);
            // CreateSubKey opens the key if it exists and creates it otherwise.
            if (RegKey == null)
                return;
            // Any write failure is swallowed, so callers get no sign that the value was not saved.
            try
            {
                 RegKey.SetValue(Key, Setting);
            }
            catch
            {
                return;
            }
            finally
            {
                // Runs on both the normal path and the early return in catch, so the key handle is
                // always released.
                RegKey.Close();
            }
        }
        /// <summary>
        /// Get user registry key value
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <param name="Default"></param>
        /// <returns></returns>
        public static string GetSetting(string Section, string Key, string Default)
        {
            // Reads from the per-user application data key, so each user and application version
            // has its own values.
            RegistryKey RegKey;
            string SettingValue;
            object RegistryValue;

            // use Application.UserAppDataRegistry.OpenSubKey method to open settings key.

            if (Default == null)
                Default = "";
            RegKey = Application.UserAppDataRegistry.OpenSubKey(Section);

            // If the key is null, return the default value
            if (RegKey != null)
            {
                // The default is returned only when the key exists but the value does not.
                RegistryValue = RegKey.GetValue(Key, Default);
                RegKey.Close();

                // Return null if no value was found

                if (RegistryValue == null)
                    return null;

                // Make sure the registry value contains a string
                SettingValue = RegistryValue as string;

                // if it does contain a string, return that, otherwise return null
                return SettingValue;
            }
            else
                return Default;
        }

        //Current user settings, person who's using doesn't need admin rights!
        public static void SaveSetting2(string SearchKey, string Section, string Key, string Setting)
        {
            // Writes under HKEY_CURRENT_USER, so no admin rights are needed.
            RegistryKey RegKey;

            // Open the settings key under the current user.
            RegKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(SearchKey + "\\" + Section);
            if (RegKey == null)
                return;
            try
            {
                RegKey.SetValue(Key, Setting);
            }
            catch
            {
                return;
            }
            finally
            {
                RegKey.Close();
            }
        }

        /// <summary>
        /// Behaves like GetSetting but under an explicit HKEY_CURRENT_USER path instead of the
        /// application's own key.
        /// </summary>
        public static string GetSetting2(string SearchKey, string Section, string Key, string Default)
        {
            RegistryKey RegKey;
            string SettingValue;
            object RegistryValue;

            // open the settings key under the current user.

            if (Default == null)
                Default = "";
            RegKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(SearchKey + "\\" + Section);

            // If the key is null, return the default value
            if (RegKey != null)
            {
                RegistryValue = RegKey.GetValue(Key, Default);
                RegKey.Close();

                // Return null if no value was found

                if (RegistryValue == null)
                    return null;

                // Make sure the registry value contains a string
                SettingValue = RegistryValue as string;

                // if it does contain a string, return that, otherwise return null
                return SettingValue;
            }
            else
                return Default;
        }

        /// <summary>
        /// Find/Locate predefined Key in Local Machine, falling back to the 64-bit registry view
        /// </summary>
        /// <param name="SearchKey"></param>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <param name="Default"></param>
        /// <returns>predefined keys</returns>
        public static string GetPredefinedKeyInLocalMachine(string SearchKey, string Section, string Key, string Default)
        {
            // address of the registry key I need to open
            
            if (Default == null)
                Default = "";
            // Opens in the process's own view; a 32-bit process is redirected to the 32-bit view.
            RegistryKey RegKey = Registry.LocalMachine.OpenSubKey(SearchKey + "\\" + Section);
            if (RegKey != null)
            {
                object RegistryValue = RegKey.GetValue(Key, Default);
                RegKey.Close();
                if (RegistryValue != null)
                {
                    // Non-string values such as DWORDs return null instead of Default.
                    if (!(RegistryValue is string))
                    {
                        return null;
                    }
                    return (string)RegistryValue;
                }
                return null;
            }
            else
            {
                // also let Windows be aware that I need 64-bit view, but
                // my program so far is 32-bit, to avoid any problems.
                using (var localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                using (var myKey = localMachine.OpenSubKey(SearchKey + "\\" + Section))
                {
                    // A missing key in both views returns Default.
                    if (myKey == null)
                        return Default;
                    object RegistryValue = myKey.GetValue(Key, Default);
                    if (RegistryValue != null)
                    {
                        if (!(RegistryValue is string))
                        {
                            return null;
                        }
                        return (string)RegistryValue;
                    }
                    return null;
                }
            }
        }
    }
}
