using ADODB;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using MySql.Data.MySqlClient;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Data.OleDb;
using System.Dynamic;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Security.Cryptography;

namespace PelnoVia
{
    internal partial class PblcDBOPT
    {
    }
}
