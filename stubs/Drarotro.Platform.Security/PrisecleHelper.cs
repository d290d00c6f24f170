// Stand-in for Drarotro.Platform.Security, the ERP platform's security library: only what the ERP
// plug-in calls. It reads the ERP's connection file for a version, platform and instance from
// <CommonApplicationData>\DRAROTRO\<version>\<platform>\<instance>.xml, a plain XML element
// <prisecle server="" user="" password="" database="" />.
using System;
using System.IO;
using System.Xml.Linq;

namespace Drarotro.Platform.Security
{
    /// <summary>A connection to the ERP's SQL Server database.</summary>
    public class Prisecle
    {
        public string Server { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
    }

    public static class PrisecleHelper
    {
        private static string GetPrisecleFileName(string version, string platform, string instance)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DRAROTRO", version, platform, instance + ".xml");
        }

        public static bool ExistsPrisecleFile(string version, string platform, string instance)
        {
            return File.Exists(GetPrisecleFileName(version, platform, instance));
        }

        public static Prisecle ReadPrisecleFile(string version, string platform, string instance)
        {
            XElement file = XElement.Load(GetPrisecleFileName(version, platform, instance));
            return new Prisecle
            {
                Server = (string)file.Attribute("server"),
                User = (string)file.Attribute("user"),
                Password = (string)file.Attribute("password"),
                Name = (string)file.Attribute("database")
            };
        }
    }
}
