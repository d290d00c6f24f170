using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Linq;

namespace CalriRa.Core
{
    /// <summary>
    /// A wizard step: holds the objects that the wizard hands every step and raises the step events.
    /// Unless a step overrides them, the step methods hand back what they are given, or true.
    /// </summary>
    public class BaseWizardStep : UserControl, IWizardStep
    {
        #region Events
        public event EventHandler CanProceed;
        public event EventHandler BringWindowToFront;
        public event EventHandler ShowStep;
        public event EventHandler UpdateUI;

        protected void RaiseCanProceedEvent(EventArgs e)
        {
            CanProceed?.Invoke(this, e);
        }

        protected void RaiseUpdateUIEvent(WizardStepEventArgs e)
        {
            UpdateUI?.Invoke(this, e);
        }

        protected void RaiseShowStepEvent(WizardStepEventArgs e)
        {
            ShowStep?.Invoke(this, e);
        }
        #endregion

        #region Properties
        public bool Unattended { get; protected set; }
        public bool UpdateMode { get; set; }
        public StepsConfig StepsConfig { get; set; }
        public XElement ModulesConfig { get; set; }
        public DynamicResourcesConfig DynamicResourcesConfig { get; set; }
        public BrandingConfig BrandingConfig { get; set; }
        public DeploymentCenterManager DCManager { get; set; }
        public DeploymentCenterClientManager DccManager { get; set; }
        public Logger Log { get; set; }
        public Dictionary<string, object> StepConfigurations { get; set; }
        public IProductOperations ProductOperations { get; set; }
        #endregion

        #region Methods
        public virtual bool CanEnterStep()
        {
            return true;
        }

        public virtual bool CanExitStep(bool forward)
        {
            return true;
        }

        public virtual bool CanRecedStep()
        {
            return true;
        }

        public virtual void EnterStep()
        {
        }

        public virtual void ExitStep()
        {
        }

        public virtual bool IsStepNeeded()
        {
            return true;
        }

        public virtual bool ShowNextButton(bool btnVisible)
        {
            return btnVisible;
        }

        public virtual bool ShowPreviousButton(bool btnVisible)
        {
            return btnVisible;
        }

        public virtual string NextButtonText(string txtNextButton)
        {
            return txtNextButton;
        }

        public virtual string PreviousButtonText(string txtPreviousButton)
        {
            return txtPreviousButton;
        }
        #endregion
    }

    /// <summary>
    /// What a step asks of the wizard: the state of the Next and Previous buttons, or a step to show.
    /// </summary>
    public class WizardStepEventArgs : EventArgs
    {
        public WizardStepEventArgs(bool nextEnabled, bool previousEnabled, bool nextVisible, bool previousVisible)
        {
            NextEnabled = nextEnabled;
            PreviousEnabled = previousEnabled;
            NextVisible = nextVisible;
            PreviousVisible = previousVisible;
        }

        /// <summary>
        /// Previous is enabled whenever it is visible.
        /// </summary>
        public WizardStepEventArgs(bool nextEnabled, bool nextVisible, bool previousVisible)
            : this(nextEnabled, previousVisible, nextVisible, previousVisible)
        {
        }

        public WizardStepEventArgs(IWizardStep step)
        {
            Step = step;
        }

        public bool NextEnabled { get; private set; }
        public bool PreviousEnabled { get; private set; }
        public bool NextVisible { get; private set; }
        public bool PreviousVisible { get; private set; }
        public IWizardStep Step { get; private set; }
    }

    /// <summary>
    /// A status text raised while the Deployment Center is searched.
    /// </summary>
    public class StatusUpdateEventArgs : EventArgs
    {
        public StatusUpdateEventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }
}
