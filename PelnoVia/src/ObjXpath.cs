namespace PelnoVia
{
    public class ObjXpath
    {
        public int id { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
