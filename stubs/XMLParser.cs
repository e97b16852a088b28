// Stand-in for the lightweight XMLParser helper (XMLParser, XMLNode, XMLNodeList): the parsing is handed to System.Xml.
using System.Collections;
using System.Text;
using System.Xml;

public class XMLParser
{
	// The root node holds the document element's list under its tag name.
	public XMLNode Parse(string content)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(content.TrimStart('\uFEFF'));
		XMLNode root = new XMLNode();
		add(root, doc.DocumentElement);
		return root;
	}

	// Element children as XMLNodeList under their tag, attributes under "@name", text under "_text".
	private static void add(XMLNode parent, XmlElement e)
	{
		XMLNode node = new XMLNode();
		StringBuilder text = new StringBuilder();
		foreach (XmlAttribute a in e.Attributes) node["@" + a.Name] = a.Value;
		foreach (XmlNode child in e.ChildNodes)
		{
			if (child is XmlElement) add(node, (XmlElement)child);
			else if (child is XmlText || child is XmlCDataSection) text.Append(child.Value);
		}
		node["_text"] = text.ToString().Trim();
		XMLNodeList list = parent.GetNodeList(e.Name);
		if (list == null)
		{
			list = new XMLNodeList();
			parent[e.Name] = list;
		}
		list.Add(node);
	}
}

public class XMLNode : Hashtable
{
	public XMLNodeList GetNodeList(string name)
	{
		return this[name] as XMLNodeList;
	}

	public string GetValue(string name)
	{
		return this[name] as string;
	}
}

public class XMLNodeList : ArrayList
{
}
