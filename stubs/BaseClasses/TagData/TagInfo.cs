/*
 * Stand-in of the editor's tag (not the real editor). A driver keeps its address format to itself:
 * the tag file reads and writes a tag's address only through the hooks below.
 */
using System.Collections;

namespace BradeVel.BaseClasses.EditDriver.TagData
{
	public class TagInfo
	{
		public string Name = string.Empty;
		/// <summary>Base type code, or the number the tag file gave the tag's user type.</summary>
		public uint Type;
		public string TypeName = string.Empty;
		public string Comment = string.Empty;
		/// <summary>Index of the tag's address bytes in TagFile.AddressInfo.</summary>
		public uint Info1;
		/// <summary>Address bytes of a struct tag's members, in member order.</summary>
		public ArrayList MemberAddressInfo = new ArrayList();
		public bool UseUnicode;
		public bool HasComment;

		public TagInfo(bool UseUnicode)
		{
			this.UseUnicode = UseUnicode;
		}

		/// <summary>Marks whether the tag has a comment to store.</summary>
		public void SetCommentFlag()
		{
			HasComment = (Comment != null && Comment.Length != 0);
		}

		/// <summary>Reads the common values of a tag element; a driver adds its address.</summary>
		public virtual bool ImportHelper(Hashtable Attributes, ElementList Elements, out object addressInfo)
		{
			addressInfo = null;
			if (!Elements.Contains("NAME") || !Elements.Contains("TYPE"))
				return false;
			Name = XmlTagDataReader.GetValueFromElementData(Elements["NAME"]);
			TypeName = XmlTagDataReader.GetValueFromElementData(Elements["TYPE"]);
			Comment = Elements.Contains("COMMENT") ? XmlTagDataReader.GetValueFromElementData(Elements["COMMENT"]) : string.Empty;
			SetCommentFlag();
			return true;
		}

		/// <summary>Reads the address of the member element MemberKey of a struct tag.</summary>
		protected virtual bool ImportAdditionalMemInfo(XmlTagDataReader xmlReader, ElementList Elements, string MemberKey, out object addressInfo)
		{
			addressInfo = null;
			return false;
		}

		/// <summary>Writes an address, in the form ImportHelper reads it back.</summary>
		protected virtual void ExportAddressInfo(XmlTagDataWriter xmlWriter, object addressInfo)
		{
		}

		internal bool ImportMember(XmlTagDataReader xmlReader, ElementList Elements, string MemberKey, out object addressInfo)
		{
			return ImportAdditionalMemInfo(xmlReader, Elements, MemberKey, out addressInfo);
		}

		internal void ExportAddress(XmlTagDataWriter xmlWriter, object addressInfo)
		{
			ExportAddressInfo(xmlWriter, addressInfo);
		}
	}
}
