/*
 * Stand-in of the editor's tag file (not the real editor): data types, tags and their address
 * bytes, kept in memory and saved and loaded as an XML tag data file:
 *   <root> <TagFileInformation> Name, Model, and what the driver adds (ExportTagFileInformation)
 *          <DataTypes> <DataType> Name, Type, Size, Member1.. (Name, Type)
 *          <Tags> <Tag> Name, Type, Comment, the driver's address, Member1.. (the driver's address)
 * A driver turns its address bytes into what it writes, and back, through the hooks
 * AddressInfoToObject and ObjectToAddressInfo.
 */
using System;
using System.Collections;
using System.Globalization;

namespace BradeVel.BaseClasses.EditDriver.TagData
{
	public class TagFile
	{
		public enum OverWriteMode { OverWrite, Keep }

		/// <summary>Root element of an XML tag data file.</summary>
		public const string ROOT_ELEMENT = "GP-ProEx_TagData";
		/// <summary>Size of a tag file without data types and tags, in bytes.</summary>
		public const uint HEADER_SIZE = 168;
		/// <summary>Number of the first user data type (see GetDataTypeNo).</summary>
		public const uint USER_TYPE_NO = 0x100;

		public ushort Model;
		public string Name = string.Empty;
		public bool UseUnicode;
		public TagDataList DataTypes = new TagDataList();
		/// <summary>The tags (TagInfo).</summary>
		public ArrayList Tags = new ArrayList();
		/// <summary>Address bytes (byte[]), indexed by a tag's Info1.</summary>
		public ArrayList AddressInfo = new ArrayList();

		public TagFile(bool UseUnicode)
		{
			this.UseUnicode = UseUnicode;
		}

		public virtual TagDataType NewTagDataTypeHelper()
		{
			return new TagDataType();
		}

		public virtual TagInfo NewTagInfoHelper()
		{
			return new TagInfo(UseUnicode);
		}

		public int GetAddressInfoSize()
		{
			return 8;
		}

		public bool IsBaseDataType(uint id)
		{
			return TagDataType.IsBaseType(id);
		}

		/// <summary>Type code of a base type name, else USER_TYPE_NO + position of the user type; 0 if unknown.</summary>
		public uint GetDataTypeNo(string name)
		{
			foreach (TagDataType.TypeID id in Enum.GetValues(typeof(TagDataType.TypeID)))
			{
				if (string.Compare(id.ToString(), name, true) == 0)
					return (uint)id;
			}
			for (int i = 0; i < DataTypes.Count; i++)
			{
				if (string.Compare(((TagDataType)DataTypes[i]).Name, name, true) == 0)
					return USER_TYPE_NO + (uint)i;
			}
			return 0;
		}

		public uint AddTagDataType(TagDataType type, bool OverWrite)
		{
			TagDataType old = DataTypes[type.Name];
			if (old != null)
			{
				if (!OverWrite)
					return TagDef.ERR_DATATYPE_EXISTS;
				DataTypes[DataTypes.IndexOf(old)] = type;
				return 0;
			}
			DataTypes.Add(type);
			return 0;
		}

		public void RemoveDataType(string name)
		{
			TagDataType type = DataTypes[name];
			if (type != null)
				DataTypes.Remove(type);
		}

		/// <summary>Index of the tag called name, or -1.</summary>
		public int FindTag(string name)
		{
			for (int i = 0; i < Tags.Count; i++)
			{
				if (((TagInfo)Tags[i]).Name == name)
					return i;
			}
			return -1;
		}

