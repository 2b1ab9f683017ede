/*
 * Plain data holders for seal business records and device seal reads. XS_API_Business and
 * XS_API_Business_Seal carry XML serializer attributes, which set the element names for a business
 * record and its list of seal images. SealApplyHelper keys XS_API_Business_Seal items by SealType
 * when it stores or shows seal images. XS_API_SealInfo holds the serial, user, project and seal
 * table filled by SealApplyHelper's seal-info readers, and XS_API_Search has the same shape.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;

namespace ValnoNo.Helper
{
    [Serializable]
    [XmlType("business")]
    public class XS_API_Business
    {
        /// <summary>
        /// The element name given here equals the property name, so the attribute does not change
        /// the serialized name.
        /// </summary>
        [XmlElement("projectname")]
        public string projectname { get; set; }
        public string businessid { get; set; }
        public string customername { get; set; }
        public string successtime { get; set; }
        public string bs_deadtime { get; set; }
        public string deadtime { get; set; }
        public string businesstype { get; set; }
        public string validtime { get; set; }
        public string fee { get; set; }
        public string customertype { get; set; }
        public string keysn { get; set; }
        public string typeofpeople { get; set; }
        public string contactor { get; set; }
        public string contactornum { get; set; }
        public string remark { get; set; }
        public string licensecode { get; set; }

        /// <summary>
        /// The seal list is written inside a wrapper element named Seals.
        /// </summary>
        [XmlArray("Seals")]
        public List<XS_API_Business_Seal> Seals { get; set; }

        public string istuiban { get; set; }
    }

    [Serializable]
    [XmlType("Seal")]
    public class XS_API_Business_Seal
    {
        public string SealName { get; set; }

        public string SealType { get; set; }

        public string DeadTime { get; set; }

        public string SealData { get; set; }
    }

    /// <summary>
    /// The sealinfo table is null unless the device returned non-empty seal XML, so callers must
    /// check it before reading rows.
    /// </summary>
    public class XS_API_SealInfo
    {
        public string serial { get; set; }
        public string username { get; set; }
        public string projectname { get; set; }
        public DataTable sealinfo { get; set; }
    }

    /// <summary>
    /// This class has the same four members as XS_API_SealInfo, with the same types.
    /// </summary>
    public class XS_API_Search
    {
        public string serial { get; set; }
        public string username { get; set; }
        public string projectname { get; set; }
        public DataTable sealinfo { get; set; }

    }
}
