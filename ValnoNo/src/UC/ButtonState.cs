/*
 * Button states numbered 0 to 2, so an unset value defaults to Test.
 */
namespace ValnoNo.UC
{
    /// <summary>
    /// 按钮状态
    /// </summary>
    public enum ButtonState
    {
        Test = 0,
        Repair = 1,
        Retest = 2
    }
}
