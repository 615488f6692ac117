// Stand-in for the game's TaleWorlds.Library, which the game hands to the mod at run time: only the
// members that src/ calls. Messages are written to standard output instead of the game's screen.
using System;

namespace TaleWorlds.Library
{
    public struct Color
    {
        public byte Alpha, Red, Green, Blue;

        // Packed as 0xAARRGGBB, as in Common.ModuleColors.
        public static Color FromUint(uint color)
        {
            return new Color
            {
                Alpha = (byte)(color >> 24),
                Red = (byte)(color >> 16),
                Green = (byte)(color >> 8),
                Blue = (byte)color
            };
        }

        public override string ToString()
        {
            return String.Format("#{0:X2}{1:X2}{2:X2}", Red, Green, Blue);
        }
    }

    public class InformationMessage
    {
        public string Information;
        public Color Color;

        public InformationMessage(string information) : this(information, Color.FromUint(0xFFFFFFFFu))
        {
        }

        public InformationMessage(string information, Color color)
        {
            Information = information;
            Color = color;
        }
    }

    public static class InformationManager
    {
        public static void DisplayMessage(InformationMessage message)
        {
            Console.WriteLine("[" + message.Color + "] " + message.Information);
        }
    }
}
