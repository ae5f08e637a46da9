using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Bridge;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    // Another program calls the add-in through Bridge.AddInFuncs. The add-in is the one Host starts
    // as example/ starts it; the Bridge, which would find Excel through COM, gets that Application in
    // its private field instead of running its constructor. Calls run on Excel's thread (Host.Ui), where
    // COM would deliver them, in a workbook of their own that is closed afterwards.
    public sealed class BridgeHost : IDisposable
    {
        public readonly AddInFuncs Bridge;
        readonly Excel.Workbook before, book;

        public BridgeHost()
        {
            Bridge = (AddInFuncs)FormatterServices.GetUninitializedObject(typeof(AddInFuncs));
            typeof(AddInFuncs).GetField("app", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Bridge, Host.Excel);
            before = Host.Ui(() => Host.Excel.ActiveWorkbook);
            book = Host.Ui(() => Host.Excel.Workbooks.Add());
        }

        public void Dispose() => Host.Ui(() => { book.Close(false); before?.Activate(); });

        public T On<T>(Func<AddInFuncs, T> call) => Host.Ui(() => call(Bridge));
        public void On(Action<AddInFuncs> call) => Host.Ui(() => call(Bridge));

        /// <summary>What a call threw on Excel's thread.</summary>
        public Exception Error(Action<AddInFuncs> call) =>
            Assert.IsType<TargetInvocationException>(Record.Exception(() => On(call))).InnerException;

        /// <summary>A fresh sheet of the Bridge's workbook filled row by row from values.</summary>
        public Excel.Worksheet Sheet(string name, object[,] values = null) => Host.Ui(() =>
        {
            Bridge.AddSheet(Bridge.ActiveWB(), name);
            Excel.Worksheet sheet = Bridge.GetSht(Bridge.ActiveWB(), name);
            sheet.Cells.Clear();
            if (values != null)
                sheet.Range["A1"].Resize[values.GetLength(0), values.GetLength(1)].Value = values;
            return sheet;
        });
    }

    [CollectionDefinition("Bridge")]
    public class BridgeCollection : ICollectionFixture<BridgeHost> { }

    [Collection("Bridge")]
    public class BridgeTests
    {
        readonly BridgeHost host;
        public BridgeTests(BridgeHost h) { host = h; }

        static double Stat(DataTable t, string name) => (double)t.Select("统计量 = '" + name + "'").Single()["值"];

        // ---- the message box

        [Fact]
        public void Msg_ShowsTheMessageBoxAndReturnsTheButtonPressed()
        {
            Host.Messages.Clear();
            Host.Reply = DialogResult.No;
            try { Assert.Equal("No", host.On(b => b.Msg("继续吗？", "确认", "YesNo", "Question"))); }
            finally { Host.Reply = DialogResult.OK; }
            Assert.Equal(new[] { "确认: 继续吗？" }, Host.Messages);
        }

        // ---- ranges and numbers

        [Fact]
        public void RngToDt_ReadsRangeWithAndWithoutHeaderRow()
        {
            host.Sheet("Dt", new object[,] { { "name", "score" }, { "ann", 90.0 }, { "bob", 75.5 } });

            DataTable withHeader = host.On(b => b.RngToDt("[Dt]A1:B3", true));
            Assert.Equal(new[] { "name", "score" }, withHeader.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(2, withHeader.Rows.Count);
            Assert.Equal("bob", withHeader.Rows[1]["name"]);
            Assert.Equal(75.5, withHeader.Rows[1]["score"]);

            DataTable plain = host.On(b => b.RngToDt("Dt!$A$2:$B$3", false, new object[] { "String", "Double" }));
            Assert.Equal(new[] { "col1", "col2" }, plain.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(typeof(double), plain.Columns[1].DataType);
            Assert.Equal("ann", plain.Rows[0][0]);
            Assert.Equal(90.0, plain.Rows[0][1]);
        }

        [Fact]
        public void NumberHelpers_FilterNumbersFromText()
        {
            // "'2" is typed as text, as in Excel.
            host.Sheet("Nums", new object[,] { { 1.5, "abc" }, { "'2", null }, { 3.0, true } });

            Assert.Equal(new[] { 1.5, 2.0, 3.0 }, host.On(b => b.GetDoubleRng("[Nums]A1:B3")));
            Assert.Equal(new object[] { 1.5, null, 2.0, null, 3.0, null }, host.On(b => (object[])(object)b.GetDoubleRng_Na("[Nums]A1:B3")));
            Assert.Equal(new object[] { 1.5, "abc", "2", null, 3.0, true }, host.On(b => b.getObjectRng_Na("Nums!A1:B3")));
            Assert.True(host.On(b => b.IsStrNum("123")));
            Assert.False(host.On(b => b.IsStrNum("abc")));
        }

        [Fact]
        public void WilcoxonRank_MatchesHandComputedStatistics()
        {
            // By hand: x = 1,2,3 and y = 4,5,6 rank 1..6, R1 = 6, U1 = 0, σ = √5.25 = 2.2913,
            // z = −4.5/2.2913 = −1.9640, p = 0.0495.
            host.Sheet("Wx", new object[,] { { 1.0, 4.0 }, { 2.0, 5.0 }, { "n/a", 6.0 }, { 3.0, null } });
            DataTable t = host.On(b => b.WilcoxonRank("[Wx]A1:A4", "[Wx]B1:B4"));
            Assert.Equal(3, Stat(t, "N1"));
            Assert.Equal(6, Stat(t, "R1"));
            Assert.Equal(15, Stat(t, "R2"));
            Assert.Equal(0, Stat(t, "U"));
            Assert.Equal(-1.9640, Stat(t, "Z"), 4);
            Assert.Equal(0.0495, Stat(t, "P"), 4);

            // With ties: x = 1,2,2 and y = 2,3,4 rank 1, 3,3,3, 5, 6: R1 = 7, U1 = 1,
            // σ² = 9/12·(7 − 24/30) = 4.65, z = −3.5/2.1564 = −1.6231, p = 0.1046.
            host.Sheet("Ties", new object[,] { { 1.0, 2.0 }, { 2.0, 3.0 }, { 2.0, 4.0 } });
            t = host.On(b => b.WilcoxonRank("[Ties]A1:A3", "[Ties]B1:B3"));
            Assert.Equal(7, Stat(t, "R1"));
            Assert.Equal(1, Stat(t, "U1"));
            Assert.Equal(-1.6231, Stat(t, "Z"), 4);
            Assert.Equal(0.1046, Stat(t, "P"), 4);

            // A sample without numbers is the test's own error.
            host.Sheet("Text", new object[,] { { "a" }, { null } });
            var e = Assert.IsType<ArgumentException>(host.Error(b => b.WilcoxonRank("[Text]A1:A2", "[Ties]B1:B3")));
            Assert.Contains("样本1", e.Message);
        }

        [Fact]
        public void RangePickers_ReturnThePickedAddressOrNothing()
        {
            host.Sheet("Pick", new object[,] { { 1.0 } });
            Host.Excel.HostInputBoxAnswers.Enqueue("Pick!A1:B4");
            Assert.Equal("[Pick]A1:B4", host.On(b => b.GetCmptRange("请选择区域", "选择区域")));
            Assert.Equal("A1:B4", Host.Ui(() => ((Excel.Range)(object)Host.Excel.Selection).Address[0, 0]));

            Host.Excel.HostInputBoxAnswers.Enqueue(false);
            Assert.Null(host.On(b => b.GetCmptRange("请选择区域", "选择区域")));

            Host.Excel.HostInputBoxAnswers.Enqueue("Pick!C3");
            Excel.Range place = host.On(b => b.GetPlaceRange());
            Assert.Equal("C3", place.Address[0, 0]);
            Assert.Equal("Pick", place.Worksheet.Name);
        }

        // ---- writing to sheets

        [Fact]
        public void Lists_AreWrittenToTheSheet()
        {
            Excel.Worksheet sheet = host.Sheet("Out");
            host.On(b => b.ListToExcel(new object[] { "a:1", "b:2", new object[] { "c", 3.0, "x" } }, sheet.Range["B2"]));
            Assert.Equal(new object[,] { { "a", 1.0, null }, { "b", 2.0, null }, { "c", 3.0, "x" } }, Values(sheet, "B2:D4"));

            host.On(b => b.ListRsltToExcel(new object[] { 0.5, 0.25 }, sheet, "P值"));
            Assert.Equal(new object[,] { { "P值" }, { 0.5 }, { 0.25 } }, Values(sheet, "E1:E3"));

            Host.Ui(() => sheet.Range["A10"].Select());
            host.On(b => b.NumToExcel(new[] { 7.0, 8.0 }));
            Assert.Equal(new object[,] { { 7.0 }, { 8.0 } }, Values(sheet, "A10:A11"));

            Host.Ui(() => sheet.Range["C10"].Select());
            host.On(b => b.arrToRange(new object[] { "k|v" }, "|"));
            Assert.Equal(new object[,] { { "k", "v" } }, Values(sheet, "C10:D10"));

            var picture = Path.Combine(Path.GetTempPath(), "pv_bridge.png");
            using (var bitmap = new System.Drawing.Bitmap(4, 3)) bitmap.Save(picture);
            host.On(b => b.PicToExcel(picture, sheet, "图"));
            Assert.Equal(1, Host.Ui(() => sheet.Shapes.Count));
            Assert.Equal("图", Host.Ui(() => sheet.Shapes[1].Name));
        }

        // ---- code modules and Python

        [Fact]
        public void Module_IsAppendedToFoundRunClearedAndDeleted()
        {
            host.On(b => b.DeleteMoudle(null, "pyfuncs"));
            Assert.False(host.On(b => b.IsProcIn("add2")));

            host.On(b => b.AddMoudle("pyfuncs"));
            host.On(b => b.AppendCode("def add2(a, b):\n    return a + b"));
            host.On(b => b.AppendCode("def twice(xs):\n    return [x * 2 for x in xs]\n"));
            Assert.True(host.On(b => b.IsProcIn("add2")));
            Assert.True(host.On(b => b.IsProcIn("twice", Host.Excel.ActiveWorkbook.Name)));
            Assert.False(host.On(b => b.IsProcIn("add")));

            Assert.Equal(5, Convert.ToInt32(host.On(b => b.Run("add2", 2, 3))));
            Assert.Equal(new[] { 2, 4 }, ((object[])host.On(b => b.Run("twice", new object[] { 1, 2 }))).Select(x => Convert.ToInt32(x)));

            host.On(b => b.ClearMoudle());
            Assert.False(host.On(b => b.IsProcIn("add2")));
            host.On(b => b.DeleteMoudle());
            Assert.IsType<MissingMemberException>(host.Error(b => b.Run("add2", 1, 2)));
        }

        [Fact]
        public void PythonFile_IsAppendedAndRun()
        {
            string file = Path.Combine(Path.GetTempPath(), "bridge_test_" + Guid.NewGuid().ToString("N") + ".py");
            File.WriteAllText(file, "# 中文注释\ndef greet(name):\n    return u'你好, ' + name\n", new System.Text.UTF8Encoding(false));
            try
            {
                host.On(b => b.AppendFile(file, null, "pyfile"));
                Assert.True(host.On(b => b.IsProcIn("greet")));
                Assert.Equal("你好, Excel", host.On(b => b.Run("greet", "Excel")));
                host.On(b => b.DeleteMoudle(null, "pyfile"));
            }
            finally { File.Delete(file); }
        }

        static object[,] Values(Excel.Worksheet sheet, string address) => Host.Ui(() =>
        {
            var a = (object[,])(object)sheet.Range[address].Value2;
            var r = new object[a.GetLength(0), a.GetLength(1)];
            for (int i = 0; i < a.GetLength(0); i++)
                for (int j = 0; j < a.GetLength(1); j++)
                    r[i, j] = a.GetValue(a.GetLowerBound(0) + i, a.GetLowerBound(1) + j);
            return r;
        });
    }
}
