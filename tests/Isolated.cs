// Test helper: runs a test body in its own assembly load context, so the engine, the game and
// their statics start fresh for every test, as in a new process. The server stand-in, xunit and
// the framework are shared with the test runner.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;

namespace Tests
{
    public static class Isolated
    {
        public static void Run(Type testClass, string body, params object[] args)
        {
            Assembly tests = new FreshContext().LoadFromAssemblyPath(typeof(Isolated).Assembly.Location);
            MethodInfo method = tests.GetType(testClass.FullName).GetMethod(body, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method.Invoke(null, args);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        private sealed class FreshContext : AssemblyLoadContext
        {
            private static readonly string[] Own = { "Tests", "Host", "Game", "UnityEngine", "LitJson" };

            protected override Assembly Load(AssemblyName name)
            {
                if (Array.IndexOf(Own, name.Name) < 0)
                {
                    return null;
                }
                return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
            }
        }
    }
}
