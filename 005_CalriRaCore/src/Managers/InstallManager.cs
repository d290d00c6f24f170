using Drarotro.Athena.Patterns;
using Drarotro.Hesiod.Core.Migration;
using CalriRa.Core.StartServices;
using System.ServiceProcess;

namespace CalriRa.Core.Managers
{
    internal class InstallManager
    {
        public InstallManager()
        {
        }
    }
}
