using System.ServiceModel;

namespace ElriDor.GuiCommunication
{
    public enum ChangeAction
    {
        /// <summary>
        /// Registred and UnRegistred are spelled as they stand; keep the names where they are
        /// matched by text.
        /// </summary>
        Registred,
        UnRegistred,
        RegistrationFailed,
        // The name ElriDorAdministrator uses for the same change.
        Registered = Registred
    }

}