		/// <summary>Adds a tag with its address bytes, or puts it in the place of Replace.</summary>
		public uint AddTag(TagInfo Tag, byte[] Address, TagInfo Replace)
		{
			if (Tag.Name == null || Tag.Name.Length == 0)
				return TagDef.ERR_NO_NAME;
			int same = FindTag(Tag.Name);
			if (same >= 0 && Tags[same] != Replace)
				return TagDef.ERR_TAG_EXISTS;
			int index = (Replace == null) ? -1 : Tags.IndexOf(Replace);
			if (index >= 0)
			{
				Tag.Info1 = Replace.Info1;
				AddressInfo[(int)Tag.Info1] = Address;
				Tags[index] = Tag;
				return 0;
			}
			Tag.Info1 = (uint)AddressInfo.Add(Address);
			Tags.Add(Tag);
			return 0;
		}

		public void RemoveTag(TagInfo Tag)
		{
			Tags.Remove(Tag);
			AddressInfo[(int)Tag.Info1] = null;
		}

		/// <summary>Size of the file's content in bytes.</summary>
		public uint GetSize()
		{
			uint size = HEADER_SIZE;
			foreach (TagDataType type in DataTypes)
				size += 32 + TextSize(type.Name) + 16 * (uint)type.Members.Count;
			foreach (TagInfo tag in Tags)
			{
				size += 16 + TextSize(tag.Name) + (uint)GetAddressInfoSize() * (1 + (uint)tag.MemberAddressInfo.Count);
				if (tag.HasComment)
					size += TextSize(tag.Comment);
			}
			return size;
		}

		private uint TextSize(string text)
		{
			return (uint)text.Length * (UseUnicode ? 2u : 1u);
		}

		/// <summary>A tag's address as the driver writes it.</summary>
		public string GetAddressText(TagInfo Tag)
		{
			object address = AddressInfoToObject(Tag, (byte[])AddressInfo[(int)Tag.Info1]);
			return address == null ? string.Empty : address.ToString();
		}

		/// <summary>Writes the driver's description of the file inside TagFileInformation.</summary>
		protected virtual void ExportTagFileInformation(XmlTagDataWriter xmlWriter)
		{
		}

		/// <summary>What a tag's address is written as; the plain bytes in hex here.</summary>
		protected virtual object AddressInfoToObject(TagInfo Tag, byte[] Info)
		{
			return BitConverter.ToString(Info);
		}

		/// <summary>Address bytes from what AddressInfoToObject gave; null if it is no address.</summary>
		protected virtual byte[] ObjectToAddressInfo(TagInfo Tag, object Info)
		{
			string[] hex = ((string)Info).Split('-');
			byte[] bytes = new byte[hex.Length];
			for (int i = 0; i < hex.Length; i++)
				bytes[i] = byte.Parse(hex[i], NumberStyles.HexNumber);
			return bytes;
		}

		public void Save(string path)
		{
			XmlTagDataWriter w = new XmlTagDataWriter(path);
			try
			{
				w.WriteStartElement(ROOT_ELEMENT);
				w.WriteStartElement("TagFileInformation");
				w.WriteElementString("Name", Name);
				w.WriteElementString("Model", Model.ToString());
				ExportTagFileInformation(w);
				w.WriteEndElement();
				w.WriteStartElement("DataTypes");
				foreach (TagDataType type in DataTypes)
				{
					w.WriteStartElement("DataType");
					w.WriteElementString("Name", type.Name);
					w.WriteElementString("Type", type.Type.ToString());
					w.WriteElementString("Size", type.DataSize.ToString());
					for (int i = 0; i < type.Members.Count; i++)
					{
						TagInfo member = (TagInfo)type.Members[i];
						w.WriteStartElement("Member" + (i + 1));
						w.WriteElementString("Name", member.Name);
						w.WriteElementString("Type", member.TypeName);
						w.WriteEndElement();
					}
					w.WriteEndElement();
				}
				w.WriteEndElement();
				w.WriteStartElement("Tags");
				foreach (TagInfo tag in Tags)
				{
					w.WriteStartElement("Tag");
					w.WriteElementString("Name", tag.Name);
					w.WriteElementString("Type", tag.TypeName);
					if (tag.HasComment)
						w.WriteElementString("Comment", tag.Comment);
					tag.ExportAddress(w, AddressInfoToObject(tag, (byte[])AddressInfo[(int)tag.Info1]));
					TagDataType type = DataTypes[tag.TypeName];
					for (int i = 0; i < tag.MemberAddressInfo.Count; i++)
					{
						w.WriteStartElement("Member" + (i + 1));
						tag.ExportAddress(w, AddressInfoToObject((TagInfo)type.Members[i], (byte[])tag.MemberAddressInfo[i]));
						w.WriteEndElement();
					}
					w.WriteEndElement();
				}
				w.WriteEndElement();
				w.WriteEndElement();
			}
			finally
			{
				w.Close();
			}
		}

