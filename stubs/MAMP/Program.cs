// Stand-in for MAMP.exe, the program that the launcher starts, which can't be had here.
// It only records the arguments it was started with in arguments.txt beside itself.
using System;
using System.IO;

namespace MAMP
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "arguments.txt"), string.Join(" ", args));
        }
    }
}
