/*
 * Carries a GUI status change to event handlers: the ChangeAction taken, whether interactivity
 * changed, whether any providers are registered, and how many were affected. All four values are
 * fixed in the constructor, since the fields are readonly and the setters private.
 */
using System;

namespace ElriDor.GuiCommunication
{
  internal class GuiStatusChangedEventArgs:EventArgs
  {
    private readonly ChangeAction _changeAction;
    private readonly bool _interactiveChanged;

    public GuiStatusChangedEventArgs(ChangeAction changeAction, bool interactiveChanged, bool hasAnyRegistratedProviders, int noOfAffected)
    {
      _changeAction = changeAction;
      _interactiveChanged = interactiveChanged;
      HasAnyRegistratedProviders = hasAnyRegistratedProviders;
      NoOfAffected = noOfAffected;
    }

    public ChangeAction StatusChangeAction
    {
      get { return _changeAction; }
    }

    public bool InteractiveChanged
    {
      get { return _interactiveChanged; }
    }

    public bool HasAnyRegistratedProviders { get; private set; }

    public int NoOfAffected { get; private set; }
  }
}
