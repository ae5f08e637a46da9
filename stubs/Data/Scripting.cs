// Stand-in for the Microsoft Scripting Runtime's Dictionary (COM, scrrun.dll), with the members the add-in
// calls: an insertion-ordered map of keys to values.
using System.Collections.Generic;
using System.Linq;

namespace Scripting
{
    public class Dictionary
    {
        private readonly List<object> keys = new List<object>();
        private readonly Dictionary<object, object> items = new Dictionary<object, object>();

        public int Count
        {
            get { return keys.Count; }
        }

        public dynamic get_Item(object Key)
        {
            object value;
            return items.TryGetValue(Key, out value) ? value : null;
        }

        public void set_Item(object Key, object pRetItem)
        {
            if (!items.ContainsKey(Key))
            {
                keys.Add(Key);
            }
            items[Key] = pRetItem;
        }

        public bool Exists(object Key)
        {
            return items.ContainsKey(Key);
        }

        public dynamic Keys()
        {
            return keys.ToArray();
        }

        public dynamic Items()
        {
            return keys.Select(k => items[k]).ToArray();
        }
    }
}
