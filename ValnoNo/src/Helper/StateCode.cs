namespace ValnoNo.Helper
{
    /// <summary>
    /// 业务状态
    /// </summary>
    public enum StateCode
    {
        发放成功 = 4,
        业务受理 = 30
    }
}
