// Stand-in for Mono.Xml.SecurityParser (Unity's runtime): reads an XML text into a
// System.Security.SecurityElement tree, parsed with System.Xml.
using System.Security;
using System.Xml;

namespace Mono.Xml
{
	public class SecurityParser
	{
		SecurityElement root;

		public void LoadXml(string xml)
		{
			XmlDocument doc = new XmlDocument { XmlResolver = null };
			doc.LoadXml(xml);
			root = Convert(doc.DocumentElement);
		}

		public SecurityElement ToXml() { return root; }

		static SecurityElement Convert(XmlElement e)
		{
			SecurityElement s = new SecurityElement(e.Name);
			foreach (XmlAttribute a in e.Attributes)
			{
				s.AddAttribute(a.Name, SecurityElement.Escape(a.Value));
			}
			foreach (XmlNode n in e.ChildNodes)
			{
				if (n is XmlElement child)
				{
					s.AddChild(Convert(child));
				}
			}
			return s;
		}
	}
}
