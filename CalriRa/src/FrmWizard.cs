/*
 * Builds and runs the setup wizard window. The constructor loads productsConfig and creates one
 * instance each of the configs, logger, managers and the StepConfigurations dictionary. It hands
 * the same objects to every configured step and subscribes to each step's events before taking the
 * sequence. Move walks the sequence by index and skips unneeded steps, a stack of openers lets
 * side steps return, and Enter is the single place a step is put on screen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using CalriRa.Core;
using CalriRa.Properties;

namespace CalriRa
{
    /// <summary>
    /// The wizard window. It reads productsConfig from the setup's .config file, creates what every
    /// step shares and hands it to each, and drives the steps: Next and Previous through the
    /// sequence, the side steps that a step opens (which go back to it), the button texts and the
    /// steps' events. The product counts as installed, and the wizard updates it, once
    /// SYSTEMINSTALLDIR is recorded.
    /// </summary>
    public class FrmWizard : Form
    {
        private readonly Panel pnlStep = new Panel();
        private readonly Button btnPrevious = new Button();
        private readonly Button btnNext = new Button();
        /// <summary>
        /// The ordered steps that Next and Previous walk. index is the position of the last
        /// sequence step entered, and it stays there while side steps are shown.
        /// </summary>
        private readonly IList<IWizardStep> sequence;
        /// <summary>
        /// Steps that opened side steps, with the most recent on top. Next or Previous on a side
        /// step pops its opener and re-enters it.
        /// </summary>
        private readonly Stack<IWizardStep> openers = new Stack<IWizardStep>();
        private int index;

        public FrmWizard()
        {
            // Reads the setup executable's own .config file. First throws when no productsConfig
            // element exists.
            XElement productsConfig = XDocument.Load(Application.ExecutablePath + ".config").Descendants("productsConfig").First();
            // Any non-empty SYSTEMINSTALLDIR value puts every step and the product operations into
            // update mode.
            bool updateMode = InstallationHelper.GetWindowsServiceVariable("SYSTEMINSTALLDIR").Length > 0;

            StepsConfig = new StepsConfig(productsConfig.Element("steps"));
            ModulesConfig = productsConfig.Element("modules");
            BrandingConfig branding = new BrandingConfig(productsConfig.Element("branding"));
            DynamicResourcesConfig dynamicResources = new DynamicResourcesConfig(productsConfig.Element("dynamicResources"));
            Logger log = new Logger();
            DeploymentCenterManager dcManager = new DeploymentCenterManager();
            DeploymentCenterClientManager dccManager = new DeploymentCenterClientManager();
            Dictionary<string, object> stepConfigurations = new Dictionary<string, object>();

            IProductOperations productOperations = StepsConfig.ProductOperations;
            if (productOperations != null)
            {
                productOperations.UpdateMode = updateMode;
                productOperations.IsServer = dccManager.IsServer;
                productOperations.Log = log;
            }

            foreach (IWizardStep step in StepsConfig.Steps)
            {
                step.UpdateMode = updateMode;
                step.StepsConfig = StepsConfig;
                step.ModulesConfig = ModulesConfig;
                step.BrandingConfig = branding;
                step.DynamicResourcesConfig = dynamicResources;
                step.Log = log;
                step.DCManager = dcManager;
                step.DccManager = dccManager;
                step.StepConfigurations = stepConfigurations;
                step.ProductOperations = productOperations;
                // Every step is subscribed, not only the current one, so the handlers themselves
                // ignore events from other steps.
                step.UpdateUI += Step_UpdateUI;
                step.CanProceed += Step_CanProceed;
                step.ShowStep += Step_ShowStep;
                step.BringWindowToFront += (sender, e) => Activate();
            }
            // Only steps in this list are reached by Next and Previous. Any other step can appear
            // only as a side step through ShowStep.
            sequence = StepsConfig.GetSequence(updateMode);

            Text = branding.ProductName;
            BackColor = Color.White;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(640, 470);
            pnlStep.SetBounds(20, 20, 600, 380);
            btnPrevious.SetBounds(414, 424, 100, 30);
            btnNext.SetBounds(520, 424, 100, 30);
            btnPrevious.Click += BtnPrevious_Click;
            btnNext.Click += BtnNext_Click;
            Controls.AddRange(new Control[] { pnlStep, new Label { BorderStyle = BorderStyle.Fixed3D, Bounds = new Rectangle(20, 410, 600, 2) }, btnPrevious, btnNext });
        }

        internal StepsConfig StepsConfig { get; private set; }

        internal XElement ModulesConfig { get; private set; }

        internal IWizardStep CurrentStep { get; private set; }

        internal Button NextButton { get { return btnNext; } }

        internal Button PreviousButton { get { return btnPrevious; } }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // index is still 0, so direction 0 enters the first needed step, or closes the wizard
            // when none is needed.
            Move(0);
        }

        /// <summary>
        /// Goes to the next needed step in the direction given (0: the current one, if needed); past
        /// the last step the wizard ends.
        /// </summary>
        private void Move(int direction)
        {
            int next = index + direction;
            // Direction 0 scans forward. Example: at index 2, Previous is pressed; step 1 is not
            // needed and step 0 is, so next goes 1, then 0, and step 0 is entered.
            while (next >= 0 && next < sequence.Count && !sequence[next].IsStepNeeded())
                next += direction == 0 ? 1 : direction;

            // Past the end the wizard closes. At -1, or when CanEnterStep refuses, nothing changes
            // and the current step stays.
            if (next >= sequence.Count)
                Close();
            else if (next >= 0 && sequence[next].CanEnterStep())
            {
                index = next;
                Enter(sequence[next]);
            }
        }

        private void Enter(IWizardStep step)
        {
            CurrentStep = step;
            pnlStep.Controls.Clear();
            // The step is added as a Control, so every step must be a Control.
            pnlStep.Controls.Add((Control)step);

            btnNext.Enabled = true;
            btnPrevious.Enabled = true;
            btnNext.Visible = step.ShowNextButton(true);
            // The suggested visibility is true only when index is past the first position or an
            // opener waits; the step may override it.
            btnPrevious.Visible = step.ShowPreviousButton(index > 0 || openers.Count > 0);

            step.EnterStep();

            // Entering may already have moved on to another step.
            if (CurrentStep == step)
            {
                btnNext.Text = step.NextButtonText(Resources.RES_Next);
                btnPrevious.Text = step.PreviousButtonText(Resources.RES_Previous);
            }
        }

        private void BtnNext_Click(object sender, EventArgs e)
        {
            IWizardStep step = CurrentStep;
            // CanExitStep may itself show another step. When CurrentStep has changed, that step
            // has already taken over and this click ends.
            if (!step.CanExitStep(true) || CurrentStep != step)
                return;

            step.ExitStep();
            // A side step returns straight to its opener through Enter, so index is untouched and
            // IsStepNeeded and CanEnterStep are not asked.
            if (openers.Count > 0)
                Enter(openers.Pop());
            else
                Move(1);
        }

        private void BtnPrevious_Click(object sender, EventArgs e)
        {
            IWizardStep step = CurrentStep;
            if (!step.CanExitStep(false) || CurrentStep != step || !step.CanRecedStep())
                return;

            step.ExitStep();
            if (openers.Count > 0)
                Enter(openers.Pop());
            else
                Move(-1);
        }

        /// <summary>
        /// A step of the sequence is jumped to; any other step is a side step that goes back to the
        /// step that opened it.
        /// </summary>
        private void Step_ShowStep(object sender, EventArgs e)
        {
            IWizardStep step = ((WizardStepEventArgs)e).Step;
            int position = sequence.IndexOf(step);

            // A side step pushes the current step, so side steps opened from side steps unwind in
            // reverse order.
            if (position < 0)
                openers.Push(CurrentStep);
            else
            {
                // Jumping to a sequence step drops all pending openers and moves index there.
                openers.Clear();
                index = position;
            }
            Enter(step);
        }

        private void Step_UpdateUI(object sender, EventArgs e)
        {
            if (sender != CurrentStep)
                return;

            WizardStepEventArgs args = (WizardStepEventArgs)e;
            btnNext.Enabled = args.NextEnabled;
            btnPrevious.Enabled = args.PreviousEnabled;
            btnNext.Visible = args.NextVisible;
            btnPrevious.Visible = args.PreviousVisible;
        }

        private void Step_CanProceed(object sender, EventArgs e)
        {
            if (sender != CurrentStep)
                return;

            btnNext.Enabled = true;
            btnNext.Visible = true;
        }
    }
}
