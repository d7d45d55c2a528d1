/*
 * Reports whether a registry key exists under HKLM or HKCU, reading the hive and path from two
 * /name=value arguments. It parses both values in lowercase, opens the key read-only and reports
 * through the exit code: -1 for bad syntax, 1 if missing, 0 if present.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace CheckRegistryKey
{
    class Program
    {
        static void Main(string[] args)
        {
            // This prefix test is case-sensitive and runs before lowercasing, so "/KEY=x" as the
            // first argument fails here.
            if (!(args.Length == 2 && (args[0].StartsWith("/key=") || args[0].StartsWith("/root="))))
            {
                ShowSyntax();
                Environment.Exit(-1);
            }

            var key = string.Empty;
            var root = string.Empty;

            var regex = new Regex(@"/\w+=");

            foreach (var arg in args)
            {
                var lower = arg.ToLowerInvariant();
                var m = regex.Match(lower);
                if (!m.Success)
                {
                    ShowSyntax();
                    Environment.Exit(-1);
                }

                switch (m.Value)
                {
                    case "/key=":
                        // Text after the first match becomes the value, and a repeated name
                        // overwrites the earlier one, so "/key=a /key=b" leaves root empty.
                        key = lower.Substring(m.Index + m.Length);
                        break;
                    case "/root=":
                        root = lower.Substring(m.Index + m.Length);
                        break;
                    default:
                        ShowSyntax();
                        Environment.Exit(-1);
                        break;
                }
            }

            RegistryKey regKey = null;

            // An empty or unknown root matches no case, so regKey stays null and the key is
            // reported missing.
            switch (root)
            {
                case "hklm":
                    regKey = Registry.LocalMachine.OpenSubKey(key);
                    break;
                case "hkcu":
                    regKey = Registry.CurrentUser.OpenSubKey(key);
                    break;
            }

            if (regKey == null)
            {
                Console.WriteLine("Key could not be found");
                Environment.Exit(1);
            }
            else
            {
                Console.WriteLine("Key was present in the registry");
                Environment.Exit(0);
            }
        }

        private static void ShowSyntax()
        {
            Console.WriteLine("CheckRegistryKey syntax:");
            Console.WriteLine("    CheckRegistryKey /root=[HKCU | HKLM] /key=KEYNAME");
            Console.WriteLine();
        }
    }
}
