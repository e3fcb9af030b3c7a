/*
 * Reads the ReverserExtension attribute back from two public static methods through reflection and
 * prints ExtensionType, Priority and Filename, so values set by named arguments can be compared
 * with the attribute's own defaults.
 */
using System;
using System.Reflection;
using SoapReverserExtensionLib;

namespace ReverserExtensionExample
{
    /// <summary>
    /// Places [ReverserExtension] on two methods and prints what a caller reads back through reflection.
    /// </summary>
    class Program
    {
        [ReverserExtension(Filename = "calls.log", Priority = 2)]
        public static void WithSettings() { }

        [ReverserExtension]
        public static void WithDefaults() { }

        static void Main()
        {
            foreach (string name in new[] { "WithSettings", "WithDefaults" })
            {
                // GetMethod(name) finds only public methods. A method without the attribute gives
                // null here, which then fails on the next line.
                ReverserExtensionAttribute attribute = (ReverserExtensionAttribute)Attribute.GetCustomAttribute(
                    typeof(Program).GetMethod(name), typeof(ReverserExtensionAttribute));
                Console.WriteLine(name + ": ExtensionType = " + attribute.ExtensionType.Name +
                    ", Priority = " + attribute.Priority + ", Filename = " + attribute.Filename);
            }
        }
    }
}
