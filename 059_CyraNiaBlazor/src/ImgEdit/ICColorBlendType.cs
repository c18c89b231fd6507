/*
 * Names five color blend modes with no explicit values, so Add is 0 and AscendingOrder is 4.
 */
namespace CyraNia.Blazor.ImgEdit
{
    public enum ICColorBlendType
    {
        Add,
        Subtract,
        Average,
        DescendingOrder,
        AscendingOrder,
    }
}
