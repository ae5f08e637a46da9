using IronPython.Hosting;
using Microsoft.Scripting.Hosting;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace PelnoVia
{
    class RunPython
    {
        /// <summary>
        /// One IronPython engine for the add-in: creating an engine costs about a second, while
        /// each compile still gets a scope of its own, so scripts do not see each other's names.
        /// </summary>
        private static readonly Lazy<ScriptEngine> pyEngine = new Lazy<ScriptEngine>(() => Python.CreateEngine());

        /// <summary>
        /// The encodings a caller names: "utf8", "gbk" or "unicode" (any case); anything else is
        /// the system default.
        /// </summary>
        internal static Encoding GetEncoding(string encode)
        {
            switch ((encode ?? "").ToLower())
            {
                case "utf8":
                    return Encoding.UTF8;
                case "gbk":
                    return Encoding.GetEncoding("GBK");
                case "unicode":
                    return Encoding.Unicode;
                default:
                    return Encoding.Default;
            }
        }

        /// <summary>
        /// 编译并执行一段Python代码，返回其作用域（ScriptScope），函数和变量可由作用域取出
        /// </summary>
        public object Compile(string code)
        {
            ScriptEngine engine = pyEngine.Value;
            ScriptScope pyScope = engine.CreateScope();
            ScriptSource source = engine.CreateScriptSourceFromString(code ?? "", Microsoft.Scripting.SourceCodeKind.Statements);
            source.Execute(pyScope);
            return pyScope;
        }

        /// <summary>
        /// 从文件中编译Python脚本并返回对象
        /// </summary>
        public object CompileFile(string filePath, string encode = "utf8")
        {
            string code = File.ReadAllText(filePath, GetEncoding(encode));
            return Compile(code);
        }
        /// <summary>
        /// 以命令行方式运行一个Python脚本
        /// </summary>
        /// <param name="filePath">脚本路径</param>
        /// <param name="parameters">附加参数，可空</param>
        /// <param name="WaitForExit">默认等待Python脚本运行完</param>
        /// <param name="readprint">是否读取Python脚本的输出结果，为否时直接返回null值</param>
        public string RunFile(string filePath, object parameters = null, bool WaitForExit = true, bool readprint = false)
        {
            string cmd = "python " + filePath;
            if (parameters != null)
            {
                foreach (var p in ((object[])parameters))
                {
                    cmd = cmd + " " + p.ToString();
                }
            }
            cmd = cmd.Trim().TrimEnd('&') + "&exit";
            string str = null;
            using (Process p = new Process())
            {
                    p.StartInfo.FileName = "cmd.exe";
                    p.StartInfo.CreateNoWindow = true;                     //不显示CMD命令框
                    p.StartInfo.RedirectStandardError = true;
                    p.StartInfo.RedirectStandardInput = true;                      //重定向输入
                    p.StartInfo.RedirectStandardOutput = true;                     //重定向输出
                    p.StartInfo.UseShellExecute = false;                        //不使用系统外壳程序启动
                    p.Start();                                   //启动cmd
                    p.StandardInput.WriteLine(cmd);          //运行命令
                    p.StandardInput.AutoFlush = true;

                    if (WaitForExit) { p.WaitForExit(); } //等待命令执行完

                    if (readprint)
                    {
                        str = p.StandardOutput.ReadToEnd(); //读取输出数据
                    }

                    p.Close();                                   //关闭
            }
                
                if (str == null) { return null; }
                else if (str.Contains("&exit\r\n"))
                {
                    var cc = str;
                    var dd = cc;
                    var fg = "&exit\r\n";
                    var ssss = dd.IndexOf(fg);
                    str = cc.Substring(ssss)
                    .Replace("&exit\r\n", "");
                    if (str.EndsWith("\r\n")) { str = str.Substring(0, str.Length - 2); }
                    return str;
                }
                else { return str; }

        }
    }
}
