using System.Linq;
using PelnoVia;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    // Issue 16: the rules of the other-version helpers that can be checked on their own.
    public class OtherVersionTests
    {
        [Theory]
        [InlineData("11010519491231002X", true)]   // GB 11643's own example
        [InlineData("11010519491231002x", true)]
        [InlineData("320115197607217617", true)]
        [InlineData("320115197607217618", false)]  // wrong check digit
        [InlineData("320115197602307610", false)]  // 30 February
        [InlineData("990115197607217617", false)]  // no such province
        [InlineData("320115760721761", true)]      // 15 digits, born 1976-07-21
        [InlineData("32011576072176X", false)]
        [InlineData("3201151976072176", false)]
        [InlineData("", false)]
        public void CheckIDCard_follows_GB11643(string code, bool valid)
        {
            Assert.Equal(valid, SHARED.CheckIDCard(code));
        }

        [Fact]
        public void CheckChar_is_the_MOD_11_2_check_character()
        {
            Assert.Equal('X', SHARED.CheckChar("11010519491231002"));
            Assert.Equal('7', SHARED.CheckChar("32011519760721761"));
        }

        [Fact]
        public void District_lookup_falls_back_to_city_and_province()
        {
            var table = District.INNDistrict.DistrictTable();
            Assert.Equal("江宁区", District.INNDistrict.Find(table, "320115197607217617")["AreaName"]);
            Assert.Equal("南京市", District.INNDistrict.Find(table, "320199")["CityName"]);
            Assert.Equal("江苏省", District.INNDistrict.Find(table, "329999")["ProvinceName"]);
            Assert.Null(District.INNDistrict.Find(table, "990000"));
        }

        [Fact]
        public void Helpers_convert_as_named()
        {
            Assert.Equal(0, convert.toint(System.DBNull.Value));
            Assert.Equal(42, convert.toint(42L));
            Assert.Equal(3, convert.toint("2.5"));
            Assert.Equal(0, convert.toint("abc"));
            Assert.Equal(255 + 128 * 256 + 1 * 65536, CommonOP.ColorFromRGB(255, 128, 1));
            Assert.Equal(7, "07-21".inn(1, 1).inn());
            Assert.Equal("1976-07-21", "19760721".inn(a => $"{a.Take(4)}-{a.Skip(4).ToList().AddR("01", 2).ToText("", 0, 2)}-{a.Skip(6).ToText("", 0, 2)}"));
            Assert.Equal("1976-01-", "1976".inn(a => $"{a.Take(4)}-{a.Skip(4).ToList().AddR("01", 2).ToText("", 0, 2)}-{a.Skip(6).ToText("", 0, 2)}"));
        }

        [Fact]
        public void InnPblc_Query_finds_the_rows_of_a_range()
        {
            var excel = new Excel.Application();
            excel.Workbooks.Add();
            Excel.Worksheet sh = (Excel.Worksheet)excel.ActiveSheet;
            sh.Range["B2:C5"].Value2 = new object[,] { { "key", "val" }, { "a", 1.0 }, { "B", 2.0 }, { "b", 3.0 } };
            Excel.Range table = sh.Range["B2:C5"];
            Assert.Equal("B", InnPblc.GetArrayFromRange(table)[2][0]);
            object found = InnPblc.Query(table, new object[,] { { 1, '=', "b" } }, InnPblc.find_types.MUL_ROW_COORDINATES);
            var hits = ((InnPblc.QueryResult)found).ToList();
            Assert.Equal(new[] { 4, 5 }, hits.Select(h => h[0]).ToArray());
            Assert.All(hits, h => Assert.Equal(2, h[1]));
            Assert.Equal(4, ((InnPblc.QueryResult)found)[0][0]);
            object bigger = InnPblc.Query(table, new object[,] { { 2, '>', 1.5 } }, InnPblc.find_types.MUL_ROW_COORDINATES);
            // The header "val" counts too: as in Excel, text ranks above any number.
            Assert.Equal(new[] { 2, 4, 5 }, ((InnPblc.QueryResult)bigger).Select(h => h[0]).ToArray());
            object none = InnPblc.Query(table, new object[,] { { 1, '=', "zz" } }, InnPblc.find_types.MUL_ROW_COORDINATES);
            Assert.Equal(-1, ((InnPblc.QueryResult)none)[0][0]);
            Assert.Empty((System.Collections.Generic.List<int[]>)((InnPblc.QueryResult)none)[0][1]);
        }
    }
}
