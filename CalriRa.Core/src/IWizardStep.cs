using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace CalriRa.Core
{
    public interface IWizardStep
    {
        #region Events

        /// <summary>
        /// Called to update the UI with appropriate information,
        /// such as enabling/disabling Previous and Next buttons, for instance
        /// </summary>
        event EventHandler CanProceed;

        /// <summary>
        /// Called to bring the wizard window to front when a note is to be seen
        /// </summary>
        event EventHandler BringWindowToFront;

        /// <summary>
        /// Called to make a hidden step to be shown
        /// </summary>
        event EventHandler ShowStep;

        /// <summary>
        /// Called to update the UI with the current step information,
        /// such as window title, headers messages, etc
        /// </summary>
        event EventHandler UpdateUI;
        #endregion

        #region Properties

        /// <summary>
        /// Gets if this step's UI is to be shown.
        /// If true, then when the window is shown no UI is rendered and
        /// the next step is automatically executed.
        /// Each step should ensure that this property is handled.
        /// </summary>
        bool Unattended { get; }

        /// <summary>
        /// Gets/sets if we are updating VERTICAL products
        /// In update mode, several things are different
        /// and precedent versions are used.
        /// </summary>
        bool UpdateMode { get; set; }

        /// <summary>
        /// Gets/sets an object containing the Steps configuration
        /// </summary>
        StepsConfig StepsConfig { get; set; }

        /// <summary>
        /// Gets/sets an object containing the Modules configuration
        /// </summary>
        XElement ModulesConfig { get; set; }

        /// <summary>
        /// Gets/sets an object containing the Dynamic Resources configuration
        /// </summary>
        DynamicResourcesConfig DynamicResourcesConfig { get; set; }


        /// <summary>
        /// Gets/sets an object containing the Branding configuration
        /// </summary>
        BrandingConfig BrandingConfig { get; set; }


        /// <summary>
        /// Gets/sets the Deployment Center manager.
        /// </summary>
        DeploymentCenterManager DCManager { get; set; }

        /// <summary>
        /// Gets/sets the Deployment Center Client manager.
        /// </summary>
        DeploymentCenterClientManager DccManager { get; set; }

        /// <summary>
        /// Gets/sets the Logger instance.
        /// </summary>
        Logger Log { get; set; }

        /// <summary>
        /// Gets/sets an optional dictionary of configurations for each specific step.
        /// </summary>
        Dictionary<string, object> StepConfigurations { get; set; }

        /// <summary>
        /// An interface that allows to tell whether an installation should proceed to download,
        /// if a product is previously installed, after the version check.
        /// </summary>
        IProductOperations ProductOperations { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Specifies whether a step can be entered.
        /// This method is used to signal that the step can be entered
        /// when a step is changed before rendering the UI.
        /// </summary>
        bool CanEnterStep();

        /// <summary>
        /// Specifies whether a step can be exited or receded.
        /// </summary>
        /// <param name="forward">If true, the user is trying to proceed to the next step.
        /// If false, the user is trying to return to the previous step.</param>
        bool CanExitStep(bool forward);

        /// <summary>
        /// Specifies whether it is possible to recede the current step.
        /// </summary>
        bool CanRecedStep();

        /// <summary>
        /// Gets called when the step enters.
        /// This is called both when it is being directly entered, when clicking on the
        /// "Next" button
        /// for instance, 
        /// or when it is being shown upon a click in the "Previous button", for instance.
        /// </summary>
        void EnterStep();

        /// <summary>
        /// Gets called when the step exits.
        /// This is called both when it is being directly exited, when clicking on the
        /// "Next" button
        /// when it is being exited upon a click in the "Previous button", for instance.
        /// </summary>
        void ExitStep();

        /// <summary>
        /// Gets a value indicating if a step is needed or not.
        /// After becoming current, a step is queried if it is needed.
        /// If not needed, the next or previous step gets requested instead.
        /// </summary>
        bool IsStepNeeded();

        /// <summary>
        /// Indicates whether the Next Button should be visible.
        /// The value returned by the function is completly overriden in the final step (called on exit).
        /// When overriding this method, this method should be called first in order to avoid the step
        /// from being hidden and actually break the final step behaviour.
        /// </summary>
        /// <param name="btnVisible">Current btn visibility status</param>
        bool ShowNextButton(bool btnVisible);

        /// <summary>
        /// Indicates whether the Previous Button should be visible.
        /// The value returned by the function is completly overriden in the intial step (called on exit).
        ///  When overriding this method, this method should be called first in order to avoid the step
        /// from being hidden and actually break the first step behaviour.
        /// </summary>
        /// <param name="btnVisible">Current btn visibility status</param>
        bool ShowPreviousButton(bool btnVisible);


        /// <summary>
        /// Gets or sets a new text for the "Next" button
        /// </summary>
        /// <param name="txtNextButton">Current Next button text</param>
        string NextButtonText(string txtNextButton);

        /// <summary>
        /// Gets or sets a new text for the "Previous" button
        /// </summary>
        /// <param name="txtPreviousButton">Current Previous button text</param>
        string PreviousButtonText(string txtPreviousButton);
        #endregion

    }
}
