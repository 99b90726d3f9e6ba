using System;
using System.Collections.Generic;

namespace selriFen.WPF_ViewModels.ViewModels.WizardVMs.General
{
    /// <summary>
    /// What leaving a wizard step does: go on, stay on the step, or end the wizard.
    /// </summary>
    public enum NextStepEffect
    {
        Proceed,
        FailStep,
        FailWizard
    }

    /// <summary>
    /// One step of a wizard. Its validation rules are named checks that return an error message
    /// or null; the step is valid when none returns a message.
    /// </summary>
    public abstract class WizardStepVM : BaseViewModel
    {

        public abstract string Title { get; }

        public WizardStepVM PreviousStep { get; set; }

        public virtual bool CanNext
        {
            get { return true; }
        }

        public virtual NextStepEffect OnLeaveStep()
        {
            return NextStepEffect.Proceed;
        }

        public override bool Validate()
        {
            bool result = base.Validate();
            OnValidated(null);
            return result;
        }
    }

    /// <summary>
    /// A wizard step whose steps share CommonObject.
    /// </summary>
    public abstract class WizardStepVM<CommonT> : WizardStepVM
    {
        public CommonT CommonObject { get; set; }
    }
}
