/*
 * Looks up installed ODBC driver names for MySQL and Oracle by reading the subkey names under HKLM
 * ODBCINST.INI. It reads the native view first and then the WOW6432Node view, where 32-bit drivers
 * are listed on 64-bit Windows. Matching is a case-insensitive substring test after ToLower. The
 * two list methods gather matches from both views and end with a fixed extra entry. The two
 * single-name methods return the first match, trying the native view before the WOW view, and
 * return an empty string when neither view has one. The keys are opened for reading only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace PelnoVia
{
    /// <summary>
    /// 查找windows上的mysql和oracle驱动
    /// </summary>
    class WinDrivers
    {
        public static string[] WinMysqlDrives()                                                         //查找注册表中的mysql驱动
        {
            List<string> drivelist = new List<string>();
            RegistryKey retkey1 = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ODBC\\ODBCINST.INI", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);          //优先查找ODBC\ODBCINST.INI键名下的驱动
            // OpenSubKey returns null when the key does not exist, for example when no ODBC
            // drivers are registered, and that view is then skipped.
            if (retkey1 != null)
            {
                string[] subkeys1 = retkey1.GetSubKeyNames();
                for (int i = 0; i < subkeys1.Length; i++)
                {
                    // A name must contain all three words in any order and case. For example,
                    // "MySQL ODBC Unicode Driver" matches, but a name without "driver" does not.
                    if (subkeys1[i].ToLower().Contains("mysql") && subkeys1[i].ToLower().Contains("odbc") && subkeys1[i].ToLower().Contains("driver"))
                    {
                        drivelist.Add(subkeys1[i]);
                    }
                }
            }
            RegistryKey retkey2 = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\ODBC\\ODBCINST.INI", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);  //继续查找WOW6432Node\ODBC\ODBCINST.INI键名下的驱动
            if (retkey2 != null)
            {
                string[] subkeys2 = retkey2.GetSubKeyNames();
                for (int i = 0; i < subkeys2.Length; i++)
                {
                    if (subkeys2[i].ToLower().Contains("mysql") && subkeys2[i].ToLower().Contains("odbc") && subkeys2[i].ToLower().Contains("driver"))
                    {
                        // A driver can appear in both views. This check adds only names not
                        // already found in the native view. List.Contains compares
                        // case-sensitively, so names that differ only in case are both kept.
                        if (!drivelist.Contains(subkeys2[i]))
                        {
                            drivelist.Add(subkeys2[i]);
                        }
                    }
                }
            }
            // The fixed entry is always added last. The array therefore has at least one element
            // even when no driver matches, and real driver names always come before this entry.
            drivelist.Add("浏览驱动");                                                                      //添加让用户指认驱动选项
            return drivelist.ToArray();
        }
        /// <summary>
        /// Returns the first subkey name containing "oracle", "oradb" and "home". The native view
        /// wins over the WOW view, and an empty string means no match was found. Callers should
        /// test for "" and not for null.
        /// </summary>
        public static string WinOraDbHome()                                                                 //查找注册表中的Oracle电脑上安装的客户端oracleathome数据库
        {
            RegistryKey retkey1 = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ODBC\\ODBCINST.INI", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);          //优先查找ODBC\ODBCINST.INI键名下的驱动
            if (retkey1 != null)
            {
                string[] subkeys1 = retkey1.GetSubKeyNames();
                for (int i = 0; i < subkeys1.Length; i++)
                {
                    // For example, "Oracle in OraDB_home1" matches because all three words appear
                    // after lowercasing.
                    if (subkeys1[i].ToLower().Contains("oracle") && subkeys1[i].ToLower().Contains("oradb")&& subkeys1[i].ToLower().Contains("home"))
                    {
                        return subkeys1[i];
                    }
                }
            }
            RegistryKey retkey2 = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\ODBC\\ODBCINST.INI", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);  //如果没有找到继续查找WOW6432Node\ODBC\ODBCINST.INI键名下的驱动
            if (retkey2 != null)
            {
                string[] subkeys2 = retkey2.GetSubKeyNames();
                for (int i = 0; i < subkeys2.Length; i++)
                {
                    if (subkeys2[i].ToLower().Contains("oracle") && subkeys2[i].ToLower().Contains("oradb") && subkeys2[i].ToLower().Contains("home"))
                    {
                        return subkeys2[i];
                    }
                }
            }
            return "";
        }
        public static string WinInstantclient()                                                             //查找注册表中Oracle电脑客户端Instantclient数据库
        {
            RegistryKey retkey1 = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ODBC\\ODBCINST.INI", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);          //优先查找ODBC\ODBCINST.INI键名下的驱动
            if (retkey1 != null)
            {
                string[] subkeys1 = retkey1.GetSubKeyNames();
                for (int i = 0; i < subkeys1.Length; i++)
                {
                    // This needs only two words, so any Oracle entry naming instantclient matches,
                    // such as "Oracle in instantclient_x".
                    if (subkeys1[i].ToLower().Contains("oracle") && subkeys1[i].ToLower().Contains("instantclient"))
                    {
                        return subkeys1[i];
                    }
                }
            }
            RegistryKey retkey2 = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\ODBC\\ODBCINST.INI", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);  //如果没有找到继续查找WOW6432Node\ODBC\ODBCINST.INI键名下的驱动
            if (retkey2 != null)
            {
                string[] subkeys2 = retkey2.GetSubKeyNames();
                for (int i = 0; i < subkeys2.Length; i++)
                {
                    if (subkeys2[i].ToLower().Contains("oracle") && subkeys2[i].ToLower().Contains("instantclient"))
                    {
                        return subkeys2[i];
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Uses the same filter and the same view order as WinInstantclient. When any name matches,
        /// the first element here is the name WinInstantclient returns, and the rest are further
        /// matches from both views.
        /// </summary>
        public static string[] WinOracleDrives()                                                            //查找注册表中的oracle驱动
        {
            List<string> drivlist = new List<string>();
            RegistryKey retkey1 = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ODBC\\ODBCINST.INI", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);      //优先查找ODBC\ODBCINST.INI键名下的驱动
            if (retkey1 != null)
            {
                string[] subkeys1 = retkey1.GetSubKeyNames();
                for (int i = 0; i < subkeys1.Length; i++)
                {
                    if (subkeys1[i].ToLower().Contains("oracle") && subkeys1[i].ToLower().Contains("instantclient"))
                    {
                        drivlist.Add(subkeys1[i]);
                    }
                }
            }
            RegistryKey retkey2 = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\ODBC\\ODBCINST.INI", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);  //继续查找WOW6432Node\ODBC\ODBCINST.INI键名下的驱动
            if (retkey2 != null)
            {
                string[] subkeys2 = retkey2.GetSubKeyNames();
                for (int i = 0; i < subkeys2.Length; i++)
                {
                    if (subkeys2[i].ToLower().Contains("oracle") && subkeys2[i].ToLower().Contains("instantclient"))
                    {
                        if (!drivlist.Contains(subkeys2[i]))
                        {
                            drivlist.Add(subkeys2[i]);
                        }
                    }
                }
            }
            drivlist.Add("浏览驱动");                                                                                  //添加让用户指认驱动的选项
            return drivlist.ToArray();
        }
    }
}
