/*
 * Wraps Windows registry access for the application. ReadRegKey, WriteRegKey and DeleteRegKey work
 * on a subkey of HKEY_CURRENT_USER and turn failures into a default value or false.
 * ClassesCreateRegKey registers a URL protocol whose open command starts this executable.
 */
using System;

// 명시적 선언
using Microsoft.Win32;


namespace NCafePost
{
    internal static class Module_Registry
    {
        // 키 생성
        public static void ClassesCreateRegKey()
        {
            try
            {
                // The "URL Protocol" value marks the key as a URL scheme handler. Writing under
                // HKEY_CLASSES_ROOT can fail without sufficient rights, and such failures are
                // silently ignored.
                RegistryKey root = Registry.ClassesRoot.CreateSubKey(@"카페자동등록기");
                root.SetValue("URL Protocol", "");

                RegistryKey shell = Registry.ClassesRoot.CreateSubKey(@"카페자동등록기\shell");
                RegistryKey open = Registry.ClassesRoot.CreateSubKey(@"카페자동등록기\shell\open");
                RegistryKey command = Registry.ClassesRoot.CreateSubKey(@"카페자동등록기\shell\open\command");

                string exePath = System.Reflection.Assembly.GetExecutingAssembly().Location;

                // Windows replaces the quoted "%1" with the launched URL, which is passed to the
                // executable as its first argument.
                command.SetValue("", "\"" + exePath + "\"" + " " + "\"%1\"");

                command.Close();
                open.Close();
                shell.Close();
                root.Close();
                Registry.ClassesRoot.Close();
            }
            catch (System.Exception)
            {
            }
        }

        //레지스트리 읽기
        public static object ReadRegKey(string KeyString, string KeyName, object DefaultValue)
        {
            object objReturn = null;
            try
            {
                // CreateSubKey opens the key or creates it, so reading always has a key to use and
                // never returns null for the key itself.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyString))
                {
                    objReturn = key.GetValue(KeyName);
                    // 만약 DefaultValue가 없으면 생성후 읽기
                    if (objReturn == null)
                    {
                        // Reading has a side effect: a missing value is stored with the default,
                        // so later reads find it.
                        key.SetValue(KeyName, DefaultValue);
                        objReturn = DefaultValue;
                    }
                }
                Registry.CurrentUser.Close();
            }
            catch (System.Exception ex)
            {
                // On failure the error is shown and the caller gets the default, the same result
                // as for a missing value.
                System.Windows.MessageBox.Show(ex.ToString());
                return DefaultValue;
            }
            return objReturn;
        }

        //레지스트리 쓰기
        public static bool WriteRegKey(string KeyString, string KeyName, object KeyValue)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyString))
                    key.SetValue(KeyName, KeyValue);
                Registry.CurrentUser.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }
        //레지스트리 삭제
        public static bool DeleteRegKey(string KeyString, string KeyName)
        {
            try
            {

                // OpenSubKey returns null when the key does not exist, and DeleteValue throws when
                // the value is missing; both cases end in the catch and return false.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyString, true))
                    key.DeleteValue(KeyName);
                Registry.CurrentUser.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
