// Stand-in for CYSAREX.Base.AppConfig: the sign of the running program, used as an analytics label.
using System.IO;
using System.Reflection;

namespace CYSAREX.Base
{
    public static class AppConfig
    {
        public static string AppPathSign => Path.GetFileNameWithoutExtension((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location);
    }
}
