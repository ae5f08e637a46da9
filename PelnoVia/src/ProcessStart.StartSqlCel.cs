namespace PelnoVia
{
    partial class ProcessStart
    {
        /// <summary>
        /// 帮助文档：帮助页面在产品网站上，与 StartQuaviMex 打开同一地址；失败时同样以消息框提示。
        /// </summary>
        public static void StartSqlCel()
        {
            StartQuaviMex();
        }
    }
}
