/*
 * Stand-in of the editor's XML tag data reader and writer (not the real editor), over System.Xml.
 * Element values are collected into an ElementList under upper-case keys: the path below the
 * element being read, e.g. "NAME" or "MEMBER1/ADDRESS".
 */
using System.Collections;
using System.Text;
using System.Xml;

namespace BradeVel.BaseClasses.EditDriver.TagData
{
	/// <summary>Element values by upper-case path.</summary>
	public class ElementList : Hashtable
	{
	}

	public class XmlTagDataReader
	{
		private XmlTextReader _reader;
		/// <summary>True while the node that Read moved to has not been handed out yet.</summary>
		private bool _fresh;

		public XmlTagDataReader(string path)
		{
			_reader = new XmlTextReader(path);
			_reader.WhitespaceHandling = WhitespaceHandling.None;
		}

		public string Name
		{
			get { return _reader.Name; }
		}

		public bool Read()
		{
			_fresh = _reader.Read();
			return _fresh;
		}

		/// <summary>Moves to the next start element; false at the end of the file.</summary>
		public bool GetNextElement()
		{
			return GetNextElement(null);
		}

		/// <summary>Moves to the next start element before the end of Parent.</summary>
		public bool GetNextElement(string Parent)
		{
			if (_fresh && _reader.NodeType == XmlNodeType.Element)
			{
				_fresh = false;
				return true;
			}
			_fresh = false;
			while (_reader.Read())
			{
				if (_reader.NodeType == XmlNodeType.Element)
					return true;
				if (Parent != null && _reader.NodeType == XmlNodeType.EndElement && _reader.Name == Parent)
					return false;
			}
			return false;
		}

		/// <summary>Moves to the end of the element Name (at once for an empty element).</summary>
		public void FindEndElement(string Name)
		{
			_fresh = false;
			if (_reader.NodeType == XmlNodeType.Element && _reader.Name == Name && _reader.IsEmptyElement)
				return;
			while (!(_reader.NodeType == XmlNodeType.EndElement && _reader.Name == Name))
			{
				if (!_reader.Read())
					return;
			}
		}

		/// <summary>
		/// Reads the current element up to its end tag EndElement: its attributes into Attributes and
		/// the values of the elements inside into Elements, keyed Prefix + path in upper case.
		/// </summary>
		public void ImportValue(Hashtable Attributes, ElementList Elements, string Prefix, string EndElement)
		{
			_fresh = false;
			if (_reader.MoveToFirstAttribute())
			{
				do
				{
					Attributes[_reader.Name.ToUpper()] = _reader.Value;
				} while (_reader.MoveToNextAttribute());
				_reader.MoveToElement();
			}
			if (_reader.IsEmptyElement)
				return;
			ArrayList path = new ArrayList();
			while (_reader.Read())
			{
				if (_reader.NodeType == XmlNodeType.Element)
				{
					path.Add(_reader.Name.ToUpper());
					string key = Prefix.ToUpper() + string.Join("/", (string[])path.ToArray(typeof(string)));
					if (_reader.IsEmptyElement)
					{
						Elements[key] = string.Empty;
						path.RemoveAt(path.Count - 1);
					}
					else if (!Elements.Contains(key))
						Elements[key] = string.Empty;
				}
				else if (_reader.NodeType == XmlNodeType.Text || _reader.NodeType == XmlNodeType.CDATA)
				{
					string key = Prefix.ToUpper() + string.Join("/", (string[])path.ToArray(typeof(string)));
					Elements[key] = _reader.Value;
				}
				else if (_reader.NodeType == XmlNodeType.EndElement)
				{
					if (path.Count == 0 && _reader.Name == EndElement)
						return;
					path.RemoveAt(path.Count - 1);
				}
			}
		}

		public static string GetValueFromElementData(object Data)
		{
			return Data as string;
		}

		public void Close()
		{
			_reader.Close();
		}
	}

	public class XmlTagDataWriter
	{
		private XmlTextWriter _writer;

		public XmlTagDataWriter(string path)
		{
			_writer = new XmlTextWriter(path, Encoding.UTF8);
			_writer.Formatting = Formatting.Indented;
			_writer.WriteStartDocument();
		}

		public void WriteStartElement(string Name)
		{
			_writer.WriteStartElement(Name);
		}

		public void WriteEndElement()
		{
			_writer.WriteEndElement();
		}

		/// <summary>Writes &lt;Name&gt;Value&lt;/Name&gt;; a null value gives an empty element.</summary>
		public void WriteElementString(string Name, string Value)
		{
			_writer.WriteElementString(Name, Value == null ? string.Empty : Value);
		}

		public void Close()
		{
			_writer.WriteEndDocument();
			_writer.Close();
		}
	}
}
