using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace M_Model
{
    /// <summary>A hot key kept as XML text in a settings node.</summary>
    public static class ModelHelper
    {
        /// <summary>The hot key a node holds; a missing or empty node gives an unset one.</summary>
        public static object GetModel(XmlNode node)
        {
            if (node == null || string.IsNullOrWhiteSpace(node.InnerText))
            {
                return new M_HotKey();
            }
            using (StringReader reader = new StringReader(node.InnerText))
            {
                return new XmlSerializer(typeof(M_HotKey)).Deserialize(reader);
            }
        }

        public static string CreateXml(object model)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(model.GetType()).Serialize(writer, model);
                return writer.ToString();
            }
        }
    }
}
