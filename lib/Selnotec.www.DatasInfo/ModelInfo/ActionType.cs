namespace Selnotec.www.DatasInfo.ModelInfo
{
    /// <summary>
    /// 营销活动的类型
    /// </summary>
    public enum ActionType
    {
        PointAuction
    }
}
