/*
 * Writes the user's Personal special folder path to the console, with no trailing newline.
 */
using System;

namespace GetDocumentsPath
{
    public static class Program
    {
        public static void Main()
        {
            Console.Write (Environment.GetFolderPath (Environment.SpecialFolder.Personal));
        }
    }
}
