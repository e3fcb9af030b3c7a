/*
 * Zero as the shared return code, and the GDS type names.
 */
namespace innUtils
{
    public class innConstants
    {
        public const int DEFAULTIDZERO = 0;

        public enum Type { CRS }
    }
}
