namespace JalraNia.RemoteCommunication
{
    /// <summary>
    /// Tags for the profile actions the client can link to; no explicit values are set, so members
    /// are numbered by position from zero.
    /// </summary>
    public enum UserProfileLinkTag
    {
        ChangeAvatar, 
        ChangeEMail,
        SetLogin,
        ChangeAccountType,
        ExtendAccount,
        ChangeUserData,
        ManageSubaccounts, 
        InviteByFaceBook,
        EditInvitation,
        ShowInvitation,

        // The client's names for the same tags (the number is what goes to the server).
        SendInvitation = EditInvitation,
        Invitation = ShowInvitation,
        InviteFacebook = InviteByFaceBook,
        ChangeEmail = ChangeEMail,
        ChooseLogin = SetLogin,
        AccountPreferenceChange = ChangeAccountType,
        PersonalDataChange = ChangeUserData,
        ChangeUsers = ManageSubaccounts
    }
}
