namespace Common
{

    /// <summary>
    /// Packed colour values for DisplayMessage(msg, color).
    /// </summary>
    public static class ModuleColors
    {
            public static readonly uint modMainColor = 14906114u;
        public static readonly uint green = 4282569842u;
        public static readonly uint red = 12517376u;
        public static readonly uint grey = 14606046u;
        public static readonly uint yellow = 15120402u;
    }

}
