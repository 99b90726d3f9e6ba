/*
 * Drives a multi-step wizard: a subclass supplies the steps and a finishing action, and every step
 * shares one CommonObject that the subclass must assign before base.OnOpen. Opening builds up,
 * opens and validates each step, then moves to the first. Every move goes through CurrentIndex,
 * which lets the old step veto it, opens the new step and rewires change tracking. Next and OK are
 * re-evaluated when a step validates or reports CanNext.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using selriFen.Infrastructure;
using selriFen.WPF_ViewModels.Utils;
using Unity;
using System.Windows.Input;

namespace selriFen.WPF_ViewModels.ViewModels.WizardVMs.General
{
  public abstract class WizardVM<CommonT> : WindowViewModel where CommonT : new()
  {
    #region Members

    private bool _existsNextStep;

    private bool _existsPrevStep;

    private WizardStepVM _currentStep;

    protected ICommand _OKPressed;

    protected ICommand _cancelPressed;

    protected ICommand _prevPressed;

    protected ICommand _nextPressed;

    CommonT _commonObject;

    /// <summary>
    /// A value of -1 means no step is shown; OnOpen moves to 0 when steps exist.
    /// </summary>
    private int _currentIndex = -1;

    private List<WizardStepVM<CommonT>> _steps = new List<WizardStepVM<CommonT>>();

    #endregion
    protected abstract void InitSteps();

    protected abstract void OnFinish();

    public CommonT CommonObject
    {
      get
      {
        return _commonObject;
      }
      set
      {
        _commonObject = value;
      }
    }

    public int CurrentIndex
    {
      get
      {
        return _currentIndex;
      }
      set
      {
        // Only a move of exactly one is forward, and only then is the old step recorded as the new
        // step's PreviousStep, so going back keeps the earlier link.
        var isGoingForward = (value - _currentIndex) == 1;
        var oldStep = CurrentStep;
        if (CurrentStep != null)
        {
          // FailStep cancels the move. FailWizard closes the window, but the index still changes.
          NextStepEffect effect = CurrentStep.OnLeaveStep();
          if (effect == NextStepEffect.FailStep)
            return;
          if (effect == NextStepEffect.FailWizard)
            Close();
          oldStep.PropertyChanged -= OnCurrentStepChanged;
        }

        _currentIndex = value;
        // With three steps, index 0 allows Next but not Prev, and index 2 allows Prev but not
        // Next.
        _existsNextStep = (_currentIndex != _steps.Count - 1) && _currentIndex != -1;
        _existsPrevStep = (_currentIndex != 0) && _currentIndex != -1;
        CurrentStep = (_currentIndex != -1) ? Steps[this.CurrentIndex] : null;
        if (isGoingForward && CurrentStep != null && oldStep != null)
        {
          CurrentStep.PreviousStep = oldStep;
        }
        if (CurrentStep != null)
        {
          CurrentStep.Open();
          // Only the shown step is subscribed; the old step's handler was removed above.
          CurrentStep.PropertyChanged += OnCurrentStepChanged;
        }
        OnPropertyChanged("CurrentIndex");
        OnPropertyChanged("CurrentDisplayIndex");
        OnPropertyChanged("NextAvailable");
        OnPropertyChanged("OkAvailable");
        OnPropertyChanged("PrevAvailable");
      }
    }

    public int CurrentDisplayIndex
    {
      get
      {
        return CurrentIndex + 1;
      }
    }

    public WizardStepVM CurrentStep
    {
      get
      {
        return _currentStep;
      }
      private set
      {
        _currentStep = value;
        OnPropertyChanged("CurrentStep");
      }
    }

    public List<WizardStepVM<CommonT>> Steps
    {
      get
      {
        return _steps;
      }
      protected set
      {
        _steps = value;
        OnPropertyChanged("Steps");
      }
    }

    public int StepsCount
    {
      get
      {
        return Steps.Count;
      }
    }

    public bool NextAvailable
    {
      get
      {
        // Requires a following step and a current step with no errors that allows moving on.
        return this._existsNextStep && !_currentStep.ErrorCollection.HasError && _currentStep.CanNext;
      }
    }

    public bool PrevAvailable
    {
      get
      {
        return this._existsPrevStep;
      }
    }

    public bool OkAvailable
    {
      get
      {
        // Checks CanNext on the current step only, but errors on every step.
        if (!CurrentStep.CanNext)
          return false;
        foreach (var step in Steps)
        {
          if (step.ErrorCollection.HasError)
            return false;
        }
        return true;
      }
    }

    protected override void OnOpen()
    {
      InitSteps();
      if (_steps != null && _steps.Count > 0)
      {
        foreach (var wizardStep in Steps)
        {
          // Each step gets the shared object before it is built up and opened. The first step is
          // opened again when CurrentIndex is set to 0.
          wizardStep.CommonObject = _commonObject;
          VMContainer.Instance.BuildUp(wizardStep.GetType(), wizardStep);
          wizardStep.Open();
          wizardStep.Validate();
          wizardStep.Validated += wizardStep_Validated;
        }
        CurrentIndex = 0;
      }
      // Called directly so Next and OK are evaluated even when no step raises Validated.
      wizardStep_Validated(null, null);
    }

    void wizardStep_Validated(object sender, EventArgs e)
    {
      OnPropertyChanged("OkAvailable");
      OnPropertyChanged("NextAvailable");
    }
    protected override void OnClose()
    {
      foreach (var wizardStep in Steps)
      {
        wizardStep.Close();
      }
    }

    /// <summary>
    /// Back tab
    /// </summary>
    void HandlePrevTab()
    {
      CurrentIndex--;
      CurrentStep.ErrorVisibility = false;
    }

    /// <summary>
    /// Next tab
    /// </summary>
    void HandleNextTab()
    {
      // Errors are shown before the check. The move happens only without errors, and the new step
      // starts with its errors hidden.
      CurrentStep.ErrorVisibility = true;
      if (!CurrentStep.ErrorCollection.HasError)
      {
        CurrentIndex++;
        CurrentStep.ErrorVisibility = false;
      }
      OnPropertyChanged("OkAvailable");
    }

    void OnCurrentStepChanged(object sender, PropertyChangedEventArgs args)
    {
      if (args.PropertyName == "CanNext")
      {
        OnPropertyChanged("NextAvailable");
        OnPropertyChanged("OkAvailable");
      }
    }

    #region Commands

    public ICommand OKCommand
    {
      get
      {
        return LazyInit(ref _OKPressed, () => new RelayCommand(param => OKCommand_Executed()));
      }
    }

    void OKCommand_Executed()
    {
      var wizardStepVM = CurrentStep;
      if (wizardStepVM != null)
      {
        // The leave result is ignored, so the wizard finishes even if the step returns FailStep.
        wizardStepVM.OnLeaveStep();
      }
      OnFinish();
      foreach (BaseViewModel vm in Steps)
      {
        vm.Close();
      }
      Close();
    }

    public ICommand CancelCommand
    {
      get
      {
        return LazyInit(ref _cancelPressed, () => new RelayCommand(param => Close()));
      }
    }

    public ICommand PrevCommand
    {
      get
      {
        return LazyInit(ref _prevPressed, () => new RelayCommand(param => this.HandlePrevTab()));
      }
    }

    public ICommand NextCommand
    {
      get
      {
        return LazyInit(ref _nextPressed, () =>new RelayCommand(param => this.HandleNextTab()));
      }
    }

    #endregion
  }
}
