/*
 * Lists the two sides an image can be aligned to: left and right.
 */
namespace ObriMex.Customizations
{
    public enum ImageAlignment
    {
        Left,
        Right
    }
}
