/*
 * Reads and writes the settings file at Global._xmlpath, looking only at nodes two levels below
 * the root. SetxmlValues loads the file, has UpdateXml overwrite the matching setting and save,
 * then reloads through LoadXmlValues so Global._language matches the saved file.
 */
using System;
using System.Xml;

namespace Log4shellScanner.Class
{
    public static class XmlFunctions
    {

        /// <summary>
        /// Every grandchild named nodeName is overwritten, and the file is saved to path even when
        /// none matched.
        /// </summary>
        public static void UpdateXml(XmlDocument doc, string nodeName, string value, string path)
        {
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                foreach (XmlNode childnode in node)
                {
                    if (childnode.Name == nodeName)
                    {
                        childnode.InnerText = value;
                    }
                }
            }
            //Save the document
            doc.Save(path);
        }

        public static void LoadXmlValues()
        {
            // Any load failure, such as a missing or malformed file, is swallowed and leaves
            // Global._language as it was.
            try
            {
                XmlDocument doc = new XmlDocument();
                // A null resolver keeps the loader from fetching external resources.
                doc.XmlResolver = null;
                doc.Load(Global._xmlpath);
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    // read inner xml values
                    foreach (XmlNode childnode in node)
                    {
                        if (childnode.Name == "language")
                        {
                            Global._language = childnode.InnerText;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public static void SetxmlValues(string nodeName, string value)
        {
            //Create xml document 
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            //Load the document
            doc.Load(Global._xmlpath);
            //Set the XmlNode value
            UpdateXml(doc, nodeName, value, Global._xmlpath);

            //Load new values in global class
            LoadXmlValues();
        }


    }
}
