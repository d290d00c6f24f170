using CalriRa.Core.DeploymentCenter;

namespace CalriRa.Core.Managers
{
    internal class DownloadManager
    {
        public DownloadManager()
        {
        }
    }
}
