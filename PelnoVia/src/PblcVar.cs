/*
 * Holds process-wide settings: Excel colour codes for nodes, rows, columns and filters, selection
 * ranges, query flags, connection strings and the application configuration. Every member is
 * static or const, so all code shares one copy of each value, and a change made in one place, such
 * as setting the query-cancel flag, is seen everywhere else.
 */
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Configuration;
using System.Security.Cryptography;

namespace PelnoVia
{
    internal class PblcVar
    {
        #region Var

        public static bool Containsplt = false; //包含合并单层元素
        public static string tempStr1 = null;
        public static string SlctAdd = ""; //复写节点选择范围
        public static string AssSlctAdd = ""; //赋值节点选择范围
        public static string ComputeType = ""; //类型

        public static string Folder = ""; //文件夹，以便注入工具栏用

        /// <summary>
        /// Because this array is shared, changing one of its elements changes it for every caller
        /// that splits on it.
        /// </summary>
        public static char[] delimiter = new char[] { ',' };
        public static string CsvEncode = "";
        public static string EditFindTxt = "";
        public static bool WindowsLog = false;
        public static string FolderComputeType = ""; //文件夹类型，用于批量查询
        public static bool pand = false;
        public static bool Cancl = false; //查询取消
        public static int QueryColor = 14610928; //查询决定色
        public const int innerColor = 14281213; //节点颜色
        public const int interiorColor = 6750156; //背景色
        public const int optColor = 11851260; //表操作结构颜色
        public const int tboptintColor = 11851260; //表操作结构构建字体颜色
        public const int asistColor = 9420794; //应用赋值颜色
        public const int rowColor = 14470546; //行颜色
        public const int colColor = 11655853; //列颜色
        public const int crossColor = 1637606; //交叉处行列颜色
        /// <summary>
        /// These two values are single distinct bits that do not overlap, so they can be combined
        /// with bitwise OR and tested separately.
        /// </summary>
        public const int AllRows = 0X00100000; //所有行
        public const int AllColumns = 0X00004000; //所有列

        public const int filterColor = 0x00ffff;                                                                                                                                 //过滤器颜色
        public static int borderColor = -16727809;
        //字体颜色
        public static int lightBlue = 10092543;
        //浅蓝色相似文本
        public static int specialOrange = 16777215;
        //特殊橙色
        public static string latestVersion = "";

        //图片居中
        public static Dictionary<string, string> Fary = new Dictionary<string, string>();

        public static Dictionary<string, string> CnnStrs = new Dictionary<string, string>();//连接字符串
        /// <summary>
        /// The configuration file is opened when the class is first used, so an error here surfaces
        /// as a type initialization exception on first access to any member.
        /// </summary>
        public static Configuration cfg = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);//连接字符串
        /// <summary>
        /// Every entry ends with a comma, so splitting on the delimiter leaves a trailing empty
        /// entry unless empty entries are removed.
        /// </summary>
        public const string DriverCSerialNumber = "869E2831,A0CD38C6,9C183ACF,A0938C47,";

        public const int commandTimeout = 600; //默认10分钟超时。

        public static bool UserPower = false;//用户权限是否只读

        public static System.Exception Err = null;//宏执行中的错误信息，Try 检查

        #endregion Var
    }
}
