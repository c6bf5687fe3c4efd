/*
 * Loads a zone description from an XML file into an XmlDataDocument and answers lookups against
 * its root element. The constructor parses the file, then reads vision and area from child
 * elements of the root. Most getters scan a run of same-named sibling elements by following
 * NextSibling until the name changes. Most lookups catch exceptions, print them to the console and
 * return a fallback of 0, null or "-". If loading fails before zi is set, zi stays null, so every
 * lookup that reads zi lands in its catch and returns its fallback.
 */
using System;
using System.Xml;
using System.Drawing;

namespace MutaGui
{
    public class ZoneInfo: XmlDataDocument
    {
        /// <summary>
        /// Root element of the loaded document; null until SetupXml has loaded the file.
        /// </summary>
        private XmlElement zi;
        public int vision;
        public Rectangle area;
        /** Constructor */
        public ZoneInfo(string xmlFile)
        {
            vision = 0;
            zi = null;
            // A missing file, malformed XML or a missing or non-numeric child is printed and
            // swallowed. Fields set before the failure keep their values: zi is assigned before
            // Vision is parsed, so a bad Vision leaves zi usable and vision at 0.
            try
            {
                SetupXml(xmlFile);
            }
            catch (Exception e)
            {
                Console.WriteLine("{0} Exception caught.", e);
            }
            
        }
        private void SetupXml(string xmlFile)
        {
            using (System.IO.FileStream stream = System.IO.File.OpenRead(xmlFile))
            {
                Load(stream);
            }
            zi = DocumentElement;
            vision = int.Parse(zi["Vision"].InnerText);
            area = new Rectangle(int.Parse(zi["X"].InnerText), int.Parse(zi["Y"].InnerText),
                int.Parse(zi["Width"].InnerText), int.Parse(zi["Height"].InnerText));
        }
        /// <summary>
        /// Returns the number in the nr-th consecutive "id" child, counting from zero. For ids 4, 7
        /// and 9, nr = 2 returns 9. A negative nr, or an nr past the run, returns 0.
        /// </summary>
        public int GetAreaID(XmlNode area, int nr)
        {
            try
            {
                XmlNode node = area["id"];
                if (node != null)
                {
                    string name = node.LocalName;
                    // Only the contiguous run starting at the first match is searched; same-named
                    // elements after a differently named sibling are never reached.
                    while (node != null && node.LocalName == name)
                    {
                        if (nr == 0)
                            return int.Parse(node.InnerText);
                        nr--;
                        node = node.NextSibling;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("{0} Exception caught.", e);
            }
            return 0;
        }
        public XmlNode GetArea(int x, int y)
        {
            try
            {
                XmlNode node = zi["Area"];
                if (node != null)
                {
                    string name = node.LocalName;
                    while (node != null && node.LocalName == name)
                    {
                        // An Area without x or y throws, which ends the search with null even if a
                        // later Area would match.
                        if (int.Parse(node["x"].InnerText) == x
                            && int.Parse(node["y"].InnerText) == y)
                            return node;
                        node = node.NextSibling;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("{0} Exception caught.", e);
            }
            return null;
        }
        public string GetAP()
        {
            try
            {
                return zi["AP"].InnerText;
            }
            catch (Exception e)
            {
                Console.WriteLine("{0} Exception caught.", e);
            }
            return "-";
        }
        public XmlNode GetInfo(int id)
        {
            try
            {
                XmlNode node = zi["INFO"];
                if (node != null)
                {
                    string name = node.LocalName;
                    while (node != null && node.LocalName == name)
                    {
                        if (int.Parse(node["ID"].InnerText) == id)
                            return node;
                        node = node.NextSibling;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("{0} Exception caught.", e);
            }
            return null;
        }
        public XmlNode GetAction()
        {
            try
            {
                // Only the first PlayerAction under ActionList is returned.
                return zi["ActionList"]["PlayerAction"];
            }
            catch (Exception e)
            {
                Console.WriteLine("{0} Exception caught.", e);
            }
            return null;
        }
        public XmlNode GetEvent(int id)
        {
            try
            {
                XmlNode node = zi["EventLog"]["Event"];
                if (node != null)
                {
                    string name = node.LocalName;
                    while (node != null && node.LocalName == name)
                    {
                        if (int.Parse(node["ID"].InnerText) == id)
                            return node;
                        node = node.NextSibling;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("{0} Exception caught.", e);
            }
            return null;
        }

        /// <summary>
        /// Returns 0 both when no INFO matches and when Type reads 0. This method has no catch, so
        /// a missing or non-numeric Type throws to the caller.
        /// </summary>
        public int GetIDType(int id)
        {
            XmlNode info = GetInfo(id);
            if (info != null)
                return int.Parse(info["Type"].InnerText);
            return 0;
        }
    }
}
