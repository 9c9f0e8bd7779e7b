namespace ECApi.CalneLia.Entities
{
    /// <summary>
    /// 货品类型: the names match the GoodsType column of the goods rows.
    /// </summary>
    public enum GoodsType
    {
        提货券
    }
}
