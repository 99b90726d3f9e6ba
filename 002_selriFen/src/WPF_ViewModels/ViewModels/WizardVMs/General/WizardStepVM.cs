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
        private readonly Dictionary<string, Func<string>> _validationRules = new Dictionary<string, Func<string>>();
        private bool _validationInitialized;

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

        protected virtual void InitValidation()
        {
        }

        protected void AddValidationRule(string name, Func<string> rule)
        {
            _validationRules[name] = rule;
        }

        private void EnsureValidation()
        {
            if (!_validationInitialized)
            {
                _validationInitialized = true;
                InitValidation();
            }
        }

        public override string this[string columnName]
        {
            get
            {
                EnsureValidation();
                Func<string> rule;
                if (!_validationRules.TryGetValue(columnName, out rule))
                {
                    return null;
                }
                string message = rule();
                if (message != null)
                {
                    ErrorCollection.AddError(columnName, message);
                }
                else
                {
                    ErrorCollection.RemoveError(columnName);
                }
                return message;
            }
        }

        public override bool Validate()
        {
            EnsureValidation();
            foreach (string name in new List<string>(_validationRules.Keys))
            {
                string dummy = this[name];
            }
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
