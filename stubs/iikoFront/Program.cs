// Stand-in for iikoFront, the cash-register terminal that hosts the plugin: it creates the plugin
// class from the assembly named by the first argument, keeps it loaded until a line is read from
// standard input, then disposes it. It makes no licence check.
using System;
using System.Linq;
using System.Reflection;
using Resto.Front.Api;

namespace IikoFront
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var pluginType = Assembly.LoadFrom(args[0]).GetTypes()
                .Single(type => typeof(IFrontPlugin).IsAssignableFrom(type));
            var plugin = (IFrontPlugin)Activator.CreateInstance(pluginType);
            Console.ReadLine();
            plugin.Dispose();
        }
    }
}
