using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Security;
using System.Dynamic;
using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.CSharp.RuntimeBinder;

namespace Bridge
{
    /// <summary>
    /// Every public member looks up the add-in named "PelnoVia" in the running Excel and
    /// forwards the call through late binding. No member checks arguments, so validation and
    /// behaviour on null or empty input rest with the add-in.
    /// </summary>
    public class AddInFuncs
    {
        
        /// <summary>
        /// This runs when the object is constructed, so constructing AddInFuncs throws a
        /// COMException if no Excel instance is registered as running. The instance found then is
        /// held for the life of this object.
        /// </summary>
        Excel.Application app = (Excel.Application)Marshal.GetActiveObject("Excel.Application");
       
        /// <summary>
        /// 获取插件中的py api
        /// </summary>
        /// <returns></returns>
        public dynamic sqlcelfuncs()
        {
            // The returned object is late bound, so a member the add-in does not expose fails only
            // at call time with a RuntimeBinderException. Item throws if no add-in by this name is
            // installed.
            return app.COMAddIns.Item("PelnoVia").Object;
        }

        /// <summary>
        /// 接收用户的输入区域
        /// </summary>
        /// <param name="prmt">说明</param>
        /// <param name="tlt">标题</param>
        /// <param name="defaultstr">默认值</param>
        /// <param name="slct">是否全选</param>
        /// <returns></returns>
        public string GetCmptRange(string prmt, string tlt, dynamic defaultstr = null, bool slct = true)
        {
            // The add-in object is fetched again on each call rather than kept, so a reload of the
            // add-in between calls does not leave a stale reference here. The same lookup repeats
            // in every method below.
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            // The default values null and true are passed on unchanged, so the add-in receives a
            // null default whenever the caller omits one.
            return funcs.GetCmptRange(prmt, tlt, defaultstr, slct);
        }

        /// <summary>
        /// 将区域转变为浮点数组，该函数会排除所有非浮点数据
        /// </summary>
        /// <param name="slctRngStr"></param>
        /// <returns></returns>
        public double[] GetDoubleRng(string slctRngStr)
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            // The late-bound result is converted to double[] on return, so a result of any other
            // shape throws at this line.
            return funcs.GetDoubleRng(slctRngStr);
        }

