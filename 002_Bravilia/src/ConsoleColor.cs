using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace Bravilia
{
    public static class ConsoleColor
    {
        /// <summary>
        /// -11 is the Win32 STD_OUTPUT_HANDLE constant.
        /// </summary>
        const int StandardOutputHandle= -11;

        [DllImport("Kernel32.dll")]
        private static extern bool SetConsoleTextAttribute(IntPtr consoleOutput, int attributes);

        [DllImport("Kernel32.dll")]
        private static extern int GetConsoleScreenBufferInfo(IntPtr consoleOutput, out ConsoleInfo consoleInfo);

        [DllImport("Kernel32.dll")]
        private static extern IntPtr GetStdHandle(int handle);

        // Bit values are BBBBFFFF, so basic colors are:
        // 0x000 Black
        // 0x001 Blue
        // 0x002 Green
        // 0x003 Cyan   (Blue + Green)
        // 0x004 Red
        // 0x005 Magenta(Blue + Red)
        // 0x006 Yellow (Red + Green)
        // 0x007 Grey   (Red + Blue + Green)
        // same, but bright:
        // 0x008 White
        [Flags]
        public enum Color : int
        {
            Black = 0,
            Blue = 1,
            Green = 2,
            Cyan = 3,
            Red = 4,
            Magenta = 5,
            Yellow = 6,
            Grey = 7,
            White = 8,
        }

        public static int Main(string[] args)
        {
            int startPosition;
            ConsoleColor.Color attributes;
            int argument;

            try
            {
                // With no arguments, args[0] throws, and the catch below turns that into usage
                // help and -1.
                startPosition = 0;

                // first check for "bright" as the first argument
                if (args[0].ToUpperInvariant() == "BRIGHT")
                {
                    // The colour name then moves to args[1], and text starts at args[2].
                    startPosition = 1;
                }

                // check that the text of the argument is not numeric...
                // this is one way of detecting the difference between someone
                // trying to specify decimal numbers and typing a color (one of the listed enum items)
                if (Int32.TryParse(args[startPosition], out argument))
                {
                    ShowSyntax();
                    return -1;
                }
            
                // then try to get the attribute/color
                 attributes =
                    (Color)Enum.Parse(typeof(Color), args[startPosition], true);

                // if specified, bitwise-OR the "bright" attribute into the attributes value
                if (startPosition == 1)
                {
                    // White is the intensity bit 0x8, so bright red is 4 | 8 = 12.
                    attributes |= Color.White;
                }
            }
            catch
            {            
                ShowSyntax();
                return -1;
            }

            // get an IntPtr handle to the standard output handle
            IntPtr consoleOutput = GetStdHandle(StandardOutputHandle);

            // save a copy of the current console attributes,
            // preserving the foreground-background attributes set by the command prompt.
            ConsoleInfo consoleinfo;

            GetConsoleScreenBufferInfo(consoleOutput, out consoleinfo);
            
            // set the console to the new color. 
            SetConsoleTextAttribute(consoleOutput, (int) attributes);
            
            // supports multi-word args without quoting, so:
            // cecho red now this works properly
            // ends in a trailing space
            int index;
            // Text starts right after the colour argument; with no text words only the newline is
            // written.
            for (index = 1 + startPosition; index < args.Length; index++)
            {
                Console.Write(args[index]);
                Console.Write(" ");
            }
            // The newline is written before the restore, so it still uses the chosen colour.
            Console.WriteLine();

            // now restore the original settings
            SetConsoleTextAttribute(consoleOutput, consoleinfo.Attributes);
            
            return 0;
        }



        private static void ShowSyntax()
        {
            Console.WriteLine("cecho syntax:");
            Console.WriteLine(" cecho.exe [BRIGHT] COLOR TEXT");
            Console.WriteLine();
            Console.WriteLine(" Bright indicates a bright color");
            Console.WriteLine(" Possible values for COLOR:");
            // Help lists the enum names, so a new Color member shows up here without further
            // changes.
            foreach (string item in Enum.GetNames(typeof(Color)))
            {
                Console.WriteLine("   " + item);
            }
        }
    }
    
    
    #region API structures

    public struct Coord
    {
        public Int16 X;
        public Int16 Y;
    }

    public struct SmallRectangle
    {
        public Int16 Left;
        public Int16 Top;
        public Int16 Right;
        public Int16 Bottom;
    }

    /// <summary>
    /// Field order and sizes mirror the Win32 CONSOLE_SCREEN_BUFFER_INFO layout, so the out call
    /// fills them in place; reordering or retyping any field shifts Attributes and the wrong
    /// colours get restored.
    /// </summary>
    public struct ConsoleInfo
    {
        public Coord Size;
        public Coord CurrentPosition;
        public Int16 Attributes;
        public SmallRectangle Window;
        public Coord MaximumWindowSize;
    }
    #endregion
}
