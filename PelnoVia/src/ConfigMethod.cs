/*
 * Reads and writes application settings and a custom section of named database connection strings
 * through the shared configuration object PblcVar.cfg, saving the file after each change.
 * ConfigMethod holds the static helpers, while ConnSection, DBConnElementCollection and
 * DBConnElement define how the connection section maps to configuration XML. Each connection entry
 * is keyed by its data source joined directly to its connection name, and lookup, removal and the
 * collection's element key all depend on that joined string. After saving, a section can be
 * refreshed so later ConfigurationManager reads load the new values.
 */
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;

namespace PelnoVia
{
    internal class ConfigMethod
    {

        /* Appsettings配置方法 */
        public static void ReviseAppsetting(string Key, string Value, bool Refresh)
        {
            // Key must already exist in appSettings, because only an existing entry's value is
            // replaced and no new entry is created.
            PblcVar.cfg.AppSettings.Settings[Key].Value = Value;
            PblcVar.cfg.Save();
            // Refreshing is optional, and without it ConfigurationManager readers may keep the
            // appSettings values they loaded earlier.
            if (Refresh) { RefreshSection("appSettings"); }
        }

        public static string GetAppsetting(string Key)
        {
            // Returns null when Key is absent rather than throwing. Read from the saved configuration,
            // since Mono's ConfigurationManager keeps the values it read first despite RefreshSection.
            var setting = PblcVar.cfg.AppSettings.Settings[Key];
            return setting == null ? null : setting.Value;
        }

        public static void RefreshSection(string section)
        {
            // Makes the next ConfigurationManager read of this section load it again from disk
            // instead of from its cache.
            System.Configuration.ConfigurationManager.RefreshSection(section);
        }


        /* 自定义连接配置节方法 */
        public static ConnSection GetSection(string dataSource)
        {
            ConnSection section = new ConnSection();
            try
            {
                // A missing section gives null, and a section of another type makes the cast
                // throw, which is caught and also gives null.
                section = (ConnSection)PblcVar.cfg.Sections.Get(dataSource);
            }
            catch (Exception)
            {
                section = null;
            }
            return section;
        }

        public static DBConnElement GetDBConnElement(ConnSection section, string source, string cnnname)
        {
            DBConnElement element = null;
            // A linear scan that returns the first entry whose joined key matches, or null if none
            // does. The section must not be null. For example, source "ORA" with cnnname "Prod"
            // matches key "ORAProd".
            foreach (DBConnElement tmp in section.ElementCollection)
            {
                if (tmp.KeyName.Equals(source + cnnname))
                {
                    element = tmp;
                    break;
                }
            }
            return element;
        }

        public static void ReviseOraCnnElement(string SectionName, string dataSource, string cnnname, string connStr)
        {
            ConnSection section = GetSection(SectionName);
            DBConnElement element = GetDBConnElement(section, dataSource, cnnname);
            if (element != null)
            {
                // The old entry is removed and a fresh one is added, so all four attributes are
                // written anew instead of being edited in place.
                section.ElementCollection.Remove(dataSource + cnnname);
            }

            element = new DBConnElement();
            element.KeyName = dataSource + cnnname;
            element.DataSource = dataSource;
            element.ConnName = cnnname;
            element.ConnStr = connStr;
            section.ElementCollection.Add(element);
            // Saving writes the change to the file first, and the refresh then drops the cached
            // section so later reads see it.
            PblcVar.cfg.Save();
            RefreshSection(SectionName);
        }
    }


    public sealed class ConnSection :
         System.Configuration.ConfigurationSection
    {
        [ConfigurationProperty("ElementCollection",
                           IsRequired = true)]
        public DBConnElementCollection ElementCollection
        {
            get
            {
                return (DBConnElementCollection)this["ElementCollection"];
            }
        }
    }

    [ConfigurationCollection(typeof(DBConnElement),
                         AddItemName = "add",
                         RemoveItemName = "remove",
                         ClearItemsName = "clear",
                         CollectionType = ConfigurationElementCollectionType.BasicMap)]
    public sealed class DBConnElementCollection :
      System.Configuration.ConfigurationElementCollection
    {
        public DBConnElement this[string name]
        {
            get { return (DBConnElement)BaseGet(name); }
            set
            {
                // An entry must already exist under name, because the found element is edited in
                // place. KeyName is not copied since it is derived from DataSource and ConnName.
                DBConnElement element = (DBConnElement)BaseGet(name);
                element.DataSource = value.DataSource;
                element.ConnName = value.ConnName;
                element.ConnStr = value.ConnStr;
            }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new DBConnElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // Identity comes from the derived KeyName, so two entries with the same DataSource and
            // ConnName share one key.
            return ((DBConnElement)element).KeyName;
        }

        public void Add(DBConnElement setting)
        {
            this.BaseAdd(setting);
        }

        public void Clear()
        {
            this.BaseClear();
        }

        public ConfigurationElement Get(string keyName)
        {
            return this.BaseGet(keyName);
        }

        public void Remove(string keyName)
        {
            this.BaseRemove(keyName);
        }
    }

    public sealed class DBConnElement :
      ConfigurationElement
    {
        [ConfigurationProperty("KeyName", IsRequired = true)]
        public string KeyName
        {
            // The getter ignores the stored KeyName attribute and rebuilds the key from DataSource
            // and ConnName, so DataSource "ORA" with ConnName "Prod" gives "ORAProd". The setter
            // still stores the required attribute.
            get { return this["DataSource"].ToString() + this["ConnName"].ToString(); }
            set { this["KeyName"] = value; }
        }

        [ConfigurationProperty("DataSource", IsRequired = true)]
        public string DataSource
        {
            get { return this["DataSource"].ToString(); }
            set { this["DataSource"] = value; }
        }

        [ConfigurationProperty("ConnName", IsRequired = true)]
        public string ConnName
        {
            get { return this["ConnName"].ToString(); }
            set { this["ConnName"] = value; }

        }

        [ConfigurationProperty("ConnStr", IsRequired = true)]
        public string ConnStr
        {
            get { return this["ConnStr"].ToString(); }
            set { this["ConnStr"] = value; }
        }
    }
}