		/// <summary>
		/// Reads a file that Save wrote; a tag the driver can't read fails the load. A file without
		/// Model keeps the file's model as it was.
		/// </summary>
		public void Load(string path)
		{
			XmlTagDataReader r = new XmlTagDataReader(path);
			try
			{
				while (r.GetNextElement())
				{
					string element = r.Name;
					if (element != "TagFileInformation" && element != "DataType" && element != "Tag")
						continue;
					Hashtable attributes = new Hashtable();
					ElementList elements = new ElementList();
					r.ImportValue(attributes, elements, "", element);
					if (element == "TagFileInformation")
					{
						Name = XmlTagDataReader.GetValueFromElementData(elements["NAME"]);
						if (elements.Contains("MODEL"))
							Model = ushort.Parse(XmlTagDataReader.GetValueFromElementData(elements["MODEL"]));
					}
					else if (element == "DataType")
						LoadDataType(elements);
					else
						LoadTag(r, attributes, elements);
				}
			}
			finally
			{
				r.Close();
			}
		}

		private void LoadDataType(ElementList elements)
		{
			TagDataType type = NewTagDataTypeHelper();
			type.Name = XmlTagDataReader.GetValueFromElementData(elements["NAME"]);
			type.Type = uint.Parse(XmlTagDataReader.GetValueFromElementData(elements["TYPE"]));
			type.DataSize = uint.Parse(XmlTagDataReader.GetValueFromElementData(elements["SIZE"]));
			for (int i = 1; elements.Contains("MEMBER" + i + "/NAME"); i++)
			{
				TagInfo member = NewTagInfoHelper();
				member.Name = XmlTagDataReader.GetValueFromElementData(elements["MEMBER" + i + "/NAME"]);
				member.TypeName = XmlTagDataReader.GetValueFromElementData(elements["MEMBER" + i + "/TYPE"]);
				member.Type = GetDataTypeNo(member.TypeName);
				type.Members.Add(member);
			}
			AddTagDataType(type, true);
		}

		private void LoadTag(XmlTagDataReader r, Hashtable attributes, ElementList elements)
		{
			TagInfo tag = NewTagInfoHelper();
			object address;
			if (!tag.ImportHelper(attributes, elements, out address))
				throw new FormatException("unreadable tag");
			tag.Type = GetDataTypeNo(tag.TypeName);
			byte[] bytes = ObjectToAddressInfo(tag, address);
			TagDataType type = DataTypes[tag.TypeName];
			for (int i = 0; type != null && i < type.Members.Count; i++)
			{
				if (!tag.ImportMember(r, elements, "Member" + (i + 1), out address))
					throw new FormatException("unreadable member of tag " + tag.Name);
				tag.MemberAddressInfo.Add(ObjectToAddressInfo((TagInfo)type.Members[i], address));
			}
			if (bytes == null || tag.MemberAddressInfo.Contains(null))
				throw new FormatException("unreadable address of tag " + tag.Name);
			uint error = AddTag(tag, bytes, null);
			if (error != 0)
				throw new FormatException(TagDef.GetString("MSG_ERROR_TAG_EXISTS") + " " + tag.Name);
		}
	}
}
