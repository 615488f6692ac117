/*
 * Shared packed uint colors, passed as the color argument of Utils.DisplayMessage, which converts
 * them with Color.FromUint.
 */
namespace Common
{

    public static class ModuleColors
    {
        public static readonly uint modMainColor = 0xE37302u;
        public static readonly uint green = 0xFF42D472u;
        public static readonly uint red = 0xBF0000u;
        public static readonly uint grey = 0xDEDEDEu;
        public static readonly uint yellow = 0xE6B812u;
    }

}
