namespace JalraNia.RemoteCommunication
{
    /// <summary>
    /// The kind of invitation a user sends; each matches the user type it invites to
    /// (numbered as UserType).
    /// </summary>
    public enum InvitationType
    {
        PrivateInvitation = UserType.Private,
        CorporateInvitation = UserType.Corporate,
        PartnerInvitation = UserType.Partner
    }
}
