// Stand-in for the CAD host's XML helpers (CXML_XMLHelper): not the maker's code, only the members
// that the window tool calls, written from its callers (see shared/HOST.md).
using System;
using System.Collections.Generic;
using System.Xml;

namespace CXML_XMLHelper
{
    public enum WallType
    {
        Normal,
        AboveDoorHole,
    }

    public static class XMLHelper
    {
        /// <summary>Reads the attribute into value, only when the element has it.</summary>
        public static void New_GetXmlAttract<T>(XmlElement element, string name, ref T value)
        {
            if (element != null && element.HasAttribute(name))
            {
                value = (T)Convert.ChangeType(element.GetAttribute(name), typeof(T));
            }
        }

        /// <summary>Writes the object's extra key/value group named key as a child "OtherData".</summary>
        public static void New_SetOtherData(XmlElement node, string key, Dictionary<string, Dictionary<string, string>> infos)
        {
            if (!infos.ContainsKey(key))
            {
                return;
            }
            XmlElement other = node.OwnerDocument.CreateElement("OtherData");
            foreach (KeyValuePair<string, string> item in infos[key])
            {
                other.SetAttribute(item.Key, item.Value);
            }
            node.AppendChild(other);
        }

        public static Dictionary<string, string> New_GetOtherData(XmlElement node)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            XmlElement other = (XmlElement)node.SelectSingleNode("OtherData");
            if (other != null)
            {
                foreach (XmlAttribute attribute in other.Attributes)
                {
                    data[attribute.Name] = attribute.Value;
                }
            }
            return data;
        }

        /// <summary>Keeps a group read back by New_GetOtherData under key.</summary>
        public static void New_GetOtherDatas(Dictionary<string, Dictionary<string, string>> infos, string key, Dictionary<string, string> data)
        {
            if (data.Count > 0)
            {
                infos[key] = data;
            }
        }

        /// <summary>Finds "key=value" among the items and reads its value.</summary>
        public static void Get_SplicString<T>(string[] items, string key, char separator, ref T value)
        {
            foreach (string item in items)
            {
                string[] pair = item.Split(new[] { separator }, 2);
                if (pair.Length == 2 && pair[0].Trim() == key)
                {
                    value = (T)Convert.ChangeType(pair[1], typeof(T));
                    return;
                }
            }
        }
    }
}
