using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    partial class PblcDBOPT
    {
        /// <summary>
        /// 在活动工作簿中查找名为 name 的工作表；没有时 create 为 true 则在最后添加一个并命名为 name。
        /// 找到（或添加）时返回 true。
        /// </summary>
        public static bool GetWorkSheet(string name, out Excel.Worksheet sheet, bool create)
        {
            sheet = null;
            string nm = Convert.ToString(name);
            if (nm.Length == 0)
            {
                return false;
            }
            foreach (Excel.Worksheet ws in app.ActiveWorkbook.Worksheets)
            {
                if (ws.Name.Equals(nm))
                {
                    sheet = ws;
                    return true;
                }
            }
            if (!create)
            {
                return false;
            }
            Excel.Worksheet last = app.ActiveWorkbook.Worksheets[app.ActiveWorkbook.Worksheets.Count];
            sheet = app.ActiveWorkbook.Worksheets.Add(Type.Missing, last);
            sheet.Name = nm;
            return true;
        }

        /// <summary>
        /// 把“字段属性”这类表单读成字典：A 列为键（重复的键只取第一个，空键跳过），B 列为值。
        /// 返回的数组只有一项：n 行 2 列、下标从 0 开始的 object[,]，第 0 列为键，第 1 列为值。
        /// </summary>
        public static object[] dictToAry(Excel.Worksheet sheet)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            List<string> keys = new List<string>();
            Excel.Range used = sheet.UsedRange;
            int rows = used.Row + used.Rows.Count - 1;
            if (rows >= 1)
            {
                object kv = sheet.Range[sheet.Cells[1, 1], sheet.Cells[rows, 2]].Value;
                object[,] vals = kv as object[,];
                if (vals == null)
                {
                    vals = new object[,] { { kv, null } };
                }
                int r0 = vals.GetLowerBound(0), c0 = vals.GetLowerBound(1);
                for (int i = r0; i <= vals.GetUpperBound(0); i++)
                {
                    string key = Convert.ToString(vals[i, c0]).Trim();
                    if (key.Length == 0 || dict.ContainsKey(key))
                    {
                        continue;
                    }
                    dict.Add(key, vals.GetUpperBound(1) > c0 ? vals[i, c0 + 1] : null);
                    keys.Add(key);
                }
            }
            object[,] ary = new object[keys.Count, 2];
            for (int i = 0; i < keys.Count; i++)
            {
                ary[i, 0] = keys[i];
                ary[i, 1] = dict[keys[i]];
            }
            return new object[] { ary };
        }

        /// <summary>
        /// value 是否出现在 ary 中：二维数组看第 col 列（从 0 数起，与数组的下界无关），
        /// 一维数组看每一项，其中的数组项再按同样的规则查找。按去掉首尾空格后的文本比较。
        /// </summary>
        public static bool IsExistValueInAry(Array ary, object value, int col)
        {
            if (ary == null)
            {
                return false;
            }
            string v = Convert.ToString(value).Trim();
            if (ary.Rank == 2)
            {
                int c = ary.GetLowerBound(1) + col;
                if (c > ary.GetUpperBound(1))
                {
                    return false;
                }
                for (int i = ary.GetLowerBound(0); i <= ary.GetUpperBound(0); i++)
                {
                    if (Convert.ToString(ary.GetValue(i, c)).Trim().Equals(v))
                    {
                        return true;
                    }
                }
                return false;
            }
            foreach (object o in ary)
            {
                Array sub = o as Array;
                if (sub != null && !(o is string))
                {
                    if (IsExistValueInAry(sub, value, col))
                    {
                        return true;
                    }
                }
                else if (Convert.ToString(o).Trim().Equals(v))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