        /// <summary>
        /// 将区域由对应的值转变为按数组顺序返回
        /// </summary>
        /// <param name="slctRngStr"></param>
        /// <returns></returns>
        public dynamic[] getObjectRng_Na(string slctRngStr)
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            return funcs.getObjectRng_Na(slctRngStr);
        }

        /// <summary>
        /// 判断字符串是否为数字类型
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public bool IsStrNum(string str)
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            return funcs.IsStrNum(str);
        }

        /// <summary>
        /// 获取区域内数字（将非数字置为null）
        /// </summary>
        /// <param name="slctRngStr"></param>
        /// <returns></returns>
        public dynamic GetDoubleRng_Na (string slctRngStr)
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            return funcs.GetDoubleRng_Na(slctRngStr);
        }

        /// <summary>
        /// 激活当前WorkBook，防止Excel对象丢失 
        /// </summary>
        public void ActivateWB()
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            funcs.ActivateWB();
        }

        /// <summary>
        /// 将区域转变为DataTable，FirstRowIsField表示第一行是否为表头,Type是每一维的可选类型
        /// </summary>
        /// <param name="range"></param>
        /// <param name="FirstRowIsField"></param>
        /// <param name="dataType"></param>
        /// <returns></returns>
        public System.Data.DataTable RngToDt(string range, bool FirstRowIsField = false, dynamic dataType = null)
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            // The explicit cast makes a result that is not a DataTable throw here instead of at a
            // later use.
            return (System.Data.DataTable)funcs.RngToDt(range, FirstRowIsField, dataType);
        }

        /// <summary>
        /// 消息框
        /// </summary>
        /// <param name="prmt"></param>
        /// <param name="title"></param>
        /// <param name="button"></param>
        /// <param name="ico"></param>
        /// <returns></returns>
        public string Msg(string prmt, string title, string button = null, string ico = null)
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            return funcs.Msg(prmt, title, button, ico);
        }

        /// <summary>
        /// 非参数检验：两独立样本威尔科克逊检验
        /// </summary>
        /// <param name="slctRngStr1"></param>
        /// <param name="slctRngStr2"></param>
        /// <returns></returns>
        public System.Data.DataTable WilcoxonRank(string slctRngStr1, string slctRngStr2)
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            // The result is converted implicitly to DataTable on return, so a mismatched result
            // type throws at this line.
            return funcs.WilcoxonRank(slctRngStr1, slctRngStr2);
        }

        /// <summary>
        /// 打开一个地址菜单并返回一个地址的Range
        /// </summary>
        /// <param name="defaultStr"></param>
        /// <returns></returns>
        public Excel.Range GetPlaceRange(dynamic defaultStr = null)
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            // The add-in shows the address picker and returns its Range. Its handling of a
            // cancelled pick is not visible here.
            return funcs.GetPlaceRange(defaultStr);
        }

        /// <summary>
        /// 输出区域直接指定Range对象
        /// </summary>
        /// <param name="list"></param>
        /// <param name="rn"></param>
        /// <param name="dlmt"></param>
        public void ListToExcel(dynamic[] list, dynamic rn, string dlmt =":")
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            // The cast runs before the call, so an rn that is not a Range throws
            // InvalidCastException without reaching the add-in.
            funcs.ListToExcel(list, (Excel.Range)rn, dlmt);
        }

        /// <summary> 
        /// 获取当前活动工作簿
        /// </summary>
        /// <returns></returns>
        public Excel.Workbook ActiveWB()
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            // The workbook comes from the add-in rather than from the app field. It refers to the
            // same Excel only if the add-in runs in the instance found at construction.
            return funcs.ActiveWB();
        }

        /// <summary>
        /// 新建工作表，指定工作表名
        /// </summary>
        /// <param name="WB"></param>
        /// <param name="shtName"></param>
        public void AddSheet(Excel.Workbook WB, string shtName)
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            funcs.AddSheet(WB, shtName);
        }

        /// <summary>
        /// 转成Sheet
        /// </summary>
        /// <param name="WB"></param>
        /// <param name="shtName"></param>
        /// <returns></returns>
        public Excel.Worksheet GetSht(Excel.Workbook WB, string shtName)
        {
            // This is the only member that does not call the add-in. A sheet name missing from WB
            // makes the Worksheets indexer throw a COMException.
            return WB.Worksheets[shtName];
        }

        /// <summary>
        /// 指定结果表工作表，区域返回
        /// </summary>
        /// <param name="list"></param>
        /// <param name="sht"></param>
        /// <param name="rsltName"></param>
        /// <param name="headLine"></param>
        public void ListRsltToExcel(dynamic[] list, Excel.Worksheet sht, string rsltName, bool headLine =true)
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            // headLine defaults to true, so callers that want no header row must pass false
            // explicitly.
            funcs.ListRsltToExcel(list, sht, rsltName, headLine);
        }

        /// <summary>
        /// 输出图片
        /// </summary>
        /// <param name="picPath"></param>
        /// <param name="sht"></param>
        /// <param name="picName"></param>
        public void PicToExcel(string picPath, Excel.Worksheet sht, string picName)
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            funcs.PicToExcel(picPath, sht, picName);
        }

        /// <summary>
        /// 输出数值
        /// </summary>
        /// <param name="list"></param>
        public void NumToExcel(double [] list)
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            funcs.NumToExcel(list);
        }
        /// <summary>
        /// 将对象数组复制到区域
        /// </summary>
        /// <param name="list"></param>
        /// <param name="dlmt"></param>
        public void arrToRange(dynamic[] list, string dlmt)
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            funcs.arrToRange(list, dlmt);
        }

        /// <summary>
        /// 检验工作簿中是否有指定的函数
        /// </summary>
        /// <param name="procName"></param>
        /// <param name="WorkbookName"></param>
        /// <returns></returns>
        public bool IsProcIn(string procName, string WorkbookName = null)
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            // A null WorkbookName is passed through, and the add-in decides which workbook that
            // means.
            return funcs.IsProcIn(procName, WorkbookName);
        }

        /// <summary>
        /// 添加Python代码，默认在工作簿的 pyfuncs模块下.
        /// </summary>
        /// <param name="codeStr"></param>
        public void AppendCode(string codeStr, string WorkbookName = null, string MoudleName = "pyfuncs")
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            // The module name defaults to "pyfuncs", the same default used by AppendFile,
            // ClearMoudle, DeleteMoudle and AddMoudle, so these calls work on one shared module
            // unless a name is given.
            funcs.AppendCode(codeStr, WorkbookName, MoudleName);
        }

        /// <summary>
        /// 添加Python代码文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="WorkbookName"></param>
        /// <param name="MoudleName"></param>
        /// <param name="encode"></param>
        public void AppendFile(string filePath, string WorkbookName = null, string MoudleName = "pyfuncs", string encode = "utf8")
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            // The encoding name is passed to the add-in as a string, with "utf8" as the default.
            funcs.AppendFile(filePath, WorkbookName, MoudleName, encode);
        }

        /// <summary>
        /// 清空模块代码
        /// </summary>
        /// <param name="WorkbookName"></param>
        /// <param name="MoudleName"></param>
        public void ClearMoudle(string WorkbookName = null, string MoudleName = "pyfuncs")
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            funcs.ClearMoudle(WorkbookName, MoudleName);
        }

        /// <summary>
        /// 删除模块
        /// </summary>
        /// <param name="WorkbookName"></param>
        /// <param name="MoudleName"></param>
        public void DeleteMoudle(string WorkbookName = null, string MoudleName = "pyfuncs")
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            funcs.DeleteMoudle(WorkbookName, MoudleName);
        }

        /// <summary>
        /// 新建模块
        /// </summary>
        /// <param name="MoudleName"></param>
        /// <param name="type"></param>
        /// <param name="WorkbookName"></param>
        public void AddMoudle(string MoudleName = "pyfuncs", string type = "Std", string WorkbookName = null)
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            // The parameter order differs from the other module methods, with MoudleName first and
            // WorkbookName last. Positional callers must follow this order.
            funcs.AddMoudle(MoudleName, type, WorkbookName);
        }


        /// <summary>
        ///调用Python函数  
        /// </summary>
        /// <param name="ProcName"></param>
        /// <returns></returns>
        public object Run(string ProcName, object obj1 = null, object obj2 = null, object obj3 = null, object obj4 = null, object obj5 = null, object obj6 = null, object obj7 = null, object obj8 = null, object obj9 = null, object obj10 = null, object obj11 = null, object obj12 = null, object obj13 = null, object obj14 = null, object obj15 = null, object obj16 = null, object obj17 = null, object obj18 = null, object obj19 = null, object obj20 = null, object obj21 = null, object obj22 = null, object obj23 = null, object obj24 = null, object obj25 = null, object obj26 = null, object obj27 = null, object obj28 = null, object obj29 = null, object obj30 = null)
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            // All 30 argument slots are always forwarded, with unused ones left as null. The
            // add-in therefore receives nulls in the trailing slots and must tell them apart from
            // real arguments.
            return funcs.Run(ProcName, obj1, obj2, obj3, obj4, obj5, obj6, obj7, obj8, obj9, obj10, obj11, obj12, obj13, obj14, obj15, obj16, obj17, obj18, obj19, obj20, obj21, obj22, obj23, obj24, obj25, obj26, obj27, obj28, obj29, obj30);
        }


        private object Compile(string pyCode)
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            return funcs.Compile(pyCode);
        }
        private object CompileFile(string filePath)
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            return funcs.CompileFile(filePath);
        }

        private string RunFile(string filePath, object parameters = null)
        {
            dynamic funcs = app.COMAddIns.Item("PelnoVia").Object;
            // parameters defaults to null and is passed unchanged. The result is converted to
            // string on return, so a non-string result throws at this line.
            return funcs.RunFile(filePath, parameters);
        }

    }
}
