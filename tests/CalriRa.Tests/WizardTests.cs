/*
 * Runs each wizard scenario in a child process through WizardProcess, one test per scenario named
 * in WizardScenarios. The shared Run helper resets the registry and log files, then hands the
 * scenario a deployment center server's address and folder plus a fresh ERP folder. Most tests
 * pass only a scenario name. A few first prepare the server's folder, bind the server to a network
 * host, or build an installed program folder for the scenario to start from.
 */
using System;
using System.IO;
using System.Xml.Linq;
using CalriRa.Core.DeploymentCenter;
using CalriRa.Core.Managers;
using Xunit;

namespace CalriRa.Tests
{
    /// <summary>The wizard, run as CalriRa.exe runs it, in a child process (WizardScenarios).</summary>
    public class WizardTests
    {
        /// <summary>
        /// Every scenario starts from a cleaned registry with no leftover logs or share list in the
        /// test folder. When no server is passed, one is created here and disposed after the run; a
        /// caller's server stays owned by the caller's using block.
        /// </summary>
        private static void Run(string scenario, DeploymentCenterServer server = null, string programFolder = null)
        {
            TestEnvironment.CleanRegistry();
            foreach (string log in new[] { "Installation.log", "InstallationEvents.log", "netshares.txt" })
                File.Delete(Path.Combine(WizardProcess.TestFolder, log));
            // The using variable is null when a server is supplied, so only the server created
            // here is disposed.
            using (var ownServer = server == null ? new DeploymentCenterServer() : null)
            {
                server = server ?? ownServer;
                // The program folder defaults to the shared test folder, and each run gets its own
                // new ERP folder.
                WizardProcess.Run(scenario, programFolder ?? WizardProcess.TestFolder, server.Address, server.Folder, Path.Combine(TestEnvironment.NewFolder(), "ERP"));
            }
        }

        [Fact]
        public void StartOpensWelcomeOrWelcomeUpdateAndFollowsTheSequence()
        {
            Run(nameof(WizardScenarios.Start));
        }

        [Fact]
        public void WelcomeOffersTheInstallTypesAndStoresTheChoice()
        {
            using (var server = new DeploymentCenterServer())
            {
                // The setup list is written into the server folder before the run, so the scenario
                // finds it there.
                File.WriteAllText(Path.Combine(server.Folder, "setup.xml"), "<setups><setup package=\"CalriRaErp100\" version=\"99.0.0.0\" file=\"setup/CalriRa.exe\" /></setups>");
                Run(nameof(WizardScenarios.Welcome), server);
            }
        }

        [Fact]
        public void TheSqlStepRefusesAFailedConnectionAndReturns()
        {
            Run(nameof(WizardScenarios.Advanced));
        }

        [Fact]
        public void TheProxyStepRequiresItsFieldsAndTheCheckGoesThroughIt()
        {
            string host = TestEnvironment.NetworkAddress();
            // This server is created with the machine's network address rather than the default
            // constructor's.
            using (var server = new DeploymentCenterServer(host))
                Run(nameof(WizardScenarios.Proxy), server);
        }

        [Fact]
        public void CredentialsAreCheckedOnlyAfterEditsAndPreloadedMasked()
        {
            Run(nameof(WizardScenarios.Credentials));
        }
    
        [Fact]
        public void WelcomeUpdateEndsOnNothingNewThenInstallsANewerVersionButSqlExpress()
        {
            Run(nameof(WizardScenarios.Update));
        }

        [Fact]
        public void FinishShowsEachOutcomeAndTheInstallEvents()
        {
            Run(nameof(WizardScenarios.Finish));
        }

        [Fact]
        public void AFreshServerInstallSharesTheSetupAndEndsOk()
        {
            Run(nameof(WizardScenarios.FreshServerInstall));
        }

        [Fact]
        public void AWorkstationInstallsFromTheCopiedSetupAndReportsFailuresAndReboots()
        {
            string install = TestEnvironment.NewFolder();
            using (var server = new DeploymentCenterServer())
            {
                // The server's DCC, as its download step fills it for the edition chosen there (1).
                XElement catalogue = XElement.Load(Path.Combine(server.Folder, "products.xml"));
                // Edition "1" matches the edition passed to ReadCatalogue on the next line.
                catalogue.Element("product").SetAttributeValue("edition", "1");
                foreach (DeploymentCenterProduct product in DeploymentCenterProduct.ReadCatalogue(catalogue, 1))
                    new DownloadManager().Download(TestEnvironment.ModulesConfig(install, server.Address), product, Path.Combine(install, "ERP100", "DCC"));
            }
            // The copy lands in ERP100 under the package name, which the workstation scenario then
            // uses as its program folder.
            CalriRa.Core.InstallationHelper.CopyCalriRa(Path.Combine(install, "ERP100"), "CalriRaErp100");

            // A null server makes Run start a fresh one, since the download server above is
            // already disposed.
            Run(nameof(WizardScenarios.Workstation), null, Path.Combine(install, "ERP100", "CalriRaErp100"));
        }

        [Fact]
        public void MigratingFromAPreviousVersionTestsSqlThenKeepsItsConnection()
        {
            Run(nameof(WizardScenarios.Migration));
        }
    }
}
