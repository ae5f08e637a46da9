/*
 * Runs Python code in two ways: in process, where each call builds a fresh IronPython engine and
 * scope, executes the source, and returns the scope holding the script's globals; or out of
 * process, by typing a python command line into a hidden cmd.exe and optionally capturing what it
 * prints. The file variant only decodes the text before taking the same engine steps. Calls share
 * no state.
 */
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
        /// 从文件中编译Python脚本并返回对象
        /// </summary>
        public object CompileFile(string filePath, string encode = "utf8")
        {
            Encoding encoding = Encoding.Default;
            // The name is matched case-insensitively: "utf8", "gbk" and "unicode" (UTF-16
            // little-endian) are recognised, and any other name keeps Encoding.Default.
            switch (encode.ToLower())
            {
                case "utf8":
                    encoding = Encoding.UTF8;
                    break;
                case "gbk":
                    encoding = Encoding.GetEncoding("GBK");
                    break;
                case "unicode":
                    encoding = Encoding.Unicode;
                    break;
                default:
                    break;
            }
            string code = File.ReadAllText(filePath, encoding);
            
                
                ScriptEngine pyEngine = Python.CreateEngine();
                ScriptScope pyScope = pyEngine.CreateScope();


                ScriptSource source = pyEngine.CreateScriptSourceFromString(code);

                object result = source.Execute(pyScope);
                // The scope is returned rather than the execution result, so the caller can read
                // the variables and functions the script defined; it is typed as object and must
                // be cast to ScriptScope.
                return pyScope;
             
        }
        /// <summary>
        /// 编译并执行一段Python代码，返回其作用域
        /// </summary>
        public object Compile(string code)
        {
            ScriptEngine pyEngine = Python.CreateEngine();
            ScriptScope pyScope = pyEngine.CreateScope();
            ScriptSource source = pyEngine.CreateScriptSourceFromString(code);
            object result = source.Execute(pyScope);
            return pyScope;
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
            string cmd = "python \"" + filePath + "\"";
            if (parameters != null)
            {
                // At runtime, parameters must be an object[]; each element's ToString() is
                // appended after a space, without quoting.
                foreach (var p in ((object[])parameters))
                {
                    cmd = cmd + " " + p.ToString();
                }
            }
            // Any trailing & is stripped and "&exit" is chained on, so cmd closes once python ends
            // and stdout reaches its end, e.g. python "a.py" x&exit.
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
                    // With stdin redirected, cmd echoes this command line into stdout, and the
                    // trimming below depends on that echo.
                    p.StandardInput.WriteLine(cmd);          //运行命令
                    p.StandardInput.AutoFlush = true;
                    // Error output is drained asynchronously so a full stderr pipe cannot stall
                    // the script; no handler keeps its lines.
                    p.BeginErrorReadLine();
                    // Reading starts before the wait, so a full stdout buffer cannot block the
                    // exit.
                    var output = p.StandardOutput.ReadToEndAsync();

                    if (WaitForExit) { p.WaitForExit(); } //等待命令执行完

                    if (readprint)
                    {
                        // Result blocks until stdout closes, which happens when cmd exits, even
                        // when WaitForExit is false.
                        str = output.Result; //读取输出数据
                    }

                    p.Close();                                   //关闭
            }
                
                if (str == null) { return null; }
                else if (str.Contains("&exit\r\n"))
                {
                    // Drops the banner and the echoed command up to the marker, e.g.
                    // "...&exit\r\nhello\r\n" becomes "hello\r\n", and the next line trims it to
                    // "hello".
                    str = str.Substring(str.IndexOf("&exit\r\n"))
                    .Replace("&exit\r\n", "");
                    if (str.EndsWith("\r\n")) { str = str.Substring(0, str.Length - 2); }
                    return str;
                }
                else { return str; }

        }
    }
}
