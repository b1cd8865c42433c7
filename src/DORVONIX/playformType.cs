/*
 * Two platform values; Android is 0, so it is the value an unset field of this type holds.
 */
namespace DORVONIX
{
    public enum playformType
    {
        Android,
        WebGL,
    }
}
