/*
 * Stores each tag's address as the plain string of an Address element, both for tags and for
 * structure members. ImportHelper lets the base class read the common data first and then requires
 * Address. ImportAdditionalMemInfo reads a member's address from a key made of the member path.
 * ExportAddressInfo writes the string back. BackupInfo saves Info1 in one slot and can restore it.
 */
using System;
using System.Collections;
using BradeVel.BaseClasses.EditDriver.TagData;

namespace BradeVel.Drivers.SIE_MPID.TagData
{
	/// <summary>
	/// SIE_MPID_TagInfo ¤Ï¤Ý¹¹²¢ î¿ÄûôÌêÜ½è
	/// </summary>
	public class SIE_MPID_TagInfo : TagInfo
	{
		/// <summary>
		/// ÞòÌñÔ´ó»Ä¤¯ ï·ÎëÛÞ­¤ü¤ç·¤½Àó¹öô¤Ï¤ï¤¦ô¨²­ÖÆ¤½ñÞèÉó¸¦
		/// </summary>
		public const string TAG_ADDRESS_ELEMENT  = "Address";

		/// <summary>
		/// TagInfo ¤Îà¤òÛ÷°¤¤¿Ñà¤Î¤üï¹¤Ï¤´ÄÀêíØùË¹·¤Ä¤¯¤À¿¤¡£
		/// </summary>
		/// <param name="UseUnicode"></param>
		public SIE_MPID_TagInfo(bool UseUnicode)
			:base(UseUnicode)
		{
		}

		/// <summary>
		/// ÅýÎêÄöôÌêÜ½è ÆÜ·©±¢ó³öÈğö¤½«¤ä¤ò¨¤ä Ñ¾¼´ ¤ƒ¤¹öÎ¹âë¤ò¼´»·ñÝ­¤Á¤Î¤ºÓñ·¤ê·¤°Àó¹ö ý²¯ÞíÔ´Þìó¢º´
		/// </summary>
		/// <param name="Attributes"></param>
		/// <param name="Elements"></param>
		/// <param name="addressInfo"></param>
		/// <returns></returns>
		public override bool ImportHelper(Hashtable Attributes, ElementList Elements, out object addressInfo)
		{
			addressInfo = null;
			// The base class must succeed first; a tag without an Address element is then still
			// rejected.
			if ( ! base.ImportHelper(Attributes, Elements, out addressInfo) )
				return false;

			if ( ! Elements.Contains(TAG_ADDRESS_ELEMENT.ToUpper()) )
				return false;

			// The address is stored as the element's string value, the same type ExportAddressInfo
			// writes back.
			addressInfo = XmlTagDataReader.GetValueFromElementData(Elements[TAG_ADDRESS_ELEMENT.ToUpper()]);
			return true;
		}

		/// <summary>
		/// ÅýÎêÄöôÌêÜ½è ñÔâï·ÛÎàúñÅýÎêÄöôÌêÜ½èÆÜ·©±¢ó³Àó¶òì¤Ä öÎ¤·Ï¼
		/// </summary>
		/// <param name="xmlReader"></param>
		/// <param name="Elements"></param>
		/// <param name="MemberKey"></param>
		/// <param name="addressInfo"></param>
		/// <returns></returns>
		protected override bool ImportAdditionalMemInfo(XmlTagDataReader xmlReader, ElementList Elements, string MemberKey,
			out object addressInfo)
		{
			addressInfo = null;
			// Example: MemberKey "Member1" gives the key "MEMBER1/ADDRESS" once upper-cased.
			string strKey = MemberKey + "/" + TAG_ADDRESS_ELEMENT;
			if ( ! Elements.Contains(strKey.ToUpper()) )
				return false;

			addressInfo = XmlTagDataReader.GetValueFromElementData(Elements[strKey.ToUpper()]);
			return true;
		}

		/// <summary>
		/// ÅýÎêÄöôÌêÜ½è öÎ¤·Ï¼¤¢è÷ÚÎñóÎìÀó¹öô¤Ï¤ï¤¦ô¨²­ÖÆ		/// </summary>
		/// <param name="xmlWriter"></param>
		/// <param name="addressInfo"></param>
		protected override void ExportAddressInfo(XmlTagDataWriter xmlWriter, object addressInfo)
		{
			// Writes null for addressInfo that is not a string, because of the as cast.
			xmlWriter.WriteElementString(TAG_ADDRESS_ELEMENT, addressInfo as string);
		}

        /// <summary>
        /// A single backup slot for Info1; each backup overwrites it, and a restore before any
        /// backup sets Info1 to 0.
        /// </summary>
        private UInt32 m_Info1_backup;

		/// <summary>
		/// í°÷ñ¤ÖëôÌ¿¤¤¥¿¹¡£
		/// </summary>
        public void BackupInfo(bool restore)
        {
            // true copies the saved value back into Info1; false saves the current Info1.
            if (restore)
            {
                this.Info1 = this.m_Info1_backup;
            }
            else
            {
                this.m_Info1_backup = this.Info1;
            }

        }
	}
}
