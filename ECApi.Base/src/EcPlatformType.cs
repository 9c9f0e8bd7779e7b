/*
 * Platform types as explicit integer codes, which stay fixed if members are reordered; 6 and 7 are
 * unassigned.
 */
namespace ECApi.Base
{
    public enum EcPlatformType
    {
        无电商 = 0,
        管易=1,
        聚水潭 = 2,
        百胜E3=3,
        悦舍WMS=4,
        用友 = 5, 
        金蝶星空云 = 8,
        有赞=9,
        淘宝 = 10,
        THJ = 11

    }
}
