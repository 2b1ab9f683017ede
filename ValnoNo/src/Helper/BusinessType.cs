/*
 * Business type enumeration numbered 1 through 5, leaving 0 without a name.
 */
namespace ValnoNo.Helper
{
    /// <summary>
    /// 业务类型
    /// </summary>
    public enum BusinessType
    {
        签章新办 = 1,
        签章补办 = 2,
        签章年审 = 3,
        变更名称 = 4,
        变更签章 = 5
    }
}
