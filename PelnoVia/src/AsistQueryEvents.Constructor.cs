/*
 * Gives the AsistQueryEvents class a public parameterless constructor whose body is empty and does
 * no initialization.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Net.Http;
using System.Windows.Forms;
using HtmlAgilityPack;
using System.Data.SqlClient;


namespace PelnoVia
{
    internal partial class AsistQueryEvents
    {

        public AsistQueryEvents()
        {

        }


    }
}
